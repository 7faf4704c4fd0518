/*
 * Plays an animation from a sprite sheet laid out as a grid of equally sized frames. A constructor
 * derives each frame's pixel size from the sheet size and the column and row counts. An Activate
 * overload rewinds the animation and clears done, and most overloads also place it. Each frame the
 * caller runs an Update overload, which may reposition destinationRect and then advances the frame
 * timer and rebuilds sourceRect. The caller draws Sprite with sourceRect into destinationRect and
 * checks done to see when a non-looping run has finished.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Avatar_Jetpack
{
    public class MovieInstance
    {
        // Use a bunch of timers to control the framerate and animation speed.
        float timer = 0.0f;
        /// <summary>
        /// Milliseconds of game time per animation frame; 1000 / 30 is about 33.3 ms, so about 30
        /// frames per second.
        /// </summary>
        public float interval = 1000.0f / 30.0f;
        private int currentFrameW = 0;
        private int currentFrameH = 0;
        private int frameCountH = 10;
        private int frameCountW = 6;
        public int spriteHeight = 300;
        public int spriteWidth = 450;

        public Rectangle destinationRect;
        public Rectangle sourceRect;

        public Texture2D Sprite;

        private Point InitialPos = Point.Zero;
        private Vector2 Origin;

        public bool done = false;
        public bool loop = false;

        public Vector3 Offset = Vector3.Zero;
        public int currentFrameCount = 0;
        public float Scale = 1.0f;
        public float ScaleAmount = 300.0f;

        public MovieInstance
            (
            int frameW,
            int frameH,
            Rectangle Destination,
            ref Texture2D SpriteSheet,
            bool Done
            )
        {
            frameCountH = frameH;
            frameCountW = frameW;
            destinationRect = Destination;

            // Integer division gives the size of one cell, e.g. a 2700-pixel-wide sheet with 6
            // columns gives 450; any remainder pixels are dropped.
            spriteHeight = SpriteSheet.Height / frameCountH;
            spriteWidth = SpriteSheet.Width / frameCountW;
            currentFrameCount = 0;

            Sprite = SpriteSheet;
            this.done = Done;
        }
        public MovieInstance
        (
            int frameW,
            int frameH,
            Texture2D SpriteSheet,
            bool Done
        )
        {
            frameCountH = frameH;
            frameCountW = frameW;
            destinationRect = new Rectangle(0, 0, 100, 100);

            spriteHeight = SpriteSheet.Height / frameCountH;
            spriteWidth = SpriteSheet.Width / frameCountW;

            Sprite = SpriteSheet;
            this.done = Done;
        }



        /// <summary>
        /// Unlike the other overloads, this one leaves loop and destinationRect as they are.
        /// </summary>
        public void Activate()
        {
            timer = 0.0f;
            currentFrameH = 0;
            currentFrameW = 0;
            done = false;
            currentFrameCount = 0;
        }

        public void Activate(ref Vector2 pos, int RockType)
        {
            timer = 0.0f;
            currentFrameH = 0;
            currentFrameW = 0;

            // Centres a square of 100, 200 or 400 pixels on pos, e.g. pos (300, 200) with type 2
            // gives (200, 100, 200, 200); other values keep the previous destinationRect.
            switch (RockType)
            {
                case 1:
                    destinationRect = new Rectangle((int)pos.X - 50, (int)pos.Y - 50, 100, 100);
                    break;
                case 2:
                    destinationRect = new Rectangle((int)pos.X - 100, (int)pos.Y - 100, 200, 200);
                    break;
                case 3:
                    destinationRect = new Rectangle((int)pos.X - 200, (int)pos.Y - 200, 400, 400);
                    break;
            }
          
            done = false;
            loop = false;
            currentFrameCount = 0;
        }

        public void Activate(ref Vector2 pos,ref float Scale)
        {
            timer = 0.0f;
            currentFrameH = 0;
            currentFrameW = 0;
            // The side is 100 × Scale, e.g. Scale 1.5 with pos (400, 300) gives a 150-pixel square
            // whose top-left, InitialPos, is (325, 225).
            destinationRect = new Rectangle(0, 0, (int)(100 * Scale), (int)(100 * Scale));
            InitialPos.X = (int)pos.X - destinationRect.Width / 2;
            InitialPos.Y = (int)pos.Y - destinationRect.Height / 2;
            destinationRect.X = InitialPos.X;
            destinationRect.Y = InitialPos.Y;
            done = false;
            loop = false;
            currentFrameCount = 0;
        }

        public void Activate(Rectangle Destination)
        {
            currentFrameCount = 0;
            timer = 0.0f;
            currentFrameH = 0;
            currentFrameW = 0;
            done = false;
            loop = false;
            destinationRect = Destination;
        }


        public void Update(GameTime gameTime,Vector3 Pos)
        {
            if (Pos.Z < 1.0f)
            {
                // Scale falls as Z nears 1, e.g. Z 0.5 with ScaleAmount 300 gives 150; at Z of 1
                // or more the rectangle has zero size.
                Scale = (1.0f - Pos.Z) * ScaleAmount;
            }
            else
            {
                Scale = 0;
            }
            // spriteWidth / 2 is integer division before scaling, and the result centres the
            // scaled frame on Pos.X and Pos.Y.
            destinationRect = new Rectangle((int)((Pos.X - spriteWidth / 2 * Scale)), (int)(Pos.Y - spriteHeight / 2 * Scale), (int)(spriteWidth * Scale), (int)(spriteHeight * Scale));
            UpdateFilm(gameTime);
        }


        public void Update(GameTime gameTime, ref Vector2 camPos)
        {
            // Converts the world position stored by Activate(ref Vector2, ref float) to screen
            // space; without that call InitialPos is still Point.Zero.
            destinationRect.X = InitialPos.X - (int)camPos.X;
            destinationRect.Y = InitialPos.Y - (int)camPos.Y;
            UpdateFilm(gameTime);
        }
        public void Update(GameTime gameTime)
        {
            UpdateFilm(gameTime);
        }
        private void UpdateFilm(GameTime gameTime)
        {
            // The timer is set back to zero rather than reduced by interval, so leftover time is
            // dropped and a call advances at most one frame.
            timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (timer > interval)
            {
                currentFrameCount++;
                currentFrameW++;
                // Frames run across a row and then down. On a 6 × 10 grid, the frame after column
                // 5 is column 0 of the next row, and leaving row 9 wraps back to the first frame.
                if (currentFrameW > frameCountW - 1)
                {
                    currentFrameW = 0;
                    currentFrameH++;
                    if (currentFrameH > frameCountH - 1)
                    {
                        currentFrameH = 0;
                        if (!loop)
                        {
                            // The frame still wraps to the start, so playback goes on unless the
                            // caller stops when done is set.
                            done = true;
                        }
                    }
                }
                timer = 0;
            }
            // For example, column 2, row 1 with 450 × 300 cells gives (900, 300, 450, 300).
            sourceRect = new Rectangle(currentFrameW * spriteWidth, currentFrameH * spriteHeight, spriteWidth, spriteHeight);
        }

        private void ClearInstance()
        {
            Offset = Vector3.Zero;
            destinationRect = Rectangle.Empty;
        }
    }
}
