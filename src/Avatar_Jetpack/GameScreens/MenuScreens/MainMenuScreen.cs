/*
 * Runs the main menu: six text options over an animated scene of four menu players and charging
 * fat people, driven by the shared MainGame managers with a local camera. LoadContent builds the
 * option list and textures and places the players, and the first Update after FirstRun is set
 * restarts the menu music and players. Each Update steps the shared effects, weapons, players and
 * crowd, tops the crowd up, then reads input. Back or B starts a back fade, and Enter or A acts on
 * the highlighted option, mostly by starting a FadeTransition to another screen. Draw layers
 * lighting, shadows, additive effects and text.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Avatar_Jetpack;
using Microsoft.Xna.Framework.GamerServices;
using Left4Donut;
using Microsoft.Xna.Framework;
using Avatar_Jetpack.GameScreens.MenuScreens;
#endregion

namespace Avatar_Jetpack.GameScreens.MenuScreens
{
    public class MainMenuScreen : GameScreen
    {
        /// <summary>
        /// Static, so the same four players are shared across instances and handed to the
        /// fat-person and shadow managers.
        /// </summary>
        public static List<MenuPlayer> Players = new List<MenuPlayer>();
        private Camera MenuCamera = new Camera();

        private MenuScreenOptionManger MenuOptions;
        /// <summary>
        /// While true, the next Update clears it and calls ResetMenu once.
        /// </summary>
        public static bool FirstRun = true;
        public static bool FromIntro = false;

        private Texture2D MainMenuBackground;
        private Texture2D MainMenuForeground;
        /// <summary>
        /// Upper limit on FatManager.FatPeople, checked before each spawn.
        /// </summary>
        private int MaxFatPeople =200;
        Random rand = new Random();
        /// <summary>
        /// Frames counted since the last spawn.
        /// </summary>
        private int SpeedCount = 0;

        #region Loading Stuff
        public override void LoadContent(ContentManager Content)
        {
            // MakeSelection handles the six GenericOptions cases in the same order as these
            // labels.
            List<string> menu = new List<string>();
            menu.Add("Enter Epicness");
            menu.Add("Survival Epicness");
            menu.Add("High Scores");
            menu.Add("Music Credits");
            menu.Add("Super Dordatix Games");
            menu.Add("Exit Game");

            MenuOptions = new MenuScreenOptionManger(new Vector2(120, 270), 60f, menu, GlobalResourceLibrary.Font);
            MainMenuBackground = Content.Load<Texture2D>("GameScreens/MainMenuBackground");
            MainMenuForeground = Content.Load<Texture2D>("GameScreens/MainMenuForeground");
            LoadPlayers();
 
        }

        public void LoadPlayers()
        {
            // Clearing the shared crowd before re-adding the players gives the menu a fresh scene
            // on each reset.
            MainGame.FatManager.Reset();
            Players.Clear();
            // Four players in a 2 by 2 grid, at x 550 or 750 and y 280 or 440, one per gamepad
            // index.
            Players.Add(new MenuPlayer(PlayerIndex.One, new Vector2(550, 280)));
            Players.Add(new MenuPlayer(PlayerIndex.Two, new Vector2(750, 280)));
            Players.Add(new MenuPlayer(PlayerIndex.Three, new Vector2(550, 440)));
            Players.Add(new MenuPlayer(PlayerIndex.Four, new Vector2(750, 440)));
        }

        public void ResetMenu()
        {
            // Stopping first makes the menu theme restart from its beginning; SoundManager set
            // MediaPlayer.IsRepeating, and that setting applies to this song too.
            MediaPlayer.Stop();
            MediaPlayer.Play(SoundManager.MenuTheme);
            FromIntro = false;
            LoadPlayers();
        }

// End of Loading
        #endregion
        #region Update Stuff
        public override void Update(GameTime gameTime)
        {
            if (FirstRun)
            {
                FirstRun = false;
                ResetMenu();
            }

            // The high-score manager is stepped only once its hsc is non-null.
            if (Game1.HSManager.hsc != null)
            {
                Game1.HSManager.Update(gameTime);
            }

            MenuOptions.Update();

            addFatPeopleToScreen();

            // These shared managers are stepped with MenuCamera rather than a gameplay camera.
            MainGame.bPExplosionManger.Update();
            MainGame.spriteEffects.Update(gameTime, MenuCamera);
            MainGame.particleManager.UpdateMenu(gameTime);

            // Runs once per frame before the per-player loop, and UpdateWeapons then follows each
            // player's own Update.
            MainGame.weaponManager.Update(gameTime, MenuCamera);

            //We need to init the weapon before the player so 
            //the weapon can find them
            for (int i = 0; i < Players.Count; i++)
            {
                Players[i].Update(MenuCamera);
                MainGame.weaponManager.UpdateWeapons(gameTime, Players[i]);
            }

            // Receives the player list after every player has moved this frame.
            MainGame.FatManager.Update(MenuCamera, Players);

            // Both input checks run in the same frame, and FadeTransition ignores a request while
            // one is running, so if Back and Enter are both pressed, any fade MakeSelection asks
            // for is dropped.
            if (Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.Back) || Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Keys.B))
            {
                FadeTransition.ActivateBack();
                Left4Donut.Screens.IntroMovie.FirstRun = true;
            }

            if (Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Keys.Enter) || Game1.GameHelper.CheckInput(Microsoft.Xna.Framework.Input.Buttons.A))
            {
                MakeSelection();
            }
            
        }

        public void MakeSelection()
        {
            // Any exception thrown while reading the option or starting a transition is caught
            // below and replaced by a back fade.
            try
            {
                switch (MenuOptions.OptionSelected())
                {
                    case MenuScreenOptionManger.GenericOptions.FirstOption:
                        // Activate only stores the target; the switch is requested later in
                        // FadeTransition.Update once the fade is fully opaque, so the flags set
                        // right after each call are in place before that request.
                        FadeTransition.Activate(Game1.sPlayerScreen);
                        Game1.sPlayerScreen.FirstRun = true;
                        Game1.GameHelper.Survivial = false;
                        MainGame.FirstRun = true;
                        break;
                    case MenuScreenOptionManger.GenericOptions.SecondOption:
                        // In trial mode the survival option opens the buy screen instead, with
                        // QuitMode false.
                        if (!Guide.IsTrialMode)
                        {
                            FadeTransition.Activate(Game1.sPlayerScreen);
                            Game1.sPlayerScreen.FirstRun = true;
                            Game1.GameHelper.Survivial = true;
                            SurvivalGame.FirstRun = true;
                        }
                        else //if Trial mode
                        {
                            BuyScreen.QuitMode = false;
                            FadeTransition.Activate(Game1.buyScreen);
                        }
                        break;
                    case MenuScreenOptionManger.GenericOptions.ThirdOption:
                        FadeTransition.Activate(Game1.HSScreen);
                        Game1.HSScreen.StorageShown = false;
                        break;
                    case MenuScreenOptionManger.GenericOptions.ForthOption:
                        FadeTransition.Activate(Game1.musicScreen);
                        break;
                    case MenuScreenOptionManger.GenericOptions.FifthOption:
                        FadeTransition.Activate(Game1.Dordatix);
                        break;
                    case MenuScreenOptionManger.GenericOptions.SixthOption:
                        // Outside trial mode, Exit sets the inherited Quit flag directly with no
                        // fade; in trial mode it opens the buy screen with QuitMode true.
                        if (!Guide.IsTrialMode)
                        {
                            Quit = true;
                        }
                        else
                        {
                            BuyScreen.QuitMode = true;
                            FadeTransition.Activate(Game1.buyScreen);
                        }
                        break;
                }
            }
            catch (Exception){ FadeTransition.ActivateBack(); }
        }

        #endregion
        #region Draw Stuff
        public override void Draw(GameTime gameTime, SpriteBatch Sprite)
        {
            // The lightmap is produced before the first batch opens, and DrawShadows runs after
            // that batch closes, so neither runs inside a Begin/End pair.
            MainGame.shadowManager.DrawLightmap(Sprite, Players);

            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            Sprite.Draw(MainMenuBackground, Vector2.Zero, Color.White);
            MainGame.bPExplosionManger.Draw(Sprite, MenuCamera);
            MainGame.FatManager.Draw(Sprite, MenuCamera);
            //Draw the players behind the text. The lighting doesn't work so well.
            DrawPlayers(Sprite);
            Sprite.End();

            // Shadows land over everything drawn so far, so the players are drawn a second time
            // after this to appear above them.
            MainGame.shadowManager.DrawShadows(Sprite);

            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            DrawPlayers(Sprite);
            Sprite.End();

            // Additive blending, so weapons, particles and effects only ever brighten what is under
            // them. The menu text follows with its black drop shadow.
            Sprite.Begin(SpriteBlendMode.Additive, SpriteSortMode.Texture, SaveStateMode.SaveState);
            // Texture sort mode groups these draws by texture, so their order here does not decide
            // stacking; with additive blending, the result does not depend on order anyway.
            MainGame.weaponManager.Draw(Sprite, MenuCamera);
            MainGame.particleManager.DrawMenu(Sprite, MenuCamera);
            MainGame.spriteEffects.Draw(Sprite);

            Sprite.End();

            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            MenuOptions.Draw(Sprite);

            // The foreground is drawn after the options, so it covers them wherever it is opaque.
            Sprite.Draw(MainMenuForeground, Vector2.Zero, Color.White);
            Sprite.End();
        }

        public void DrawPlayers(SpriteBatch sprite)
        {
            for (int i = 0; i < Players.Count; i++)
            {
                Players[i].Draw(sprite, MenuCamera);
            }
        }

        public void addFatPeopleToScreen()
        {
            // Spawning pauses while the crowd is at MaxFatPeople, and SpeedCount only advances
            // while below the cap.
            if (MainGame.FatManager.FatPeople.Count < MaxFatPeople)
            {
                // The post-increment compares the old value: values 0 to 15 fail, and the 17th
                // call since the reset sees 16 and spawns, so one person joins about every 17
                // frames.
                if (SpeedCount++ > 15)
                {
                    // There are even odds between the left edge at x 20 and the right edge, and y
                    // is drawn from 50 to 669.
                    if (rand.Next(2) == 1)
                    {
                        MainGame.FatManager.FatPeople.Add(new FatPerson(new Vector2(20, rand.Next(50, 670)), 8, FatPerson.FatPersonState.Charge));
                    }
                    else
                    {
                        // Math.Min(1270, 800 * 32) is always 1270.
                        MainGame.FatManager.FatPeople.Add(new FatPerson(new Vector2(Math.Min(1270, 800 * 32), rand.Next(50, 670)), 8, FatPerson.FatPersonState.Charge));
                    }
                    SpeedCount = 0;
                }
            }
        }
        #endregion
    }
}
