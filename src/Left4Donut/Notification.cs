/*
 * Shows short on-screen messages through static methods. The constructor sets the shared font and
 * note list and must run before AddNote, Update or Draw. Each note lasts a fixed number of
 * updates, and Draw stacks the notes downward from near the top-left corner.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Left4Donut
{
    public class Notification
    {
        public class Note
        {
            public string Message;
            public int LifeTime = 0;
            public Color color;
        }

        static List<Note> Notes;
        static float Scale = 0.5f;
        static SpriteFont Font;
        static Vector2 Position, Offset;
        

        public Notification(SpriteFont inFont)
        {
            Position = new Vector2(100, 100);
            Offset = new Vector2(0, 30);
            Font = inFont;
            Notes = new List<Note>();
            
        }

        public static void AddNote(string Message, Color color)
        {
            Note Temp = new Note();
            Temp.Message = Message;
			Temp.color = color;
            Temp.LifeTime = 150;
            Notes.Add(Temp);

        }

        public static void Reset()
        {
            Notes.Clear();
        }
        
        public static void Update()
        {
            for (int i = 0; i < Notes.Count; i++)
            {
                // The post-decrement compares the old value, so a note starting at 150 is removed
                // on its 152nd update. Notes past index 2 are removed when the loop reaches them.
                if (Notes[i].LifeTime-- < 0 || i > 2)
                {
                    Notes.RemoveAt(i);
                }
            }
        }

        public static void Draw(SpriteBatch sprite)
        {
            for (int i = 0; i < Notes.Count; i++)
            {
                // Each note sits 30 pixels below the one before it, starting at (100, 100), and is
                // drawn at half size.
                sprite.DrawString(Font, Notes[i].Message, Position + i * Offset, Notes[i].color, 0.0f, Vector2.Zero, Scale, SpriteEffects.None, 0);
            }
                
            
        }
    }
}
