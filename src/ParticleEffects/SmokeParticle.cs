/*
 * A single smoke puff. Each update it moves by a fixed heading, grows, spins and fades linearly
 * from opaque to transparent over a random 200–499 ms lifetime, then flags itself inactive. The
 * constructor loads the texture and calls Initialize, which can be called again to restart the
 * particle at a new origin and heading. Owners read Active to know when to stop updating or
 * drawing it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Left4Donut;

namespace ParticleEffects
{
    public class SmokeParticle
    {
        private Texture2D t2dImage;
        public Vector2 v2Origin;// Explosion Origin
        private Vector2 v2Position;
        public Vector2 v2Heading;

        /// <summary>
        /// Pivot for rotation and scaling.
        /// </summary>
        private Vector2 origin = new Vector2(50f, 50f);

        private float fScale;
        private float fScaleDelta;

        private float fRotation;
        private float fRotationDelta;

        private float fOpacity;

        private Color clr;

        private double dTimeBegin;
        private double dTimeToLive;

        private bool bActive;

        private Random rnd;

        public SmokeParticle(
            ContentManager Content,
            GameTime gameTime,
            Vector2 v2Origin,
            ref Vector2 v2D)
        {
            t2dImage = Content.Load<Texture2D>("Effects/RocketSmoke");
            rnd = new Random();
            this.v2Origin = v2Origin;
            clr = new Color(new Vector4(1, 1, 1, 1));// Start FUlly opaque
            Initialize(gameTime, ref v2Origin, ref v2D);
        }

        public void Initialize(
            GameTime gameTime,
            ref Vector2 V2Org, 
            ref Vector2 V2Dir)
        {
            // Init Variables
            v2Position = V2Org;
            fOpacity = 1.0f;
            fScale = .06f;
            // Growth per update ranges from 0 to 9/1500, about 0.006, starting from a scale of
            // 0.06.
            fScaleDelta = rnd.Next(0, 10) / 1500.0f;

            // Set To A Random Rotation
            fRotation = (float)(rnd.Next(0, 360)*Math.PI/180);
            // Spin per update ranges from -0.01 to 0.0099 radians.
            fRotationDelta = (rnd.Next(0, 200) - 100.0f) / 10000.0f;

            // Set the Timers
            dTimeBegin = gameTime.TotalGameTime.TotalMilliseconds;
            // Lifetime in milliseconds, measured from dTimeBegin.
            dTimeToLive = rnd.Next(200, 500);

            // Set the Direction
            v2Heading = V2Dir;
            bActive = true;
        }

        /// <summary>
        /// Opacity is 1 minus elapsed over lifetime; for example, 100 ms into a 400 ms life gives
        /// 0.75. Expiry is checked after the visual updates, so the final frame is still advanced.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // The heading is added once per update and not scaled by elapsed time, so the speed is
            // in units per frame.
            v2Position += v2Heading;

            // Update Opacity
            fOpacity = 1.0f-(float)(((gameTime.TotalGameTime.TotalMilliseconds - dTimeBegin) / dTimeToLive)); 

            // Update Color of Shot
            clr = new Color( new Vector4(1, 1, 1, fOpacity));

            // Update Scale
            fScale += fScaleDelta;

            // Update Rotation
            fRotation += fRotationDelta;
            
            // Flag To Die
            if (gameTime.TotalGameTime.TotalMilliseconds > dTimeBegin + dTimeToLive)
                bActive = false;

        }

        public void Draw(SpriteBatch spriteBatch,Camera cam)
        {
            // Drawn in camera space with layer depth 1.0.
            spriteBatch.Draw(t2dImage, v2Position - cam.Position, null, clr, fRotation, origin, fScale, SpriteEffects.None, 1.0f);
        }

        public bool Active
        {
            // Method for Testing if this object is Active.
            get
            {
                return bActive;
            }
        }
    }
}
