/*
 * Menu screen that shows a single credits texture and returns to the previous menu screen when B
 * is pressed.
 */
#region Namespace Inclusions
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Avatar_Jetpack.GameScreens.MenuScreens
{
    public class AboutMusicScreen : GameScreen
    {
        #region Variables
        Texture2D BackgroundTexture;
        #endregion

        #region Initialize Functions
        public override void LoadContent(ContentManager Content)
        {
            // Drawn at the origin in Draw with no scaling.
            BackgroundTexture = Content.Load<Texture2D>("Textures/SongCredits");
        }
        #endregion

        #region Update Function
        public override void Update(GameTime gameTime)
        {
            if (Left4Donut.Game1.GameHelper.CheckInput(Buttons.B))
            {
                // Pops this screen off the shared stack, so MenuScreen updates and draws the
                // screen beneath it from then on.
                MenuScreen.LastScreen();
            }
        }   // (End) public override void Update
        #endregion

        #region Draw Functions
        public override void Draw(GameTime gameTime, SpriteBatch Sprite)
        {
            Sprite.Draw(BackgroundTexture, Vector2.Zero, Color.White);

        }   // (End) public override void Draw
        #endregion

    }   // (End) public class AboutMusicScreen
}   // (End) namespace Avatar_Jetpack.GameScreens.MenuScreens
