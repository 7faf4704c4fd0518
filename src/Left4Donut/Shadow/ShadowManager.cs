// PLACEHOLDER: to be written (issue 5)
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Left4Donut.Shadow
{
    public class ShadowManager
    {
        public static Texture2D lightTexture, lightRingTexture, powerUpLightTexture;
        public ShadowManager(GraphicsDevice device) { }
        public void LoadContent(ContentManager Content)
        {
            lightTexture = lightRingTexture = powerUpLightTexture = GlobalResourceLibrary.climaxLight;
        }
        public void DrawLightmap(SpriteBatch sprite, List<Player> players) { }
        public void DrawLightmap(SpriteBatch sprite, List<MenuPlayer> players) { }
        public void DrawSurvivalLightmap(SpriteBatch sprite, List<Player> players) { }
        public void DrawShadows(SpriteBatch sprite) { }
    }
}
