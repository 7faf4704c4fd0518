using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Avatar_Jetpack;
using DynamicShadows;

namespace Left4Donut.Shadow
{
    /// <summary>
    /// Renders each frame's light map before the scene is drawn, with the hulls' shadows cut out
    /// of the players' lights, then lays it over the scene so whatever no light reaches is dark.
    /// </summary>
    public class ShadowManager
    {
        #region Members

        public static Texture2D lightTexture, lightRingTexture, powerUpLightTexture;

        /// <summary>
        /// The light map's colour where no light reaches.
        /// </summary>
        public Color AmbientColor = new Color(35, 35, 50);

        GraphicsDevice device;
        RenderTarget2D lightMap;
        // One player's light and the shadows cast from it, before it is added to the light map.
        RenderTarget2D playerLight;

        // Scene colour times light map colour: unlit areas take the ambient colour's darkness.
        BlendState multiply;

        #endregion

        #region Loading

        public ShadowManager(GraphicsDevice device)
        {
            this.device = device;
            PresentationParameters pp = device.PresentationParameters;
            // The light map is left for each player's light and taken up again afterwards.
            lightMap = new RenderTarget2D(device, pp.BackBufferWidth, pp.BackBufferHeight, false,
                SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
            playerLight = new RenderTarget2D(device, pp.BackBufferWidth, pp.BackBufferHeight);

            multiply = new BlendState();
            multiply.ColorSourceBlend = Blend.Zero;
            multiply.ColorDestinationBlend = Blend.SourceColor;
            multiply.AlphaSourceBlend = Blend.Zero;
            multiply.AlphaDestinationBlend = Blend.One;
        }

        public void LoadContent(ContentManager Content)
        {
            lightTexture = Content.Load<Texture2D>("Lights/light");
            lightRingTexture = Content.Load<Texture2D>("Lights/lightRing");
            powerUpLightTexture = Content.Load<Texture2D>("Lights/powerUpLight");
        }

        #endregion

        #region Light Maps

        /// <summary>
        /// A level: the players' lights, shadowed by the enemies and the world, then the world
        /// objects' lights and the special enemies' lights.
        /// </summary>
        public void DrawLightmap(SpriteBatch sprite, List<Player> players)
        {
            device.SetRenderTarget(0, lightMap);
            device.Clear(AmbientColor);
            for (int i = 0; i < players.Count; i++)
            {
                // The range follows the music before the light is drawn.
                players[i].UpdateLight();
                DrawPlayerLight(sprite, players[i].light, true);
            }
            sprite.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            for (int i = 0; i < MainGame.background.iObjects.Count; i++)
            {
                if (MainGame.background.iObjects[i].light != null)
                    MainGame.background.iObjects[i].light.Draw(sprite);
            }
            DrawSpecialLights(sprite);
            sprite.End();
            device.SetRenderTarget(0, null);
        }

        /// <summary>
        /// The menu's demo: only the players carry lights.
        /// </summary>
        public void DrawLightmap(SpriteBatch sprite, List<MenuPlayer> players)
        {
            device.SetRenderTarget(0, lightMap);
            device.Clear(AmbientColor);
            for (int i = 0; i < players.Count; i++)
            {
                DrawPlayerLight(sprite, players[i].light, false);
            }
            device.SetRenderTarget(0, null);
        }

        /// <summary>
        /// Survival has no world: the players' lights, shadowed by the enemies, then the special
        /// enemies' lights.
        /// </summary>
        public void DrawSurvivalLightmap(SpriteBatch sprite, List<Player> players)
        {
            device.SetRenderTarget(0, lightMap);
            device.Clear(AmbientColor);
            for (int i = 0; i < players.Count; i++)
            {
                players[i].UpdateLight();
                DrawPlayerLight(sprite, players[i].light, false);
            }
            sprite.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            DrawSpecialLights(sprite);
            sprite.End();
            device.SetRenderTarget(0, null);
        }

        /// <summary>
        /// Draws one player's light on its own, blacks out the hulls' shadows from it, and adds
        /// what is left to the light map, so another light still reaches into those shadows.
        /// </summary>
        void DrawPlayerLight(SpriteBatch sprite, LightSource light, bool world)
        {
            device.SetRenderTarget(0, playerLight);
            device.Clear(Color.Black);
            sprite.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            light.DrawPlayer(sprite);
            sprite.End();

            for (int i = 0; i < MainGame.FatManager.FatPeople.Count; i++)
            {
                MainGame.FatManager.FatPeople[i].cHull.DrawShadows(light);
            }
            if (world)
                MainGame.background.DrawShadows(light);

            device.SetRenderTarget(0, lightMap);
            sprite.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            sprite.Draw(playerLight, Vector2.Zero, Color.White);
            sprite.End();
        }

        void DrawSpecialLights(SpriteBatch sprite)
        {
            for (int i = 0; i < MainGame.FatManager.SpecialPeople.Count; i++)
            {
                MainGame.FatManager.SpecialPeople[i].light.Draw(sprite);
            }
        }

        #endregion

        #region Shadows

        /// <summary>
        /// Runs after the scene: lays the light map over it, so the shadows and whatever no light
        /// reaches are dark.
        /// </summary>
        public void DrawShadows(SpriteBatch sprite)
        {
            sprite.Begin(SpriteSortMode.Deferred, multiply);
            sprite.Draw(lightMap, Vector2.Zero, Color.White);
            sprite.End();
        }

        #endregion
    }
}
