/*
 * Shows the high score table. Once the score storage is available, it submits the kill counts of
 * human players signed in to Live a single time. Until then, it keeps requesting initial data and
 * storage every update, and marks the user as wanting to load the first time through. Every update
 * it runs the high score manager and re-requests the score list about every hundred updates. In
 * trial mode only a trial background is drawn; otherwise the table is drawn over the normal
 * background.
 */
using System;
using Left4Donut;
using static Left4Donut.Game1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Avatar_Jetpack.GameScreens.MenuScreens
{
    public class HighScoresScreen : GameScreen
    {
        Texture2D HSBackground;
        Texture2D HSTrialBackground;

        
        /// <summary>
        /// Starting at 300 makes the first Update pass the greater-than-100 test, so scores are
        /// requested at once. After the reset to 0 the test fires again on the 102nd update, since
        /// the post-increment compares the old value.
        /// </summary>
        private int CheckHighScoreCount = 300;
        private  bool HighScoreFirstRun = true;

        bool messageDisplayed = false;
        /// <summary>
        /// True until the one submission attempt has run. It is cleared afterwards even if the
        /// attempt threw.
        /// </summary>
        public bool SaveScores = true;

        /// <summary>
        /// Ensures userWantsToLoad_ is set only on the first update without storage, not on every
        /// one.
        /// </summary>
        public bool StorageShown = false;


        public override void LoadContent(ContentManager Content)
        {
            HSBackground = Content.Load<Texture2D>("GameScreens/HighScoresBackground");
            HSTrialBackground = Content.Load<Texture2D>("GameScreens/HighScoresBackgroundTrial");
        }


        /// <summary>
        /// Callback for an asynchronous message box; it only completes the box with the given
        /// result.
        /// </summary>
        void ShowSignIn(IAsyncResult Result)
        {
            Guide.EndShowMessageBox(Result);
        }



        public override void Update(GameTime gameTime)
        {
            if (HSManager.hsc.storage_ != null)
            {
                if (SaveScores)
                {
                    // Any exception from the submission loop is swallowed. SaveScores is still
                    // cleared below, so a failed submission is not retried.
                    try
                    {
                    for (int i = 0; i < MainGame.Players.Count; i++)
                    {
                        if(!MainGame.Players[i].AI)
                        {
                        // The signed-in gamer is looked up by the player's controller index; AI
                        // players and players not signed in to Live get no score recorded.
                        if (SignedInGamer.SignedInGamers[MainGame.Players[i].Index] != null && SignedInGamer.SignedInGamers[MainGame.Players[i].Index].IsSignedInToLive)
                        {
                            HSManager.AddHighScore(MainGame.Players[i].Kills, MainGame.Players[i].Index);
                        }
                        }
                    }
                    }
                    catch (Exception)
                    {
                    }
                    SaveScores = false;
                }

            }
            else 
            {
                // These calls repeat every update for as long as storage_ stays null.
                HSManager.GetAllInitialData(PlayerIndex.One);						
                HSManager.GetStorage();	
                if (!StorageShown)
                {
                    StorageShown = true;
                    HSManager.hsc.userWantsToLoad_ = true;
                
                }
            }


            HSManager.Update(gameTime);


            // Post-increment: the old value is compared and then bumped, so a counter reset to 0
            // fires again after 102 updates.
            if (CheckHighScoreCount++ > 100)
            {
                CheckHighScoreCount = 0;
                HSManager.GetHighScores();
            }

            if (GameHelper.CheckInput(Buttons.B) || GameHelper.CheckInput(Buttons.Back))
            {
                // Leaving with a value of 30 means that, on return, the first refresh comes after
                // about 72 updates instead of 102.
                CheckHighScoreCount = 30;
                FadeTransition.ActivateBack();
            }

        }

        public override void Draw(GameTime gameTime, SpriteBatch Sprite)
        {
            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            // Trial Mode
            if (Guide.IsTrialMode)
            {
                Sprite.Draw(HSTrialBackground, Vector2.Zero, Color.White);
            }
            else
            {
                Sprite.Draw(HSBackground, Vector2.Zero, Color.White);
                // The score table is drawn at (350, 220), and only outside trial mode.
                HSManager.Draw(new Vector2(350, 220));
            }

            Sprite.End();
        }

      
    }
}
