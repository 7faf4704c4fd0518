/*
 * Shows an end-of-level summary: a headline and one kill-count line per player, scrolling upward
 * over a background picked by survival mode and by win or loss. GenerateWinText or
 * GenerateLoseText must run before the screen is shown, because they fill the lines, set the
 * scroll start and set Lost. A or Enter goes to the next level after a win, or to the main menu
 * after a loss. Outside survival mode, Y opens the high-score screen with saving requested.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Avatar_Jetpack;
using Avatar_Jetpack.GameScreens.MenuScreens;
using Microsoft.Xna.Framework.Input;
namespace Left4Donut
{
    public class StatsScreen : GameScreen
    {
        Texture2D Background, WinBackground,SurvivalBackground;
        List<DrawString> Strings;
        Vector2 TextPosition, TextOffset;
        float TextSpeed = 1f;
        bool Lost = false;

        public StatsScreen()
        {
        }

        public override void LoadContent(Microsoft.Xna.Framework.Content.ContentManager Content)
        {
            WinBackground = Content.Load<Texture2D>("World/WinBackground");
            Background = Content.Load<Texture2D>("World/EndBackground");
            SurvivalBackground = Content.Load<Texture2D>("World/SurvivalStatsBackground");
            Strings = new List<DrawString>();
            TextOffset = new Vector2(0, 200);
        }

        /// <summary>
        /// One line of summary text; Scale sets both its draw size and its line spacing.
        /// </summary>
        private class DrawString
        {
            public String text;
            public Color color;
            public float Scale;
        }

        public void GenerateWinText(List<Player> Players)
        {
            Lost = false;
            Strings.Clear();
            DrawString tempString = new DrawString();
            tempString.text = "Victory! You Have Escaped";
            tempString.Scale = 1f;
            tempString.color = Color.Green;
            Strings.Add(tempString);
            for(int i = 0; i < Players.Count; i++)
            {
                tempString = new DrawString();
                tempString.text = Players[i].Name + " " + Players[i].Kills.ToString() + " Kills";
                tempString.color = Color.White;
                tempString.Scale = .5f;
                Strings.Add(tempString);
            }

            TextPosition = new Vector2(200, 800);
        }

        public void GenerateLoseText(List<Player> Players)
        {
            Strings.Clear();
            DrawString tempString = new DrawString();
            tempString.text = "Everyone Has Been Eaten";
            tempString.Scale = 1f;
            tempString.color = Color.Red;
            Strings.Add(tempString);
            for (int i = 0; i < Players.Count; i++)
            {
                tempString = new DrawString();
                tempString.text = Players[i].Name + " " + Players[i].Kills.ToString() + " Kills";
                tempString.color = Color.White;
                tempString.Scale = .5f;
                Strings.Add(tempString);
            }

            TextPosition = new Vector2(200, 720);
            Lost = true;
        }

        public override void Update(GameTime gameTime)
        {

            // Scrolling stops once Y is no longer above 200. At speed 1, win text starting at 800
            // takes 600 frames and lands exactly on 200; lose text starting at 720 takes 520.
            if (TextPosition.Y > 200)
            {
               
                TextPosition.Y -= TextSpeed;
            }

            if (Game1.GameHelper.CheckInput(Buttons.A) || Game1.GameHelper.CheckInput(Keys.Enter))
            {
                // After a win, the master-mind data is purged, the transition goes back and the
                // main game advances a level. After a loss, the main menu is shown with its
                // first-run reset requested.
                if (!Lost) { MainGame.FatManager.PurgeMasterMind(); FadeTransition.ActivateBack(); Game1.MainGameScreen.NextLevel(); } 
                
                else { FadeTransition.Activate(Game1.MainMenuScreen); MainMenuScreen.FirstRun = true; }
                
            }
       

           

            if (!Game1.GameHelper.Survivial)
            {
                if (Game1.GameHelper.CheckInput(Buttons.Y))
                {
                    Game1.HSScreen.SaveScores = true;
                    if(Game1.HSManager.hsc.storage_ == null){Game1.HSManager.InitialDataReceved = false;}
                    FadeTransition.Activate(Game1.HSScreen);
                    Game1.HSScreen.StorageShown = false;
                }
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch Sprite)
        {
            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            if (Game1.GameHelper.Survivial)
            {
                Sprite.Draw(SurvivalBackground, Vector2.Zero, Color.White);
            }
            else
            {
                Sprite.Draw(Lost ? Background : WinBackground, Vector2.Zero, Color.White);
            }

            for (int i = 0; i < Strings.Count; i++)
            {
                Sprite.DrawString(GlobalResourceLibrary.Font, Strings[i].text, TextPosition + i * Strings[i].Scale * TextOffset, Strings[i].color, 0, Vector2.Zero, Strings[i].Scale, SpriteEffects.None, 0);
            }
            Sprite.End();
        }
    }
}
