using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Left4Donut.Screens
{
    /// <summary>
    /// Shows a list of messages one at a time at one position, each fading in, holding and fading
    /// out; Done is set once the last one has faded out.
    /// </summary>
    public class TextManager
    {
        public bool Done = false;

        List<string> Messages;
        Vector2 Position;
        int MessageIndex = 0;
        int MessageCount = 0;
        /// <summary>
        /// Update calls each message stays, fades included: 330 calls is 5.5 seconds, and the five
        /// intro messages end about as the intro's last character has faded in.
        /// </summary>
        int MessageTime = 330;
        byte TextAlpha = 0;

        public TextManager(List<string> messages, Vector2 position)
        {
            Messages = messages;
            Position = position;
        }

        public void Update()
        {
            if (Done)
                return;

            // 5 alpha per call: 51 calls to fade in at the start, 51 to fade out at the end.
            if (MessageCount++ < MessageTime - 51)
            {
                if (TextAlpha < 255) { TextAlpha += 5; }
            }
            else
            {
                if (TextAlpha > 0) { TextAlpha -= 5; }
            }

            if (MessageCount >= MessageTime)
            {
                MessageCount = 0;
                TextAlpha = 0;
                if (MessageIndex < Messages.Count - 1)
                {
                    MessageIndex++;
                }
                else
                {
                    Done = true;
                }
            }
        }

        public void Draw(SpriteBatch sprite)
        {
            sprite.DrawString(GlobalResourceLibrary.IntroFont, Messages[MessageIndex], Position, new Color(Color.White, TextAlpha));
        }
    }
}
