/*
 * Runs the survival-mode screen. Each unpaused frame it updates players, weapons, the camera,
 * enemies, explosions, effects and power-up pickups; each draw it layers a lightmap, a tiled
 * background, world sprites, shadows, additive effects and, when paused, a pause overlay. Most
 * state lives in shared statics on MainGame, so this screen mainly fixes the order of calls. The
 * static FirstRun flag makes the next Update call ResetGame, which creates the power-up list that
 * later power-up code needs. While Paused, only pause input is read, and Draw still renders the
 * frozen scene beneath the pause image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Avatar_Jetpack;
using Avatar_Jetpack.GameScreens.MenuScreens;

namespace Left4Donut
{
    public class SurvivalGame : GameScreen
    {
        /// <summary>
        /// Rebuilt from zero in every UpdatePlayers call and copied to FatPersonManager.numDead.
        /// </summary>
        private int NumDead = 0;
        public static Random Rand = new Random();
        /// <summary>
        /// Starts true, so the first Update of a run resets the world; setting it true again forces
        /// another reset on the next Update.
        /// </summary>
        public static bool FirstRun = true;
        /// <summary>
        /// Static, so other classes can pause this screen; within this class only UpdatePause and
        /// ResetGame clear it.
        /// </summary>
        public static bool Paused = false; //all of the pause booleans
        /// <summary>
        /// Set to zero by ResetGame; nothing in this class adds to it.
        /// </summary>
        public static int KillCount = 0;
        int StuckCount = 0;
        Vector2 ScreenTileSize = new Vector2(1280, 1280);
        /// <summary>
        /// Reused across frames and cleared at the start of each DrawSurvivalMode, so no new list
        /// is made per draw.
        /// </summary>
        List<Vector2> PosToDrawScreen = new List<Vector2>();
        public override void LoadContent(ContentManager Content)
        {

        }

        public override void Update(GameTime gameTime)//our game update method
        {
            if (FirstRun)
            {
                FirstRun = false;
                ResetGame();
            }
            if (!Paused)//if the game is not paused then go crazy
            {
                // Setting Paused here still lets the rest of this frame run; the pause menu takes
                // over from the next Update.
                if (Guide.IsVisible)//if the guide is visible for some reason pause the game
                {
                    Paused = true;
                }
                Game1.multiThreading.AddTask(MainGameThreadTask, null, null); //add this to the work model to do the other stuff
                UpdatePlayers(gameTime);//update the player characters
                MainGame.weaponManager.UpdateSurvival(gameTime, MainGame.camera);//update all the weapons
                // Bounding box of the human players only, with AI players skipped; the large
                // sentinels are replaced by the first human position seen.
                float minX = 10000000.0f;//some player camera position stuff
                float maxX = -10000000.0f;

                for (int i = 0; i < MainGame.Players.Count; i++)
                {
                    if (!MainGame.Players[i].AI && MainGame.Players[i].Position.X < minX)
                    {
                        minX = MainGame.Players[i].Position.X;
                    }
                    if (!MainGame.Players[i].AI && MainGame.Players[i].Position.X > maxX)
                    {
                        maxX = MainGame.Players[i].Position.X;
                    }
                }

                float minY = 10000000.0f;
                float maxY = -10000000.0f;

                for (int i = 0; i < MainGame.Players.Count; i++)
                {
                    if (!MainGame.Players[i].AI && MainGame.Players[i].Position.Y < minY)
                    {
                        minY = MainGame.Players[i].Position.Y;
                    }
                    if (!MainGame.Players[i].AI && MainGame.Players[i].Position.Y > maxY)
                    {
                        maxY = MainGame.Players[i].Position.Y;
                    }
                }
                // Camera.Update runs before the new target is written below, so anything it reads
                // from DesiredPosition this frame is still last frame's value.
                MainGame.camera.Update();//update the camera
                // Aims at the centre of the human bounding box offset by (640, 360). Example:
                // humans at X 1000 and 2000 give a midpoint of 1500 and a desired X of 860. With
                // no human players the sentinels stay, the midpoint is 0 and the target becomes
                // (-640, -360).
                MainGame.camera.DesiredPosition.X = (maxX + minX) / 2 - 640;//set the desired camera position
                MainGame.camera.DesiredPosition.Y = (maxY + minY) / 2 - 360;
                Notification.Update();//update new notifications
                MainGame.FatManager.UpdateSurvival(MainGame.camera);//update new fat people
                MainGame.bPExplosionManger.Update();
                MainGame.sauceExplosionManger.Update();
                MainGame.spriteEffects.Update(gameTime, MainGame.camera);
                MainGame.particleManager.Update(gameTime);//update particle effect
                UpdatePowerUps();//update all the power ups

            }
            else//else update the pause menu
            {
                UpdatePause();
            }
        }
        /// <summary>
        /// Batches run in an order that sets the layering: background, explosions, enemies and
        /// players; then DrawShadows; then players again with power-ups, notifications and HUD;
        /// then additive weapons, particles and effects; and the pause image last.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch Sprite)
        {
            Game1.graphics.GraphicsDevice.Clear(Color.Black);
            MainGame.shadowManager.DrawSurvivalLightmap(Sprite, MainGame.Players);
            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
            DrawSurvivalMode(Sprite, MainGame.camera);
            MainGame.bPExplosionManger.Draw(Sprite, MainGame.camera);
            MainGame.sauceExplosionManger.Draw(Sprite, MainGame.camera);
            MainGame.FatManager.Draw(Sprite, MainGame.camera);
            DrawPlayers(Sprite);
            Sprite.End();
            MainGame.shadowManager.DrawShadows(Sprite);
            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
            // Players are drawn a second time after DrawShadows, so they show above the shadow
            // layer as well as beneath it.
            DrawPlayers(Sprite);
            DrawPowerUps(Sprite, MainGame.camera);
            Notification.Draw(Sprite);
            MainGame.FatManager.DrawHUD(Sprite);
            Sprite.End();
            // Additive blending brightens whatever is underneath, and BackToFront sorting orders
            // these sprites by layer depth.
            Sprite.Begin(SpriteBlendMode.Additive, SpriteSortMode.BackToFront, SaveStateMode.SaveState);
            MainGame.weaponManager.Draw(Sprite, MainGame.camera);
            MainGame.particleManager.Draw(Sprite, MainGame.camera);
            MainGame.spriteEffects.Draw(Sprite);
            Sprite.End();
            if (Paused)
            {
                Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
                DrawPause(Sprite);
                Sprite.End();
            }
            
        }
        public void UpdatePlayers(GameTime gameTime)
        {
            NumDead = 0;
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                MainGame.Players[i].Update(MainGame.camera);
                if (MainGame.Players[i].PlayerDown)
                {
                    NumDead++;
                }
                MainGame.weaponManager.UpdateWeapons(gameTime, MainGame.Players[i]);
            }
            UpdatePlayerToPlayerCollision();
            FatPersonManager.numDead = NumDead;
            // Fires only when exactly four players are down. It rebuilds the lose text and starts
            // the fade to the stats screen, and does so again on every frame this stays true.
            if (NumDead == 4)
            {
                Game1.stats.GenerateLoseText(MainGame.Players);
                FadeTransition.Activate(Game1.stats);
            }
        }
        /// <summary>
        /// Pushes players apart. For each ordered pair closer than 300 units, where both have a
        /// ZombieDistance above 150, player i turns away from j and moves half a speed step. Each
        /// pair is visited both ways, so both players are pushed. Example: i at (0,0), j at
        /// (100,0), direction (0,1), speed 4: adding (-1,0) gives (-1,1), normalised to about
        /// (-0.71,0.71), times 4 is (-2.83,2.83), so i moves by (-1.41,1.41).
        /// </summary>
        public void UpdatePlayerToPlayerCollision()
        {
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                for (int j = 0; j < MainGame.Players.Count; j++)
                {
                    if (i != j)
                    {
                        if (MainGame.Players[i].ZombieDistance > 150 && MainGame.Players[j].ZombieDistance > 150)
                        {
                            if (Vector2.Distance(MainGame.Players[i].Position, MainGame.Players[j].Position) < 300)
                            {
                                MainGame.Players[i].Direction += Vector2.Normalize(Vector2.Subtract(MainGame.Players[i].Position, MainGame.Players[j].Position));
                                MainGame.Players[i].Direction.Normalize();
                                MainGame.Players[i].Direction *= MainGame.Players[i].Speed;
                                MainGame.Players[i].Position += MainGame.Players[i].Direction / 2;
                            }
                        }
                    }
                }
            }
        }
        public void DrawPlayers(SpriteBatch sprite)
        {
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                MainGame.Players[i].Draw(sprite, MainGame.camera);
            }
        }
        public void ResetGame()
        {
            KillCount = 0;
            MediaPlayer.Stop();
            MediaPlayer.Play(SoundManager.MainTheme);
            for (int i = 0; i < MainGame.background.WorldObjectTiles.Length; i++)
            {
                MainGame.background.WorldObjectTiles[i].iObjects.Clear();
            }
            MainGame.weaponManager.Reset();
            // Runs while FatPeople still holds the old enemies; the list is cleared and the
            // manager reset only afterwards.
            MainGame.FatManager.PurgeMasterMind();
            MainGame.FatManager.FatPeople.Clear();
            MainGame.FatManager.Reset();
            Paused = false;
            MainGame.bPExplosionManger.ResetPartExplosions();
            MainGame.sauceExplosionManger.ResetPartExplosions();
            Notification.Reset();
            // New lists rather than Clear, so powerUps exists after the first reset; DrawPowerUps
            // and CheckPowerUps index into it.
            Lanterns = new List<Lantern>();
            powerUps = new List<PowerUps>();
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                // Each player is re-initialised with its own Index, keeping it in the same slot;
                // PlayerDown is then cleared explicitly.
                MainGame.Players[i].Initilize(MainGame.Players[i].Index);
                MainGame.Players[i].PlayerDown = false;
            }
            FatPersonManager.purgeCount = 490;
        }
        public void UpdatePause()
        {
            // Reads every player's input first, so the CheckInput calls in the next loop work on
            // input read this frame.
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                MainGame.Players[i].UpdateInput();
            }
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                if (MainGame.Players[i].CheckInput(Buttons.B))
                {
                    Paused = false;
                }
                // Back leaves for the main menu without clearing Paused, and sets the menu's own
                // FirstRun flag rather than this class's.
                if (MainGame.Players[i].CheckInput(Buttons.Back))
                {
                    FadeTransition.Activate(Game1.MainMenuScreen);
                    MainMenuScreen.FirstRun = true;
                }
            }
        }
        public void UpdatePowerUps()
        {
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                CheckPowerUps(MainGame.Players[i]);
            }
        }
        public void CheckPowerUps(Player player)
        {
            for (int i = 0; i < powerUps.Count; i++)
            {
                // The pickup radius is 50 world units. Weapon power-ups are always consumed and
                // replace the player's weapon; a pipe bomb is taken only when the player has none,
                // otherwise it stays on the map.
                if (Vector2.Distance(player.Position, powerUps[i].Position) < 50)
                {
                    switch (powerUps[i].Type)
                    {
                        case PowerUps.PowerUpType.flamethrower:
                            SoundManager.GetPowerUp();
                            player.ChangeWeapon(WeaponManager.WeaponType.flamethrower);
                            Notification.AddNote(player.Name + " Picked Up Flamethrower", Color.Yellow);
                            powerUps.RemoveAt(i);
                            break;
                        case PowerUps.PowerUpType.shotgun:
                            SoundManager.GetPowerUp();
                            player.ChangeWeapon(WeaponManager.WeaponType.shotgun);
                            Notification.AddNote(player.Name + " Picked Up Shotgun", Color.Yellow);
                            powerUps.RemoveAt(i);
                            break;
                        case PowerUps.PowerUpType.rocket:
                            SoundManager.GetPowerUp();
                            player.ChangeWeapon(WeaponManager.WeaponType.rocket);
                            Notification.AddNote(player.Name + " Picked Up Rocket Launcher", Color.Yellow);
                            powerUps.RemoveAt(i);
                            break;
                        case PowerUps.PowerUpType.pipeBomb:
                            if (!player.HasPipeBomp)
                            {
                                SoundManager.GetPowerUp();
                                powerUps.RemoveAt(i);
                                player.HasPipeBomp = true;
                                Notification.AddNote(player.Name + " Picked Up Cake Bomb", Color.Yellow);
                            }
                            break;
                    }
                }
            }
        }
        public List<PowerUps> powerUps;

        public void DrawPause(SpriteBatch sprite)
        {
            sprite.Draw(GlobalResourceLibrary.Pause, Vector2.Zero, Color.White);
        }
        List<Lantern> Lanterns;
        public void DrawPowerUps(SpriteBatch sprite, Camera camera)
        {
            for (int i = 0; i < powerUps.Count; i++)
            {
                powerUps[i].Draw(sprite, camera);
            }
        }
        /// <summary>
        /// Tiles the background around the camera. The camera's tile index comes from integer
        /// division by the tile size, and the loops cover indices from two below to one above it: a
        /// 4 by 4 grid of 16 tiles, each placed at its world position minus the camera position.
        /// Example: camera X 3000 gives index 2, so tiles 0 to 3 sit at world X 0, 1280, 2560 and
        /// 3840 and are drawn at screen X -3000, -1720, -440 and 840.
        /// </summary>
        public void DrawSurvivalMode(SpriteBatch sprite, Camera cam)
        {
            PosToDrawScreen.Clear();
            int screenXNum = (int)(cam.Position.X / ScreenTileSize.X);
            int screenYNum = (int)(cam.Position.Y / ScreenTileSize.Y);
            for (int i = screenXNum - 2; i < screenXNum + 2; i++)
            {
                for (int j = screenYNum - 2; j < screenYNum + 2; j++)
                {
                    PosToDrawScreen.Add(new Vector2(ScreenTileSize.X * i, ScreenTileSize.Y * j) - cam.Position);
                }
            }
            for (int i = 0; i < PosToDrawScreen.Count; i++)
            {
                sprite.Draw(GlobalResourceLibrary.SurvivalBackground, PosToDrawScreen[i], Color.White);
            }
        }
        #region Multitreading
        /// <summary>
        /// Queued on Game1.multiThreading by every unpaused Update.
        /// </summary>
        public void MainGameThreadTask()
        {

        }
        #endregion
    }
}
