/*
 * Shows a full-screen purchase advert and routes controller input from it. B, or leaving trial
 * mode, fades back. X on any of the four pads opens the store for that pad. A ends the screen only
 * while the static QuitMode is set.
 */
using Left4Donut;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Avatar_Jetpack.GameScreens.MenuScreens
{
    public class BuyScreen : GameScreen
    {
        Texture2D BackgroundTexture;
        /// <summary>
        /// Static, so whatever code sets it before this screen is shown decides whether A quits;
        /// nothing in this class clears it.
        /// </summary>
        public static bool QuitMode = false;
        public override void LoadContent(ContentManager Content)
        {
            BackgroundTexture = Content.Load<Texture2D>("GameScreens/Advert");
        }
        public override void Update(GameTime gameTime)
        {
            if (Game1.GameHelper.CheckInput(Buttons.B) || !Guide.IsTrialMode)
            {
                FadeTransition.ActivateBack();
            }
            // Reads raw pad state, so X held across frames calls ActivateBuyScreen every frame;
            // Store skips opening anything while the Guide is already visible.
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                if (GamePad.GetState(index).Buttons.X == ButtonState.Pressed)
                {
                    Game1.TheStore.ActivateBuyScreen(index);
                }
            }
            if (QuitMode)
            {
                if (Game1.GameHelper.CheckInput(Buttons.A))
                {
                    Quit = true;
                }
            }
        }
        public override void Draw(GameTime gameTime, SpriteBatch Sprite)
        {
            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
            Sprite.Draw(BackgroundTexture, Vector2.Zero, Color.White);
            Sprite.End();
        }
    }
}
