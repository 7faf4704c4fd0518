/*
 * One fire sprite particle that moves by a fixed heading each update, grows by a small random step
 * and fades over a random lifetime of 200 to 499 milliseconds of game time. When the lifetime
 * ends, Active turns false, and Initialize can restart the same object at a new origin and
 * heading.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace ParticleEffects
{
    public class Particle
    {
        Texture2D t2dImage;
        /// <summary>
        /// Fixed rotation and scaling pivot of (50, 50), whatever the texture's size.
        /// </summary>
        Vector2 origin = new Vector2(50, 50);
        public Vector2 v2Origin;
        Vector2 v2Position;
        public Vector2 v2Heading;
        float fScale;
        float fScaleDelta;
        float fRotation;
        float fRotationDelta;
        float fOpacity;
        Color clr;
        double dTimeBegin;
        double dTimeToLive;

        bool bActive;
        Random rnd;

        public Particle(ContentManager Content, GameTime gameTime, Vector2 v2Origin, ref Vector2 v2D)
        {
            this.t2dImage = Content.Load<Texture2D>("Effects/fire");
            
            rnd = new Random();
            this.v2Origin = v2Origin;
            clr = new Color( new Vector4(1f, 1f, 1f, 1f));
            Initialize(gameTime, ref v2Origin, ref v2D);
        }

        public void Initialize(GameTime gameTime, ref Vector2 V2Org, ref Vector2 V2Dir)
        {
            v2Position = V2Org;
            fOpacity = 1f;
            fScale = 0.1f;
            // Gives a growth per update from 0 to 0.009.
            fScaleDelta = rnd.Next(0, 10) / 1000f;
            fRotation = 0f;
            fRotationDelta = 0f;
            dTimeBegin = gameTime.TotalGameTime.TotalMilliseconds;

            dTimeToLive = rnd.Next(200, 500);

            v2Heading = V2Dir;
            
            G =  1f;
            bActive = true;
        }

        float G;
        public void Update(GameTime gameTime)
        {
            v2Position += v2Heading;
            // Fades linearly with elapsed time: with a lifetime of 400 ms, 100 ms in gives 0.75.
            fOpacity = 1f - (float)((gameTime.TotalGameTime.TotalMilliseconds - dTimeBegin) / dTimeToLive);
            // Red stays at 1 while green, blue and alpha fall, so the sprite turns red as it
            // fades.
            clr = new Color(new Vector4(1f, fOpacity, fOpacity, fOpacity));
            fScale += fScaleDelta;
            fRotation += fRotationDelta;
            // This runs after opacity is computed, so the last active update can already give
            // opacity below zero.
            if (gameTime.TotalGameTime.TotalMilliseconds > dTimeBegin + dTimeToLive) bActive = false;


        }
        public void Draw(SpriteBatch spriteBatch, Left4Donut.Camera cam)
        {
            

            // The position is in world space; subtracting the camera position gives the screen
            // position.
            spriteBatch.Draw(t2dImage, v2Position - cam.Position, null, clr, fRotation, origin, fScale, SpriteEffects.None, 1.0f);
        }

        public bool Active
        {
            get { return bActive; }
        }
    }
}
