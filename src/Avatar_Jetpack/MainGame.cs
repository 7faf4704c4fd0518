/*
 * Runs the gameplay screen for four players. LoadContent creates the shared managers and the
 * players. While unpaused, Update advances everything in a fixed order: players, weapons, camera,
 * notifications, fat people, background, explosions, effects and light state. While paused, it
 * only watches for resume and quit input. Draw layers lighting, world, shadows, players, HUD and
 * additive effects. Most state is static, so other types can reach the camera, managers and player
 * list through this class. LoadContent must run before the first Update, because that Update calls
 * ResetGame, which uses the managers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Left4Donut;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Left4Donut.Shadow;
using DynamicShadows;
using Left4Donut.Effects;
using Avatar_Jetpack.GameScreens.MenuScreens;
using KiloWatt.Runtime.Support;

namespace Avatar_Jetpack
{
    public class MainGame : GameScreen
    {
        public static Random Rand = new Random();

        public static Camera camera;

        public static BackgroundManager background;

           public Player TempPlayer;


        public static FatPersonManager FatManager;

        public static bool FirstRun = true;
        public static bool Paused = false;
        public static WeaponManager weaponManager;

        public static ShadowManager shadowManager;
        public static SpriteEffectsManager spriteEffects;
        public static Particle2dManager particleManager;

        public static BodyPartExplosionManager bPExplosionManger;
        public static SauceExplosionManager sauceExplosionManger;

        public static List<Player> Players;

        public static int numberInSafeZone = 0;
        public  int NumDead = 0;

        public override void LoadContent(ContentManager Content)
        {
            camera = new Camera();

            FatManager = new FatPersonManager();
            shadowManager = new ShadowManager(Game1.graphics.GraphicsDevice);
            shadowManager.LoadContent(Content);

            background = new BackgroundManager();
            background.LoadContent(Content);

            weaponManager = new WeaponManager();
            particleManager = new Particle2dManager();
            particleManager.LoadContent(Content);

            spriteEffects = new SpriteEffectsManager();
            spriteEffects.LoadMovieInstances(Content);

            bPExplosionManger = new BodyPartExplosionManager();
            bPExplosionManger.LoadContent(Game1.graphics.GraphicsDevice, Content);

            sauceExplosionManger = new SauceExplosionManager();
            sauceExplosionManger.LoadContent(Game1.graphics.GraphicsDevice, Content);

            Players = new List<Player>();

            //Local Players
            Players.Add(new Player(PlayerIndex.One));
            Players.Add(new Player(PlayerIndex.Two, 0));
            Players.Add(new Player(PlayerIndex.Three, 0));
            Players.Add(new Player(PlayerIndex.Four, 0));
        }

        public override void Update(GameTime gameTime)
        {
            if (FirstRun)
            {
                FirstRun = false;
                // The first Update after loading does a full reset, which also starts the main
                // theme and builds the world.
                ResetGame();
            }
            if (!Paused)
            {
                if (Guide.IsVisible)
                {
                    // Opening the system guide pauses the game, but the rest of this frame still
                    // updates.
                    Paused = true;
                }
                Game1.multiThreading.AddTask(MainGameThreadTask, null, null);
            
                UpdatePlayers(gameTime);

                weaponManager.Update(gameTime, camera);
                // Only change camera based on human players
                float minX = 1000000, maxX = 0;
                for (int i = 0; i < Players.Count; ++i)
                {
                    if (!Players[i].AI && Players[i].Position.X < minX)
                        minX = Players[i].Position.X;
                    if (!Players[i].AI && Players[i].Position.X > maxX)
                        maxX = Players[i].Position.X;
                }
                if (FatManager.Climaxing)
                {
                    if (Game1.GameHelper.level % 2 != 0)
                    {
                        // On odd levels while Climaxing, the camera sits 1000 left of the midpoint
                        // instead of 640. For example, humans at 800 and 1200 give 1000 - 1000 = 0
                        // rather than 360.
                        camera.DesiredPosition.X = (minX + maxX) / 2 - 1000;
                    }
                    else
                    {
                        camera.DesiredPosition.X = (minX + maxX) / 2 - 640;
                    }
                }
                else
                {
                    camera.DesiredPosition.X = (minX + maxX) / 2 - 640;
                }
                // The camera updates after its new target is set and before the notification,
                // fat-person, background and effects updates that follow.
                camera.Update();

                Notification.Update();
                FatManager.Update(camera);
                background.Update(camera);

                bPExplosionManger.Update();
                sauceExplosionManger.Update();

                spriteEffects.Update(gameTime, camera);
                particleManager.Update(gameTime);

                UpdateLightChange(gameTime);
            }
            else
            {
                UpdatePause();
            }

        }

        private int StuckCount = 0;
        private int interval = 400;
        private int value = 0;

        public override void Draw(GameTime gameTime, SpriteBatch Sprite)
        {
            // The lightmap comes first. One alpha pass then draws the world, explosions, fat
            // people, power-ups and players, and shadows go over that. Players are drawn again
            // with notifications and the HUD so they sit above the shadows, then weapons,
            // particles and effects are drawn additively, and the pause overlay comes last.
            Game1.graphics.GraphicsDevice.Clear(Color.Black);

            //Draw Ambient lighting
            shadowManager.DrawLightmap(Sprite, Players);

            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            background.Draw(Sprite, camera);
            bPExplosionManger.Draw(Sprite, camera);
            sauceExplosionManger.Draw(Sprite, camera);

            FatManager.Draw(Sprite, camera);
            background.DrawPowerUps(Sprite, camera);
            DrawPlayers(Sprite);
            Sprite.End();
            
            //Draw Players Shadows and Obstacle Shadows
            shadowManager.DrawShadows(Sprite);

            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            DrawPlayers(Sprite);
            Notification.Draw(Sprite);
            FatManager.DrawHUD(Sprite);
            Sprite.End();

            // Additive blending brightens whatever lies beneath, and Texture sort mode groups
            // sprites by texture rather than by call order.
            Sprite.Begin(SpriteBlendMode.Additive, SpriteSortMode.Texture, SaveStateMode.SaveState);
            weaponManager.Draw(Sprite, camera);
            particleManager.Draw(Sprite, camera);
            spriteEffects.Draw(Sprite);
            Sprite.End();

            if (Paused)
                DrawPause(Sprite);


        }

        public void UpdatePlayers(GameTime gameTime)
        {
            // NumDead is recounted from zero every frame from each player's PlayerDown flag.
            NumDead = 0;
            for (int i = 0; i < Players.Count; i++)
            {
                Players[i].Update(camera);
                if (Players[i].PlayerDown)
                    NumDead++;
                weaponManager.UpdateWeapons(gameTime, Players[i]);
                background.CheckPowerUps(Players[i]);
        }

            UpdatePlayerToPlayerCollision();
            FatPersonManager.numDead = NumDead;


            // A down count of four starts the lose screen and a safe-zone count of four starts the
            // win screen. Both checks run, so both can fire in the same frame.
            if (NumDead == 4)
            {
                Game1.stats.GenerateLoseText(Players);
                FadeTransition.Activate(Game1.stats);
            }
            if (numberInSafeZone == 4)
            {
                Game1.stats.GenerateWinText(Players);
                FadeTransition.Activate(Game1.stats);
            }

        }

        public void UpdatePlayerToPlayerCollision()
        {
            // Visits every ordered pair, so each player in a close pair is pushed away from the
            // other on its own turn. Only pairs where both ZombieDistance values exceed 150 and
            // the players are within 300 units are separated.
            for (int i = 0; i < Players.Count; i++)
            {
                for (int j = 0; j < Players.Count; j++)
                {
                    if (i != j)
                    {
                        if (Players[i].ZombieDistance > 150 && Players[j].ZombieDistance > 150)
                        {
                            if (Vector2.Distance(Players[i].Position, Players[j].Position) < 300)
                            {
                                // Adds a unit vector pointing from j to i, renormalises, rescales
                                // to Speed and moves half of that. For example, with Speed 4
                                // player i shifts 2 units, mostly away from j.
                                Players[i].Direction += Vector2.Normalize(Vector2.Subtract(Players[i].Position, Players[j].Position));
                                Players[i].Direction.Normalize();
                                Players[i].Direction *= Players[i].Speed;
                                Players[i].Position += Players[i].Direction / 2;
                            }
                        }
                    }
                }
            }
        }

        public void DrawPlayers(SpriteBatch sprite)
        {
            for (int i = 0; i < Players.Count; i++)
            {
                Players[i].Draw(sprite, camera);
            }
        }

        /// <summary>
        /// Full game reset, all fat people dead, starts back at level 1 at very beggining
        /// </summary>
        public void ResetGame()
        {
            // The level returns to one, and a new Camera replaces the old one, discarding the
            // previous run's camera position.
            Game1.GameHelper.level = 1;
            numberInSafeZone = 0;
            camera = new Camera();

            //Restart Music
            MediaPlayer.Stop();
            MediaPlayer.Play(SoundManager.MainTheme);

            //Create new level
            background.GenerateWorld();

            weaponManager.Reset();
            Paused = false;

            bPExplosionManger.ResetPartExplosions();
            sauceExplosionManger.ResetPartExplosions();


            Notification.Reset();

            for (int i = 0; i < Players.Count; ++i)
            {
                // Each player is re-initialised with its own index; NextLevel, by contrast, only
                // moves players.
                Players[i].Initilize(Players[i].Index);
            }

            // Purge, clear and Reset run in this order in both ResetGame and NextLevel, so the
            // fat-person list is empty before Reset.
            FatManager.PurgeMasterMind();
            FatManager.FatPeople.Clear();

            FatManager.Reset();

            FatPersonManager.purgeCount = 490;
        }

        /// <summary>
        /// Keeps fat people and player stats, but sets new level
        /// </summary>
        public void NextLevel()
        {
            Game1.GameHelper.level++;

            background.GenerateWorld();

            weaponManager.Reset();
            Paused = false;

            bPExplosionManger.ResetPartExplosions();
            sauceExplosionManger.ResetPartExplosions();

            Notification.Reset();
            numberInSafeZone = 0;

            for (int i = 0; i < Players.Count; ++i)
            {
                // Next(700, 701) always yields 700 because the upper bound is exclusive. Every
                // player therefore starts at x 700, in rows 125 apart: One at y 100, Two at 225,
                // Three at 350 and Four at 475.
                Players[i].Position = new Vector2(BackgroundManager.rand.Next(700,701), (int)Players[i].Index * 125 + 100);
                // Setting DesiredPosition to the new Position keeps the two in step after the
                // jump.
                Players[i].DesiredPosition = Players[i].Position;
            }
            FatManager.PurgeMasterMind();
            FatManager.FatPeople.Clear();
            FatManager.Reset();

            FatPersonManager.purgeCount = 490;
        }

        public static LightMusicState ActiveMusicState;

        public enum LightMusicState
        {
            lull,
            lull2,
            reg,
            reg2
        }
        double CurrentSecond = 0;
        public void UpdateLightChange(GameTime gameTime)
        {
            CurrentSecond = MediaPlayer.PlayPosition.TotalSeconds;

            // Maps the music playback time to a lighting state: 0-5 s lull, 5-39 s reg, 39-42 s
            // lull, 42-105 s reg2, 105-120 s lull2, and reg from 120 s on. For example, 50 s gives
            // reg2.
            if (CurrentSecond >= 120)
            {
                ActiveMusicState = LightMusicState.reg;
            }
            else if (CurrentSecond >= 105)
            {
                ActiveMusicState = LightMusicState.lull2;
            }
            else if (CurrentSecond >= 42)
            {
                ActiveMusicState = LightMusicState.reg2;
            }
            else if (CurrentSecond >= 39)
            {
                ActiveMusicState = LightMusicState.lull;
            }
            else if (CurrentSecond >= 5)
            {
                ActiveMusicState = LightMusicState.reg;
            }
            else
            {
                ActiveMusicState = LightMusicState.lull;
            }

        }



        public void UpdatePause()
        {
            for (int i = 0; i < Players.Count; i++)
            {
                // All inputs are refreshed before any is checked, so every player's buttons
                // reflect this frame.
                Players[i].UpdateInput();
            }
            for (int i = 0; i < Players.Count; i++)
            {
                if (Players[i].CheckInput(Buttons.B))
                    Paused = false;
                // Back ends the run through the stats screen with lose text and sets the main
                // menu's FirstRun flag.
                if (Players[i].CheckInput(Buttons.Back))
                {
                    Game1.stats.GenerateLoseText(Players);
                    FadeTransition.Activate(Game1.stats);
                    MainMenuScreen.FirstRun = true;
                }
            }
        }


        public void DrawPause(SpriteBatch sprite)
        {
            // This method uses its own Begin/End pair, so it must be called outside any open
            // batch, as Draw does after its last End.
            sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            sprite.Draw(GlobalResourceLibrary.Pause, Vector2.Zero, Color.White);
            sprite.End();
        }

        public void MainGameThreadTask()
        {

        }
    }
}
