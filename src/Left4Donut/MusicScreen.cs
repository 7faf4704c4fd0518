/*
 * Shows a single song-credits image and goes back to the previous screen with a fade when B or
 * Back is pressed.
 */
using Microsoft.Xna.Framework.Graphics;
using Avatar_Jetpack;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

namespace Left4Donut
{
    public class MusicScreen : GameScreen
    {
        Texture2D BackgroundTexture;

        public override void LoadContent(ContentManager Content)
        {
            BackgroundTexture = Content.Load<Texture2D>("GameScreens/SongCredits");
        }

        public override void Update(GameTime gameTime)
        {
            // Only the gamepad B and Back buttons are checked here; no keyboard key leaves this
            // screen.
            if (Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.B) || Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.Back))
            {
                FadeTransition.ActivateBack();
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch Sprite)
        {
            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            Sprite.Draw(BackgroundTexture, Vector2.Zero, Color.White);
            Sprite.End();
        }
    }
}
