using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Avatar_Jetpack;
using DynamicShadows;

namespace Left4Donut.Shadow
{
    /// <summary>
    /// Renders each frame's light map before the scene is drawn, then casts the hulls' shadows
    /// over the scene and darkens whatever no light reaches.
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

        // Scene colour times light map colour: unlit areas take the ambient colour's darkness.
        BlendState multiply;

        // The players' lights of the last light map, which the hulls cast their shadows from.
        List<LightSource> lights = new List<LightSource>();

        // Only a level has world objects to cast shadows.
        bool worldShadows = false;

        #endregion

        #region Loading

        public ShadowManager(GraphicsDevice device)
        {
            this.device = device;
            PresentationParameters pp = device.PresentationParameters;
            lightMap = new RenderTarget2D(device, pp.BackBufferWidth, pp.BackBufferHeight);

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
        /// A level: the players' lights, the world objects' lights and the special enemies' lights.
        /// </summary>
        public void DrawLightmap(SpriteBatch sprite, List<Player> players)
        {
            BeginLightmap(sprite);
            DrawPlayerLights(sprite, players);
            for (int i = 0; i < MainGame.background.iObjects.Count; i++)
            {
                if (MainGame.background.iObjects[i].light != null)
                    MainGame.background.iObjects[i].light.Draw(sprite);
            }
            DrawSpecialLights(sprite);
            EndLightmap(sprite);
            worldShadows = true;
        }

        /// <summary>
        /// The menu's demo: only the players carry lights.
        /// </summary>
        public void DrawLightmap(SpriteBatch sprite, List<MenuPlayer> players)
        {
            BeginLightmap(sprite);
            lights.Clear();
            for (int i = 0; i < players.Count; i++)
            {
                players[i].light.DrawPlayer(sprite);
                lights.Add(players[i].light);
            }
            EndLightmap(sprite);
            worldShadows = false;
        }

        /// <summary>
        /// Survival has no world objects: the players' lights and the special enemies' lights.
        /// </summary>
        public void DrawSurvivalLightmap(SpriteBatch sprite, List<Player> players)
        {
            BeginLightmap(sprite);
            DrawPlayerLights(sprite, players);
            DrawSpecialLights(sprite);
            EndLightmap(sprite);
            worldShadows = false;
        }

        void BeginLightmap(SpriteBatch sprite)
        {
            device.SetRenderTarget(0, lightMap);
            device.Clear(AmbientColor);
            // Lights add up where they overlap.
            sprite.Begin(SpriteBlendMode.Additive, SpriteSortMode.Deferred, SaveStateMode.SaveState);
        }

        void EndLightmap(SpriteBatch sprite)
        {
            sprite.End();
            device.SetRenderTarget(0, null);
        }

        void DrawPlayerLights(SpriteBatch sprite, List<Player> players)
        {
            lights.Clear();
            for (int i = 0; i < players.Count; i++)
            {
                // The range follows the music before the light is drawn.
                players[i].UpdateLight();
                players[i].light.DrawPlayer(sprite);
                lights.Add(players[i].light);
            }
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
        /// Runs after the scene: casts every hull's shadow from each player's light, then lays the
        /// light map over the scene.
        /// </summary>
        public void DrawShadows(SpriteBatch sprite)
        {
            for (int i = 0; i < lights.Count; i++)
            {
                for (int j = 0; j < MainGame.FatManager.FatPeople.Count; j++)
                {
                    MainGame.FatManager.FatPeople[j].cHull.DrawShadows(lights[i]);
                }
                if (worldShadows)
                    MainGame.background.DrawShadows(lights[i]);
            }

            sprite.Begin(SpriteSortMode.Deferred, multiply);
            sprite.Draw(lightMap, Vector2.Zero, Color.White);
            sprite.End();
        }

        #endregion
    }
}
