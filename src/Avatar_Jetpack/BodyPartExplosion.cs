/*
 * Runs one burst of gibs and the blood they leave. Load stores the sprite sheets and grid sizes
 * and marks the burst idle. Activate builds a fresh random set of BodyParts at a point and
 * launches them, and Update advances only the parts still moving. Draw paints splatters before
 * parts so the parts appear on top. Done turns true on the first Update in which no part is
 * moving.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Left4Donut;


namespace Avatar_Jetpack
{
    class BodyPartExplosion
    {
        List<BodyPart> Parts = new List<BodyPart>();

        public Texture2D Texture;
        public Texture2D BloodTexture;
        public Vector2 Position;
        public List<BloodSplatter> Splatters = new List<BloodSplatter>();
        public bool Done = false;
        public bool Drawn = false;
        private Random Rand;


        private int numRows;
        private int numColums;

        private int numBloodRows;
        private int numBloodColums;
        

        public void Load(ref Texture2D Texture, ref Texture2D BloodTexture, int numRow, int numCol, int numBloodR, int numBloodCol, int NumParts)
        {
            numBloodRows = numBloodR;
            numBloodColums = numBloodCol;

            numRows = numRow;
            numColums = numCol;
            Parts = new List<BodyPart>();
            Rand = new Random();
            this.BloodTexture = BloodTexture;
            this.Texture = Texture;
            Splatters = new List<BloodSplatter>();
            // Both flags start true, so a freshly loaded burst counts as finished until Activate
            // runs.
            Done = true;
            Drawn = true;
        }

        public void Activate(Vector2 inPos, float inScale)
        {
            Rand = new Random();
            Parts = new List<BodyPart>();
            for (int i = 0; i < Rand.Next(8) + 4; i++)
            {
                // Each part draws its own random cell and receives inScale as its MaxScale.
                Parts.Add(new BodyPart(ref Rand, numRows, numColums, ref Texture, numBloodRows, numBloodColums, ref BloodTexture, inScale));
            }
            
            

            Position = inPos;
            for (int i = 0; i < Parts.Count; i++)
            {
                Parts[i].Activate(ref Rand, Position);
            }
            Splatters = new List<BloodSplatter>();
            Done = false;
            Drawn = false;
        }

        public void Update()
        {
            // Assume the burst is finished; any part still moving clears the flag, and parts that
            // have stopped are not updated again.
            Done = true;
            for (int i = 0; i < Parts.Count; i++)
            {
                if (Parts[i].Moving)
                {
                    Done = false;
                    Parts[i].Update(ref Rand, ref Splatters);
                }
            }
        }

        public void Reset()
        {
            for (int i = 0; i < Parts.Count; i++)
            {
                // Stops every part but keeps the splatters, so the next Update reports Done.
                Parts[i].Moving = false;
            }
        }

        public void Draw(SpriteBatch Sprite, Camera camera)
        {
            for (int i = 0; i < Splatters.Count; i++)
            {
                Sprite.Draw(BloodTexture, Splatters[i].Pos - camera.Position, Splatters[i].SourceRect, Color.White, Splatters[i].Rotation, Splatters[i].Origin, 1, SpriteEffects.None, 0);
            }

            for (int i = 0; i < Parts.Count; i++)
            {
                Parts[i].Draw(Sprite, Texture, camera);
            }
        }
    }
}
