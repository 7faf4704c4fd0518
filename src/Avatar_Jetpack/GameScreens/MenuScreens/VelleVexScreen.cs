/*
 * Shows the marketing showcase: a background image with the BoxArtManager carousel drawn over it.
 * Each Update first lays out and steps the boxes through SetBoxes, then reads input, so a
 * selection change made this frame is laid out on the next one. Up or down on either thumbstick or
 * the D-pad steps the selected box's screenshots, left or right changes the selected box, and B,
 * Back or the keyboard Backspace key starts a back fade.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Left4Donut;
using Microsoft.Xna.Framework.GamerServices;

namespace Avatar_Jetpack.GameScreens.MenuScreens
{
    public class VelleVexScreen : GameScreen
    {
        BoxArtManager BoxManager;
        Texture2D Background;



        public override void LoadContent(ContentManager Content)
        {
            Background = Content.Load<Texture2D>("Marketing/Marketing Page Background");
            // The manager loads all its box textures here, so LoadContent must run before the
            // first Update or Draw.
            BoxManager = new BoxArtManager(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Runs every frame, so the boxes keep moving toward their targets even with no input.
            BoxManager.SetBoxes();
            if (Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.LeftThumbstickUp) ||
                         Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.RightThumbstickUp) ||
                         Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.DPadUp))
            {
                BoxManager.NextScreenShot();
            }
            if (Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.LeftThumbstickDown) ||
                Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.RightThumbstickDown) ||
                Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.DPadDown))
            {
                BoxManager.PrevScreenShot();
            }

            if (Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.LeftThumbstickLeft) ||
                Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.RightThumbstickLeft)||
                Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.DPadLeft))
            {
                // Left calls NextBox, which raises the index, and higher indices are laid out left
                // of centre, so the selection moves toward the pressed side.
                BoxManager.NextBox();
            }
            if (Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.LeftThumbstickRight) ||
                Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.RightThumbstickRight) ||
                Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.DPadRight))
            {
                BoxManager.PreviousBox();
            }
            if (Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.B) ||
                Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.Back) ||
                Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Keys.Back))
            {
                FadeTransition.ActivateBack();
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch Sprite)
        {
            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            Sprite.Draw(Background, Vector2.Zero, Color.White);
            // The carousel draws inside this batch, after the background, so every box appears
            // over it.
            BoxManager.Draw(Sprite);
            Sprite.End();
        }
    }
}
