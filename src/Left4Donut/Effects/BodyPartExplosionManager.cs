/*
 * Runs a fixed pool of eleven body-part explosions and bakes finished ones into a background
 * texture kept between frames. LoadContent must come first, because it stores the device, creates
 * the render target, fills the pool and gives every slot the shared textures. Each frame, Update
 * advances all slots and Draw renders those still running. PreDrawExplosions redraws the
 * background together with any finished, unbaked explosions into the render target and reads the
 * result back as the new background. A slot is free for AddPartExplosion only when both its Done
 * and Drawn flags are set.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Avatar_Jetpack;
using Microsoft.Xna.Framework.Content;

namespace Left4Donut.Effects
{
    public class BodyPartExplosionManager
    {
        Texture2D PartTexture, BloodTexture, BackgroundTexture;
       
        RenderTarget2D BackgroundRender;
        GraphicsDevice device;

        /// <summary>
        /// The target matches the back-buffer size, and PreserveContents keeps its pixels between
        /// uses.
        /// </summary>
        void LoadRenderTargets()
        {


            PresentationParameters pp = device.PresentationParameters;
            BackgroundRender = new RenderTarget2D(device, pp.BackBufferWidth, pp.BackBufferHeight,
                false, device.DisplayMode.Format, DepthFormat.None, pp.MultiSampleCount, RenderTargetUsage.PreserveContents);
        }

        public void LoadContent(GraphicsDevice device, ContentManager Content)
        {
            this.device = device;
            LoadRenderTargets();
            PartTexture = Content.Load<Texture2D>("Effects/Body");
            BloodTexture = Content.Load<Texture2D>("Effects/BloodSplatter");

            PartExplosions.Add(new BodyPartExplosion());

            PartExplosions.Add(new BodyPartExplosion());
            PartExplosions.Add(new BodyPartExplosion());
            PartExplosions.Add(new BodyPartExplosion());
            PartExplosions.Add(new BodyPartExplosion());
            PartExplosions.Add(new BodyPartExplosion());
            PartExplosions.Add(new BodyPartExplosion());
            PartExplosions.Add(new BodyPartExplosion());
            PartExplosions.Add(new BodyPartExplosion());
            PartExplosions.Add(new BodyPartExplosion());
            PartExplosions.Add(new BodyPartExplosion());
            // Every slot gets the same numeric arguments, so all explosions share one
            // configuration.
            for (int i = 0; i < PartExplosions.Count; i++) { PartExplosions[i].Load(ref PartTexture, ref BloodTexture, 3, 3, 3, 3, 5); }
            ResetPartExplosions();
        }
        
        /// <summary>
        /// Takes the first slot that is both Done and Drawn; setting i to Count ends the loop after
        /// one activation, and if all eleven are busy the request is dropped.
        /// </summary>
        public void AddPartExplosion(Vector2 Position)
        {
            for (int i = 0; i < PartExplosions.Count; i++)
            {
                if (PartExplosions[i].Done && PartExplosions[i].Drawn)
                {
                    PartExplosions[i].Activate(Position, PartExplosionScale);
                    i = PartExplosions.Count;
                }



            }
        }

        

        /// <summary>
        /// Marks every slot free and parks it at (-1000, -1000) before its own Reset.
        /// </summary>
        public void ResetPartExplosions()
        {
            for (int i = 0; i < PartExplosions.Count; i++)
            {
                PartExplosions[i].Drawn = true;
                PartExplosions[i].Done = true;
                PartExplosions[i].Position = new Vector2(-1000, -1000);
                PartExplosions[i].Reset();
            }
        }

        public void Update()
        {

            for (int i = 0; i < PartExplosions.Count; i++)
            {
                PartExplosions[i].Update();
                // Flagging a finished explosion as Drawn also frees its slot for AddPartExplosion.
                if (PartExplosions[i].Done) { PartExplosions[i].Drawn = true; }

            }

        }

        public void Draw(SpriteBatch spriteBatch, Camera camera)
        {
            for (int i = 0; i < PartExplosions.Count; i++)
            {
                if (!PartExplosions[i].Done)
                {
                    PartExplosions[i].Draw(spriteBatch, camera);
                }

            }

        }

        /// <summary>
        /// Stops after the first match, because one call to DrawExplosionToRenderTarget bakes every
        /// pending explosion.
        /// </summary>
        public void PreDrawExplosions(SpriteBatch sprite, Camera camera)
        {
            for (int i = 0; i < PartExplosions.Count; i++)
            {
                if (PartExplosions[i].Done && !PartExplosions[i].Drawn)
                {


                    DrawExplosionToRenderTarget(sprite, camera);
                    i = PartExplosions.Count;
                }
            }
        }

        private List<BodyPartExplosion> PartExplosions = new List<BodyPartExplosion>();
        float PartExplosionScale = 0.1f;
        /// <summary>
        /// Clears the target to white, draws the previous background, then each explosion that is
        /// done but not yet drawn, marking it Drawn so it is baked only once. Unsetting the target
        /// before GetTexture returns drawing to the back buffer. The result becomes the base for
        /// the next bake, so splatters build up over time.
        /// </summary>
        void DrawExplosionToRenderTarget(SpriteBatch spriteBatch, Camera camera)
        {
            device.SetRenderTarget(0, BackgroundRender);
            device.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.White, 1.0f, 0);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);


            spriteBatch.Draw(BackgroundTexture, Vector2.Zero, Color.White);
            for (int i = 0; i < PartExplosions.Count; i++)
            {
                if (!PartExplosions[i].Drawn && PartExplosions[i].Done)
                {
                    PartExplosions[i].Draw(spriteBatch, camera);
                    PartExplosions[i].Drawn = true;
                }

            }
            spriteBatch.End();
            device.SetRenderTarget(0, null);
            BackgroundTexture = BackgroundRender.GetTexture();
        }


    }
}
