using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Left4Donut;

namespace Avatar_Jetpack.GameScreens.MenuScreens
{
    /// <summary>
    /// Player select before either mode: Player One plays by hand, the other pads join with A
    /// instead of the computer, Start begins the mode GameHelper.Survivial names and B or Back
    /// returns to the menu.
    /// </summary>
    public class SelectPlayerScreen : GameScreen
    {
        /// <summary>
        /// Set by the menu; the next Update turns players Two to Four back into computer players.
        /// </summary>
        public bool FirstRun = true;

        Texture2D Background;
        Vector2 TitlePosition = new Vector2(120, 150);
        Vector2 PlayerPosition = new Vector2(120, 250);
        Vector2 PlayerSpace = new Vector2(0, 60);
        Vector2 HelpPosition = new Vector2(120, 550);
        Color ComputerColor = new Color(140, 0, 0);

        public override void LoadContent(ContentManager Content)
        {
            Background = Content.Load<Texture2D>("GameScreens/MainMenuBackground");
        }

        public override void Update(GameTime gameTime)
        {
            if (FirstRun)
            {
                FirstRun = false;
                // The AI flag is kept by Initilize, so the choice lasts through the mode's reset.
                for (int i = 1; i < MainGame.Players.Count; i++)
                {
                    MainGame.Players[i].AI = true;
                }
            }

            for (int i = 1; i < MainGame.Players.Count; i++)
            {
                if (CheckInput(MainGame.Players[i].Index, Buttons.A))
                {
                    MainGame.Players[i].AI = false;
                }
            }

            // The pad that presses Start plays by hand and is the one the high scores are kept for.
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                if (CheckInput(MainGame.Players[i].Index, Buttons.Start))
                {
                    MainGame.Players[i].AI = false;
                    Game1.GameHelper.FirstPlayerIndex = MainGame.Players[i].Index;
                    if (Game1.GameHelper.Survivial)
                    {
                        FadeTransition.Activate(Game1.survivalGame);
                    }
                    else
                    {
                        FadeTransition.Activate(Game1.MainGameScreen);
                    }
                    break;
                }
            }

            if (Game1.GameHelper.CheckInput(Buttons.B) || Game1.GameHelper.CheckInput(Buttons.Back))
            {
                FadeTransition.ActivateBack();
            }
        }

        /// <summary>
        /// True only on the frame the button goes down on that one pad.
        /// </summary>
        private bool CheckInput(PlayerIndex Index, Buttons Button)
        {
            GamePadState State = Game1.GameHelper.GS, LastState = Game1.GameHelper.GLS;
            switch (Index)
            {
                case PlayerIndex.Two:
                    State = Game1.GameHelper.GS2;
                    LastState = Game1.GameHelper.GLS2;
                    break;
                case PlayerIndex.Three:
                    State = Game1.GameHelper.GS3;
                    LastState = Game1.GameHelper.GLS3;
                    break;
                case PlayerIndex.Four:
                    State = Game1.GameHelper.GS4;
                    LastState = Game1.GameHelper.GLS4;
                    break;
            }
            return State.IsButtonDown(Button) && LastState.IsButtonUp(Button);
        }

        public override void Draw(GameTime gameTime, SpriteBatch Sprite)
        {
            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            Sprite.Draw(Background, Vector2.Zero, Color.White);
            DrawText(Sprite, Game1.GameHelper.Survivial ? "Survival Epicness" : "Enter Epicness", TitlePosition, Color.White, .8f);
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                if (MainGame.Players[i].AI)
                {
                    DrawText(Sprite, MainGame.Players[i].Name + ": Computer (press A to play)", PlayerPosition + PlayerSpace * i, ComputerColor, .5f);
                }
                else
                {
                    DrawText(Sprite, MainGame.Players[i].Name + ": Player " + ((int)MainGame.Players[i].Index + 1), PlayerPosition + PlayerSpace * i, Color.White, .5f);
                }
            }
            DrawText(Sprite, "Start: Begin    B or Back: Return", HelpPosition, Color.White, .5f);
            Sprite.End();
        }

        private void DrawText(SpriteBatch Sprite, string Text, Vector2 Position, Color color, float Scale)
        {
            // Black copy offset by one pixel, drawn first as a drop shadow.
            Sprite.DrawString(GlobalResourceLibrary.Font, Text, Position + Vector2.One, Color.Black, 0.0f, Vector2.Zero, Scale, SpriteEffects.None, 0.0f);
            Sprite.DrawString(GlobalResourceLibrary.Font, Text, Position, color, 0.0f, Vector2.Zero, Scale, SpriteEffects.None, 0.0f);
        }
    }
}
