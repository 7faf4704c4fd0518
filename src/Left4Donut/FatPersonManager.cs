/*
 * Spawns, updates, culls and draws the enemy units for a scrolling campaign and for a survival
 * mode. Each frame an Update method first runs a pacing routine, UpdateMasterMind or
 * UpdateSurvivalMind, that counts ticks up to random targets and then queues a wave or adds a
 * special unit. A queued wave only raises FloodCount; UpdateFlood then releases one regular unit
 * per frame until FloodAdded catches up, within the MaxFatPeople cap. Units are updated, tested
 * against weapons and removed once their health drops below zero, with the kill credited to the
 * last hitter. The pacing also recomputes the static player bounds and ProgressX each tick, and
 * DrawHUD fades a sauce overlay that tank kills make fully opaque.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Avatar_Jetpack;
namespace Left4Donut
{
    public class FatPersonManager
    {
        /// <summary>
        /// UpdateFlood stops releasing regular units once the list holds this many; AddSpecial and
        /// the tank spawns add to the list without checking it.
        /// </summary>
        public const int MaxFatPeople = 175;
        public List<Unit> FatPeople;
        public Random rand = new Random();
        /// <summary>
        /// AddFloodCount and SpecialCount rise by one per pacing tick; when one passes its target
        /// value a wave or special is added, the counter returns to 0 and a new random target is
        /// drawn.
        /// </summary>
        private int AddFloodCount = 0;
        private int SpecialCount = 0;
        private int FloodTargetValue = 100;
        private int SpecialTargetValue = 100;
        public List<SpecialFatPerson> SpecialPeople = new List<SpecialFatPerson>();
        /// <summary>
        /// Ratchets forward to MinPlayerX and never moves back; the blinking back arrow compares
        /// the players against it.
        /// </summary>
        public float ProgressX = 1280f;
        public bool ShowArrow = false;
        private int ShowArrowCount = 0;
        private bool TankAdded = false;
        /// <summary>
        /// Set to 16610 before the climax on odd levels and to 25550 once the climax has finished.
        /// </summary>
        public static float MaxX = 25599f;
        public static float MaxPlayerX = 25599f;
        public static float MinPlayerX = 25599f;
        public bool ClimaxFinished = false;
        public bool Climaxing = false;
        /// <summary>
        /// Climax countdown in ticks, shown on the HUD while Climaxing is set.
        /// </summary>
        private int ClimaxCount = 4000;
        private bool BreakInClimax = false;
        private bool TankActive = false;
        private long MasterMindtimer = 0;
        /// <summary>
        /// Survival wave targets are drawn between NextWaveMin and NextWaveMax, and both shrink
        /// over time.
        /// </summary>
        private int NextWaveMax = 800;
        private int NextWaveMin = 400;
        /// <summary>
        /// Survival ticks left until the next tank; TankCountMax is the interval that the next
        /// countdown restarts from.
        /// </summary>
        private int TankCount = 4000;
        private int TankCountMax = 20000;
        /// <summary>
        /// Survival ticks since FatPersonHealth last rose.
        /// </summary>
        private int HealthCount = 0;
        bool Survival = false;
        /// <summary>
        /// Regular units queued in total versus released so far; the gap is the part of the wave
        /// still waiting to spawn.
        /// </summary>
        int FloodCount = 0;
        int FloodAdded = 0;
        /// <summary>
        /// XOffset is added to the camera's X when a wave unit spawns; YOffset is an absolute Y
        /// that each unit is scattered about by 50.
        /// </summary>
        int XOffset = 0;
        int YOffset = 0;
        /// <summary>
        /// Health given to each new unit; campaign floods recompute it from the camera, and
        /// survival raises it over time.
        /// </summary>
        public int FatPersonHealth = 0;
        public static float MaxPlayerY;
        public static float MinPlayerY;
        /// <summary>
        /// Static, so the purge timer is shared by every instance and by both modes.
        /// </summary>
        public static int purgeCount = 0;
        public static int numDead = 0;
        private int checkIndex = 0;
        /// <summary>
        /// Scratch vector that the separation pass writes into through Subtract's out parameter.
        /// </summary>
        private Vector2 Movefactor;
        /// <summary>
        /// Starts fully transparent; a tank kill sets its alpha to 255 and DrawHUD fades it back
        /// out.
        /// </summary>
        public Color SauceColor = Color.TransparentWhite;

        public FatPersonManager()
        {
            FatPeople = new List<Unit>();
            // The shadow hull statics are set up from the game's graphics device before any unit
            // is created.
            DynamicShadows.ConvexHull.InitializeStaticMembers(Game1.graphics.GraphicsDevice);
            Reset();
        }

        public void Reset()
        {
            // Replaces the unit list and clears the specials, then resets the campaign pacing;
            // survival values such as FatPersonHealth, TankCount and NextWaveMax/Min keep their
            // current values.
            FatPeople = new List<Unit>();
            FatPeople.Clear();
            SpecialPeople.Clear();
            ResetMasterMind();
        }

       

        /// <summary>
        /// Campaign frame: the pacing runs first so that a wave it queues can release its first
        /// unit through UpdateFlood in the same frame, then each unit moves, takes hits and is
        /// removed below zero health, and the separation pass runs last.
        /// </summary>
        public void Update(Camera camera)
        {
            
            UpdateMasterMind();
           
            UpdateFlood(camera);
            for (int i = 0; i < FatPeople.Count; i++)
            {
                FatPeople[i].Update(camera,MainGame.Players);
                
                MainGame.weaponManager.CheckCollision(FatPeople[i]);

                

                // The test is strictly below zero, so a unit left at exactly 0 health stays alive.
                if (FatPeople[i].health < 0)
                {
                    // LastHitIndex is used as an index into MainGame.Players to credit the kill.
                    MainGame.Players[FatPeople[i].LastHitIndex].Kills++;
                    if (FatPeople[i].sType != Unit.SpecialType.regular)
					{
						switch (FatPeople[i].sType)
						{
							case Unit.SpecialType.boomer:
						Notification.AddNote(MainGame.Players[FatPeople[i].LastHitIndex].Name + " Killed Saucer", Color.Green);
								break;
							case Unit.SpecialType.hunter:
								Notification.AddNote(MainGame.Players[FatPeople[i].LastHitIndex].Name + " Killed Starving-Stoner", Color.Green);
								break;
							// Clearing TankActive lets the paused waves of the 19200 to 23200 band
							// resume; the tank also gets four extra explosions and turns the sauce
							// overlay fully opaque.
							case Unit.SpecialType.tank:
								TankActive = false;
						Notification.AddNote(MainGame.Players[FatPeople[i].LastHitIndex].Name + " Killed Hungry Hungry Sumo", Color.Green);
						MainGame.bPExplosionManger.AddPartExplosion(FatPeople[i].Position);
						MainGame.bPExplosionManger.AddPartExplosion(FatPeople[i].Position);
						MainGame.bPExplosionManger.AddPartExplosion(FatPeople[i].Position);
						MainGame.bPExplosionManger.AddPartExplosion(FatPeople[i].Position);
						SauceColor.A = 255;
								break;
							default:
								break;
						}



						// Drops the dead unit's entry from SpecialPeople as well by comparing each
						// entry with it.
						for (int j = 0; j < SpecialPeople.Count; j++)
						{
							if (SpecialPeople[j] == FatPeople[i])
							{
								SpecialPeople.RemoveAt(j);
							}
						}
							
					}
					MainGame.bPExplosionManger.AddPartExplosion(FatPeople[i].Position);
					FatPeople.RemoveAt(i);
				}
			}
            UpdateFatPersontoPersonCollision();
        }
        /// <summary>
        /// Survival frame: the same steps as the campaign Update, driven by UpdateSurvivalMind, and
        /// it also counts team kills and can drop a power-up when a special unit dies.
        /// </summary>
        public void UpdateSurvival(Camera camera)
        {
			UpdateSurvivalMind();


			UpdateFlood(camera);

			for (int i = 0; i < FatPeople.Count; i++)
			{
				FatPeople[i].Update(camera, MainGame.Players);
				MainGame.weaponManager.CheckCollision(FatPeople[i]);

				if (FatPeople[i].health < 0)
				{
					SurvivalGame.KillCount++;
					MainGame.Players[FatPeople[i].LastHitIndex].Kills++;
					if (FatPeople[i].sType != Unit.SpecialType.regular)
					{
						switch (FatPeople[i].sType)
						{
							case Unit.SpecialType.boomer:
								Notification.AddNote(MainGame.Players[FatPeople[i].LastHitIndex].Name + " Killed Saucer", Color.Green);
								break;
							case Unit.SpecialType.hunter:
								Notification.AddNote(MainGame.Players[FatPeople[i].LastHitIndex].Name + " Killed Starving-Stoner", Color.Green);
								break;
							case Unit.SpecialType.tank:
								TankActive = false;

								MainGame.bPExplosionManger.AddPartExplosion(FatPeople[i].Position);
								MainGame.bPExplosionManger.AddPartExplosion(FatPeople[i].Position);
								MainGame.bPExplosionManger.AddPartExplosion(FatPeople[i].Position);
								Notification.AddNote(MainGame.Players[FatPeople[i].LastHitIndex].Name + " Killed Hungry Hungry Sumo", Color.Green);
								SauceColor.A = 255;
								break;
							default:
								break;
						}

						// rand.Next(3) returns 0, 1 or 2, so a special kill leaves a power-up one
						// time in three, and only while fewer than 100 exist.
						if (rand.Next(3) == 1)
						{
							if (Game1.survivalGame.powerUps.Count < 100)
							{
								// The cast picks one of the four lowest PowerUpType values.
								Game1.survivalGame.powerUps.Add(new PowerUps(FatPeople[i].Position, (PowerUps.PowerUpType)rand.Next(4),false));
							}
						}
						for (int j = 0; j < SpecialPeople.Count; j++)
						{
							if (SpecialPeople[j] == FatPeople[i])
							{
								SpecialPeople.RemoveAt(j);
							}
						}
					}
					MainGame.bPExplosionManger.AddPartExplosion(FatPeople[i].Position);
					FatPeople.RemoveAt(i);
				}
			}
            UpdateFatPersontoPersonCollision();
        }

        /// <summary>
        /// Passes the given menu players to each unit's update, but still credits kills and names
        /// through MainGame.Players; a tank kill here only posts the note.
        /// </summary>
        public void Update(Camera camera,List<MenuPlayer> Players)
        {
            UpdateMasterMind();
            UpdateFlood(camera);
            for (int i = 0; i < FatPeople.Count; i++)
            {
                FatPeople[i].Update(camera, Players);
                MainGame.weaponManager.CheckCollision(FatPeople[i]);
                if (FatPeople[i].health < 0)
                {
                    MainGame.Players[FatPeople[i].LastHitIndex].Kills++;
                    if (FatPeople[i].sType != Unit.SpecialType.regular)
                    {
                        switch (FatPeople[i].sType)
                        {
                            case Unit.SpecialType.boomer:
                                Notification.AddNote(MainGame.Players[FatPeople[i].LastHitIndex].Name + " Killed Saucer", Color.Green);
                                break;
                            case Unit.SpecialType.hunter:
                                Notification.AddNote(MainGame.Players[FatPeople[i].LastHitIndex].Name + " Killed Starving-Stoner", Color.Green);
                                break;
                            case Unit.SpecialType.tank:
                                Notification.AddNote(MainGame.Players[FatPeople[i].LastHitIndex].Name + " Killed Hungry Hungry Sumo", Color.Green);

                                break;
                            default:
                                break;
                        }
                        
                    }
                    MainGame.bPExplosionManger.AddPartExplosion(FatPeople[i].Position);
                    FatPeople.RemoveAt(i);
                }
            }
            UpdateFatPersontoPersonCollision();
        }

        /// <summary>
        /// Restores the campaign pacing to its starting values; the flood target of 200 delays the
        /// first wave by about 200 ticks of counting.
        /// </summary>
        public void ResetMasterMind()
        {
            ClimaxCount = 4000;
            BreakInClimax = false;
            Climaxing = false;
            ClimaxFinished = false;
            FloodTargetValue = 200;
            SpecialTargetValue = 100;
            ProgressX = 1280f;
            AddFloodCount = 0;
            SpecialCount = 0;
            TankAdded = false;
            FloodCount = 0;
            FloodAdded = 0;
            purgeCount = 0;
            // The player bounds start where UpdateMasterMind starts them, not where the last game left them.
            MaxPlayerX = 25500;
            MinPlayerX = 50;
        }

        /// <summary>
        /// Only raises the flag; UpdateMasterMind then drives the countdown, the turret requests
        /// and the ending.
        /// </summary>
        public void ActivateClimax()
        {
            Climaxing = true;
        }

        /// <summary>
        /// Removes units more than 3000 units from player 0; the pacing routines call it about
        /// every 500 ticks.
        /// </summary>
        public void PurgeMasterMind()
        {
            for (int i = 0; i < FatPeople.Count; i++)
            {
                if (Vector2.Distance(FatPeople[i].Position, MainGame.Players[0].Position) > 3000)
                {
                    FatPeople.RemoveAt(i);
                }
            }
        }
        public void UpdateMasterMind()
        {
            Survival = false;
            // The post-increment compares the old value, so the purge runs when it reaches 501,
            // that is once every 502 calls.
            if (purgeCount++ > 500)
            {
                PurgeMasterMind();
                purgeCount = 0;
            }
            // Only player 0's X chooses the progress band below.
            int playerPosX = (int)MainGame.Players[0].Position.X;
            #region Climaxing
            // During the climax every player is asked into the turret each tick; when the
            // countdown passes zero the players are released, the background wall is removed, and
            // ProgressX jumps past MaxPlayerX so the back arrow starts blinking.
            if (Climaxing)
            {
                for (int i = 0; i < MainGame.Players.Count; i++)
                {
                    MainGame.Players[i].WantsToGetInTurret = true;
                }
                if (ClimaxCount-- < 0)
                {
                    ClimaxFinished = true;
                    Climaxing = false;
                    for (int i = 0; i < MainGame.Players.Count; i++)
                    {
                        MainGame.Players[i].WantsToGetInTurret = false;
                        MainGame.Players[i].TurretClose = true;
                    }
                    for (int i = 0; i < MainGame.background.iObjects.Count; i++)
                    {
                        if (MainGame.background.iObjects[i] == MainGame.background.Wall)
                        {
                            MainGame.background.iObjects.RemoveAt(i);
                        }
                    }
                    ProgressX = MaxPlayerX + 100;
                }
                // A one-shot: the next tick takes the else branch, which zeroes both counters and
                // draws targets of 500 to 600, longer than the roughly 300 ticks left, so no
                // further waves come in the climax branch.
                if (ClimaxCount == 300)//stop  new indefinite spawn
                {
                    BreakInClimax = true;
                }
                if (!BreakInClimax)
                {
                    if (AddFloodCount++ > FloodTargetValue)
                    {
                        // Even levels spawn waves from both sides, and odd levels from the left
                        // only.
                        if (Game1.GameHelper.level % 2 == 0)
                        {
                            AddFlood(true);
                        }
                        else
                        {
                            AddFlood(false);
                        }
                        AddFloodCount = 0;
                        // Targets of 0 to 75 ticks make climax waves come almost without pause.
                        FloodTargetValue = rand.Next(0, 75);
                    }
                    if (SpecialCount++ > SpecialTargetValue)
                    {
                        if (Game1.GameHelper.level % 2 == 0)
                        {
                            AddSpecial(true);
                        }
                        else
                        {
                            AddSpecial(false);
                        }
                        SpecialCount = 0;
                        SpecialTargetValue = rand.Next(0, 75);
                    }
                }
                else
                {
                    AddFloodCount = 0;
                    SpecialCount = 0;
                    SpecialTargetValue = rand.Next(500, 600);
                    FloodTargetValue = rand.Next(500, 600);
                    BreakInClimax = false;
                }
            }
            #endregion Climax
            #region Progress level
            // Bands by player 0's X: past 23200 left-side waves every 350 to 600 ticks; 19200 to
            // 23200 one tank, then waves from both sides; 11800 to 19200 left-side waves unless
            // climaxing; 6400 to 11800 waves from both sides every 600 to 1000 ticks; below that
            // the counters are held at 0.
            if (playerPosX > 23200)
            {
                if (AddFloodCount++ > FloodTargetValue)
                {
                    AddFlood(false);
                    AddFloodCount = 0;
                    FloodTargetValue = rand.Next(350, 600);
                }
                if (SpecialCount++ > SpecialTargetValue)
                {
                    AddSpecial(false);
                    SpecialCount = 0;
                    SpecialTargetValue = rand.Next(350, 600);
                }
            }
            else if (playerPosX > 19200)
            {
                // The tank is added only once per reset; while it lives the counters keep rising,
                // so a wave fires on the first tick after it dies.
                if (!TankAdded)
                {
                    TankActive = true;
                    TankAdded = true;
                    Notification.AddNote("Warning! Hungry Sumo Guy", Color.Red);
                    // The tank spawns at the camera's X with a random Y from 50 to 669 and a
                    // health argument of 0.
                    FatPeople.Add(new SpecialFatPerson(new Vector2(MainGame.camera.Position.X, rand.Next(50, 670)), 0, Unit.SpecialType.tank));
                }
                if (AddFloodCount++ > FloodTargetValue)
                {
                    if (!TankActive)
                    {
                        AddFlood(true);
                        AddFloodCount = 0;
                        FloodTargetValue = rand.Next(400, 700);
                    }
                }
                if (SpecialCount++ > SpecialTargetValue)
                {
                    if (!TankActive)
                    {
                        AddSpecial(true);
                        SpecialCount = 0;
                        SpecialTargetValue = rand.Next(400, 700);
                    }
                }
            }
            else if (playerPosX > 11800)
            {
                if (!Climaxing)
                {
                    if (AddFloodCount++ > FloodTargetValue)
                    {
                        AddFlood(false);
                        AddFloodCount = 0;
                        FloodTargetValue = rand.Next(500, 800);
                    }
                    if (SpecialCount++ > SpecialTargetValue)
                    {
                        AddSpecial(false);
                        SpecialCount = 0;
                        SpecialTargetValue = rand.Next(500, 800);
                    }
                }
                // Before the climax ends, odd levels cap MaxX at 16610 and even levels leave it
                // unchanged; afterwards it becomes 25550.
                if (!ClimaxFinished)
                {
                    if (Game1.GameHelper.level % 2 != 0)
                    {
                        MaxX = 16610f;
                    }
                }
                else
                {
                    MaxX = 25590 - 40;
                }
            }
            else if (playerPosX > 6400)
            {
                if (AddFloodCount++ > FloodTargetValue)
                {
                    AddFlood(true);
                    AddFloodCount = 0;
                    FloodTargetValue = rand.Next(600, 1000);
                }
                if (SpecialCount++ > SpecialTargetValue)
                {
                    AddSpecial(true);
                    SpecialCount = 0;
                    SpecialTargetValue = rand.Next(600, 1000);
                }
            }
            else
            {
                AddFloodCount = 0;
                SpecialCount = 0;
            }
            #endregion msntering
            // Campaign Y bounds are fixed every tick.
            MaxPlayerY = 600f;
			MinPlayerY = 120f;

            // MaxPlayerX becomes the rearmost player's X plus 600, capped at 25500, and MinPlayerX
            // the foremost player's X minus 1100, at least 50. With players at 5000 and 3500 this
            // gives 4100 and 3900.
            MaxPlayerX = 25500;
            MinPlayerX = 50;
            
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                if (MainGame.Players[i].Position.X + 600f < MaxPlayerX) { MaxPlayerX = Math.Min(25500, MainGame.Players[i].Position.X + 600f); }
                if (MainGame.Players[i].Position.X - 1100f > MinPlayerX) { MinPlayerX = Math.Max(50, MainGame.Players[i].Position.X - 1100f); }
            }
            // ProgressX only grows; in that example it reaches at least 3900.
            if (MinPlayerX > ProgressX)
            {
                ProgressX = MinPlayerX;
            }


            ShowArrow = false;
            // MaxPlayerX - 600 is the rearmost player's X (below the cap), so the arrow shows when
            // that player lags behind ProgressX: 3500 < 3900 in the example.
            if (MaxPlayerX - 600f < ProgressX)
            {
                // The counter cycles over 32 ticks and the arrow is visible for values 0 to 14, so
                // it blinks on for 15 of every 32 ticks.
                if (ShowArrowCount++ > 30)
                {
                    ShowArrowCount = 0;
                }
                if (ShowArrowCount < 15)
                {
                    ShowArrow = true;
                }
            }
            // Until the climax has finished, the forward bound can't pass 16610.
            if (!ClimaxFinished)
            {
                MaxPlayerX = Math.Min(16610f, MaxPlayerX);
            }
        }

        /// <summary>
        /// Survival pacing: waves and specials always come from either side, come faster over time,
        /// grow tougher every 1202 ticks, and a tank arrives on its own shrinking timer.
        /// </summary>
        public void UpdateSurvivalMind()
        {
            Survival = true;
            if (purgeCount++ > 500)
            {
                PurgeMasterMind();
                purgeCount = 0;
            }
            MasterMindtimer++;
            // Every 61 ticks both wave limits drop by one: from 800 and 400 they reach their
            // floors of 100 and 50 after 700 and 350 steps, about 42700 and 21350 ticks.
            if (MasterMindtimer > 60)
            {
                MasterMindtimer = 0;
                NextWaveMax -= 1;
                NextWaveMax = Math.Max(100, NextWaveMax);
                NextWaveMin -= 1;
                NextWaveMin = Math.Max(50, NextWaveMin);
            }
                    
            // FatPersonHealth rises by one every 1202 ticks; AddSurvivalFlood doesn't recompute
            // it, so the increase builds up.
            if (HealthCount++ > 1200)
            {
                FatPersonHealth++;
                HealthCount = 0;
            }

            // TankCount starts at 4000, so the first survival tank arrives after about 4000 ticks.
            if (TankCount-- < 0)
            {
                // Each survival sumo comes sooner: 20000, then 15000, then 11250 ticks, falling by
                // a quarter each time, to no less than 1200 ticks.
                TankCountMax = Math.Max(1200, (int)(TankCountMax * 0.75f));
                TankCount = TankCountMax;
                Notification.AddNote("Warning! Hungry Sumo Guy", Color.Red);
                // The tank spawns 100 left of the camera's X with a Y from the camera's Y - 100 to
                // Y + 799.
                FatPeople.Add(new SpecialFatPerson(new Vector2(MainGame.camera.Position.X - 100, rand.Next((int)MainGame.camera.Position.Y - 100, (int)MainGame.camera.Position.Y + 800)), 0, Unit.SpecialType.tank));
            }
            // Survival waves always choose a side at random, and their targets are drawn from the
            // shrinking NextWaveMin to NextWaveMax range.
            if (AddFloodCount++ > FloodTargetValue)
            {
                AddSurvivalFlood(true);
                AddFloodCount = 0;
                FloodTargetValue = rand.Next(NextWaveMin, NextWaveMax);
            }
            if (SpecialCount++ > SpecialTargetValue)
            {
                AddSurvivalSpecial(true);
                SpecialCount = 0;
                SpecialTargetValue = rand.Next(NextWaveMin, NextWaveMax);
            }
            #region FillUpOtherStuff 


            // The sentinels give way to the rearmost and foremost players, so survival bounds
            // follow the players with no level edges.
            MaxPlayerX = 1000000;
            MinPlayerX = -100000;

            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                if (MainGame.Players[i].Position.X + 600f < MaxPlayerX) { MaxPlayerX = MainGame.Players[i].Position.X + 600f; }
                if (MainGame.Players[i].Position.X - 1100f > MinPlayerX) { MinPlayerX = MainGame.Players[i].Position.X - 1100f; }
            }
            MaxPlayerY = 10000000;
            MinPlayerY = -10000000;

            // MinPlayerY is the lowest player's Y minus 600 and MaxPlayerY the highest player's Y
            // plus 600, taken over all players.
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                if (MainGame.Players[i].Position.Y - 600f > MinPlayerY)
                {
                    MinPlayerY = MainGame.Players[i].Position.Y - 600f;
                }
                if (MainGame.Players[i].Position.Y + 600f < MaxPlayerY)
                {
                    MaxPlayerY = MainGame.Players[i].Position.Y + 600f;
                }
            }
            #endregion
        }


        /// <summary>
        /// Releases at most one queued unit per call while under MaxFatPeople; at the cap the rest
        /// of the queue is dropped by setting FloodAdded to FloodCount. The spawn Y is YOffset - 50
        /// to YOffset + 49.
        /// </summary>
        public void UpdateFlood(Camera camera)
        {
            if (FatPeople.Count < MaxFatPeople)
            {
                if (FloodAdded < FloodCount)
                {
                    FloodAdded++;
                    FatPeople.Add(new FatPerson(new Vector2(camera.Position.X + XOffset, rand.Next(YOffset - 50, YOffset + 50)), FatPersonHealth, FatPerson.FatPersonState.Charge));
                }
            }
            else
            {
                FloodAdded = FloodCount;
            }
        }
        public void AddFlood(bool bothsides)
        {
            // The camera's X is cast to int before the division: camera at 12800 on level 1 gives
            // 12800 / 3200 + 2 + 1 = 7.
            FatPersonHealth = (int)MainGame.camera.Position.X / 3200 + 2 + Game1.GameHelper.level;
            // Queues 5 to 19 more regular units; UpdateFlood releases them one per frame.
            FloodCount += rand.Next(5, 20);
            if(bothsides)
            XOffset = (rand.Next(2) == 1) ? -400 : 1680;
            else
                XOffset = -400;
            YOffset = rand.Next(100, 550);
        }

        public void AddSpecial(bool bothsides)
        {
            if (!bothsides)
            {
                // rand.Next(2) picks one of the two lowest SpecialType values; the spawn Y is 50
                // to 669.
                FatPeople.Add(new SpecialFatPerson(new Vector2(MainGame.camera.Position.X, rand.Next(50, 670)), FatPersonHealth, (Unit.SpecialType)rand.Next(2)));
            }
            else
            {
                if (rand.Next(2) == 1)
                {
                    FatPeople.Add(new SpecialFatPerson(new Vector2(MainGame.camera.Position.X, rand.Next(50, 670)), FatPersonHealth, (Unit.SpecialType)rand.Next(2)));
                }
                else
                {
                    // The right-side spawn is at camera X + 1280 but never beyond 25600.
                    FatPeople.Add(new SpecialFatPerson(new Vector2(Math.Min(MainGame.camera.Position.X + 1280f, 25600), rand.Next(50, 670)), FatPersonHealth, (Unit.SpecialType)rand.Next(2)));
                }
            }
        }
        /// <summary>
        /// Always chooses a side at random, whatever bothsides holds: 100 left of the camera or at
        /// camera X + 1380, with Y from the camera's Y - 100 to Y + 799.
        /// </summary>
        public void AddSurvivalSpecial(bool bothsides)
        {
            if (rand.Next(2) == 1)
            {
                FatPeople.Add(new SpecialFatPerson(new Vector2(MainGame.camera.Position.X-100,rand.Next((int)MainGame.camera.Position.Y-100 , (int)MainGame.camera.Position.Y  + 800)), FatPersonHealth, (Unit.SpecialType)rand.Next(2)));
            }
            else
            {
                FatPeople.Add(new SpecialFatPerson(new Vector2(MainGame.camera.Position.X + 1380f, rand.Next((int)MainGame.camera.Position.Y - 100, (int)MainGame.camera.Position.Y + 800)), FatPersonHealth, (Unit.SpecialType)rand.Next(2)));
            }
        }
        /// <summary>
        /// Always chooses a side at random, whatever bothsides holds, and keeps FatPersonHealth as
        /// it is.
        /// </summary>
        public void AddSurvivalFlood(bool bothsides)
        {
            FloodCount += rand.Next(5, 20);
                // XOffset is from the camera, which UpdateFlood adds; YOffset is absolute.
                XOffset = (rand.Next(2) == 1) ? -200 : 1480;
            YOffset = rand.Next((int)MainGame.camera.Position.Y - 200, (int)MainGame.camera.Position.Y + 900);
        }

        public void UpdateFatPersontoPersonCollision()
        {
            for (int i = 0; i < FatPeople.Count; i++)
            {
                for (int j = i; j < FatPeople.Count; j++)
                {
                    if (j != i)
                    {
                        // j starts at i, so each pair is seen once and only unit i is pushed 5
                        // units away; two units in exactly the same place push apart along X.
                        if (Vector2.Distance(FatPeople[i].DesiredPosition, FatPeople[j].DesiredPosition) < 50)
                        {
                            // Movefactor points from unit i toward unit j, so subtracting it moves
                            // i away from j.
                            Vector2.Subtract(ref FatPeople[j].DesiredPosition, ref FatPeople[i].DesiredPosition, out Movefactor);
                            if (Movefactor == Vector2.Zero) { Movefactor = Vector2.UnitX; }
							Movefactor.Normalize();
                            FatPeople[i].DesiredPosition -= Movefactor * 5;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws each unit in list order, passing the camera through.
        /// </summary>
        public void Draw(SpriteBatch sprite,Camera cam)
        {
            for (int i = 0; i < FatPeople.Count; i++)
            {
                FatPeople[i].Draw(sprite, cam);
            }
            
        }
        
        public void DrawHUD(SpriteBatch Sprite)
        {
            // The climax countdown and the survival kill count share the same screen spot.
            if (Climaxing)
            {
                Sprite.DrawString(GlobalResourceLibrary.Font,"Survive For: " + ClimaxCount.ToString(), new Vector2(120, 600), Color.Red, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
            if (!Game1.GameHelper.Survivial)
            {

                if (ShowArrow)
                {
                    Sprite.Draw(GlobalResourceLibrary.BackArrow, Vector2.Zero, Color.White);
                }
            }
            else
            {
                Sprite.DrawString(GlobalResourceLibrary.Font, "Team Kills: " + SurvivalGame.KillCount.ToString(), new Vector2(120, 600), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
			// Lerp toward 0 by 1% keeps 99% of the alpha each call: 255 becomes 252, then 249, and
			// the byte cast truncates until it reaches 0; the fade runs once per DrawHUD call.
			SauceColor.A = (byte)MathHelper.Lerp(SauceColor.A, 0, .01f);
			Sprite.Draw(GlobalResourceLibrary.SauceOverlay, Vector2.Zero, SauceColor);
        }
    }
}
