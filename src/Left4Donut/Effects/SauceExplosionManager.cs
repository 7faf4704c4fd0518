/*
 * Manages a fixed pool of four body-part explosions and bakes finished ones into a persistent
 * background texture. Each entry's Done and Drawn flags give its state: both true means free, not
 * Done means animating, and Done but not Drawn means waiting to be baked. AddPartExplosion
 * activates a free entry, Update advances all entries, and Draw renders the animating ones live.
 * PreDrawExplosions renders waiting entries into a render target whose texture replaces
 * BackgroundTexture, so splatters build up across bakes.
 */
#region Namespace Inclusions
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace Left4Donut.Effects
{
    public class SauceExplosionManager
    {
        #region Variables
        private Texture2D PartTexture;
        private Texture2D BloodTexture;
        private Texture2D BackgroundTexture;

        /// <summary>
        /// Sized to the back buffer with PreserveContents; its texture is read back into
        /// BackgroundTexture after each bake.
        /// </summary>
        private RenderTarget2D BackgroundRender;
        
        /// <summary>
        /// Holds the four entries that LoadContent adds; the pool never grows.
        /// </summary>
        List<Avatar_Jetpack.BodyPartExplosion> PartExplosions = new List<Avatar_Jetpack.BodyPartExplosion>();

        GraphicsDevice device;

        private float PartExplosionScale = .10f;
        #endregion

        #region RenderTarget Functions
        /// <summary>
        /// Reads device, so it must run after LoadContent has stored the device.
        /// </summary>
        private void LoadRenderTargets()
        {
            PresentationParameters pp = device.PresentationParameters;

            BackgroundRender = new RenderTarget2D(device, pp.BackBufferWidth,
        pp.BackBufferHeight, false, device.DisplayMode.Format,
        DepthFormat.None,
        pp.MultiSampleCount, RenderTargetUsage.PreserveContents);

        }
        #endregion
        
        public void LoadContent(GraphicsDevice device, ContentManager Content)
        {
            this.device = device;
            LoadRenderTargets();
            PartTexture = Content.Load<Texture2D>("Effects/SauceBody");
            BloodTexture = Content.Load<Texture2D>("Effects/SauceSplatter");

            //Player explosions
            PartExplosions.Add(new Avatar_Jetpack.BodyPartExplosion());
            PartExplosions.Add(new Avatar_Jetpack.BodyPartExplosion());
            PartExplosions.Add(new Avatar_Jetpack.BodyPartExplosion());
            PartExplosions.Add(new Avatar_Jetpack.BodyPartExplosion());

            for (int i = 0; i < PartExplosions.Count; i++)
            {
                // Every pool entry gets the same two textures and the same load arguments.
                PartExplosions[i].Load(ref PartTexture, ref BloodTexture, 3,3,3,3,5);
            }

            // Marks every entry as free so the first AddPartExplosion call can use one.
            ResetPartExplosions();
        }

        /// <summary>
        /// Activates the first free entry; if all four are busy, the request is dropped. Setting i
        /// to Count ends the loop after one activation.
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

        public void ResetPartExplosions()
        {
            for (int i = 0; i < PartExplosions.Count; i++)
            {
                PartExplosions[i].Drawn = true;
                PartExplosions[i].Done = true;

            }
        }

        public void Update()
        {
            for (int i = 0; i < PartExplosions.Count; i++)
            {
                PartExplosions[i].Update();

                if (PartExplosions[i].Done )
                {
                    // Marking a finished entry as Drawn makes it free for AddPartExplosion again.
                    PartExplosions[i].Drawn = true;
                }

            }

        }   // (End) public void Update

        public void Draw(SpriteBatch spriteBatch, Camera camera)
        {
            for (int i = 0; i < PartExplosions.Count; i++)
            {
                // Only entries still animating are drawn live; finished entries are left to the
                // background.
                if (!PartExplosions[i].Done)
                    PartExplosions[i].Draw(spriteBatch, camera);
            }
        }   // (End) public void Draw

        /// <summary>
        /// Must be called outside any other sprite batch Begin and End, because the bake begins its
        /// own batch and switches the render target.
        /// </summary>
        public void PreDrawExplosions(SpriteBatch sprite, Camera camera)
        {
            for (int i = 0; i < PartExplosions.Count; i++)
            {
                if (PartExplosions[i].Done && !PartExplosions[i].Drawn)
                {
                    DrawExplosionToRenderTarget(sprite, camera);
                    
                    //Just to make sure we don't redraw
                    i = PartExplosions.Count;
                }
            }
        }

        private void DrawExplosionToRenderTarget(SpriteBatch spriteBatch, Camera camera)
        {
            device.SetRenderTarget(0, BackgroundRender);
            // The target is cleared to white, then the previous background is drawn and the
            // waiting explosions are drawn on top of it.
            device.Clear(ClearOptions.Target | ClearOptions.DepthBuffer,
                Color.White, 1.0f, 0);
           
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend,
                SpriteSortMode.Deferred, SaveStateMode.SaveState);
            spriteBatch.Draw(BackgroundTexture, Vector2.Zero, Color.White);

            for (int i = 0; i < PartExplosions.Count; i++)
            {
                if (!PartExplosions[i].Drawn && PartExplosions[i].Done)
                {
                    PartExplosions[i].Draw(spriteBatch, camera);
                    // Set to true right after drawing, so each explosion is baked only once.
                    PartExplosions[i].Drawn = true;
                }
            }
            
            spriteBatch.End();
            // Restores the back buffer before the target's contents are read back as a texture.
            device.SetRenderTarget(0, null);

            // The new background holds all splatters baked so far and is drawn first in the next
            // bake.
            BackgroundTexture = BackgroundRender.GetTexture();
            
        }   // (End) private void DrawExplosionToRenderTarget

    }   // (End) public class SauceExplosionManager
}
