/*
 * A placeholder screen that loads nothing and draws an empty sprite batch each frame; its only
 * action is to return to the previous menu screen when B is pressed.
 */
using Left4Donut;
using static Left4Donut.Game1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Avatar_Jetpack.GameScreens.MenuScreens
{
    public class GameRulesScreen : GameScreen
    {
        public override void LoadContent(ContentManager Content)
        {
        }

        public override void Update(GameTime gameTime)
        {
            if (GameHelper.CheckInput(Buttons.B))
            {
                MenuScreen.LastScreen();
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch Sprite)
        {
            // The Begin/End pair with nothing between draws no content, so the screen shows only
            // what other drawing leaves behind.
            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            Sprite.End();
        }
    }
}
