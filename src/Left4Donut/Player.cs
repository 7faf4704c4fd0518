/*
 * Drives one of four survivors, either steered by a gamepad or by a follow-and-fight AI, in a
 * top-down game where touching an entry in the fat-person list downs the player. Update is the
 * per-frame entry point: it eases Position toward DesiredPosition, clamps it to the play area,
 * handles the downed and sauced timers and collisions, then runs either input or AI steering
 * before it recomputes rotation, muzzle and ammo. The two static indices PersonDownIndex and
 * SaucedIndex are shared by every Player, and AI players read PersonDownIndex to choose between
 * following their human and going to a downed teammate. Draw, UpdateLight and UpdateFlameThrower
 * are separate calls for rendering, the light radius and the flame particles.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Avatar_Jetpack;
using Microsoft.Xna.Framework.Input;
using ParticleEffects;
using Left4Donut;
using DynamicShadows;

namespace Left4Donut
{
    public class Player:Unit
    {
        GamePadState GPS;
        GamePadState LGPS;
        KeyboardState KS;
        KeyboardState LKS;

        /// <summary>
        /// Shared by all players and holding the PlayerIndex value of a downed player, with 5
        /// meaning nobody, since PlayerIndex values run 0 to 3; AI players use it to index
        /// MainGame.Players, so that list must be ordered by PlayerIndex.
        /// </summary>
        public static int PersonDownIndex = 5;
        /// <summary>
        /// Shared like PersonDownIndex, set to the sauced player's index by Sauce and set back to 5
        /// once the sauce wears off.
        /// </summary>
        public static int SaucedIndex = 5;
        public PlayerIndex Index;

        public int WeaponCount = 0;
        public bool AI = false;
        public bool HasPipeBomp = false;
        public WeaponManager.WeaponType ActiveWeapon;
        public bool PlayerDown = false;
        public int Kills = 0;
        public int Deaths = 0;

        public bool TurretClose = false;
        public bool WantsToGetInTurret = false;
        /// <summary>
        /// Position in MainGame.Players of the human this AI player follows; set only by the AI
        /// constructor.
        /// </summary>
        public int NonAIIndex;

        public Vector2 MuzzlePosition;
        public Rectangle SourceRectangle;
        public Rectangle WeaponRectangle;
        public Rectangle FiringRectangle;
        public Rectangle RingRectangle;
        public Vector2 DesiredLookingDirection;
        private float DesiredRotation = 0;

        public LightSource light;
        public Vector2 Right = Vector2.Zero;
        public float RightRotation = 0;

        public string Name;
        public Vector2 SpeechOrigin;
        private int CurrentSongTime;
        private Rectangle DownRectangle;
        private Rectangle CatchPhraseRectangle;
        private Rectangle LetsGoRectangle;

        #region particle members
        public ParticleEmitter FlameEmitter;
        public Vector2 FlameThrowerTargetPosition;
        #endregion

        #region Light Members
        public int powerUpShotCount = 0;
        float LightScale = 0;
        float LightChangeScale = 0;
        #endregion

        #region sauced members
        public bool Sauced = false;
        public int SauceCount = 0;
        #endregion

        #region private members
        int SpeakingCount = 0;
        public int DownCount = 0;
        float MinPlayerDistance = 350;
        int PlayerAtMaxDistanceCount = 0;
        public float ZombieDistance = 0;
        int closestZombieIndex = 0;
        float MinZombieDistance = 100;

        float closestZombieDistance = 0;
        float DistToPlayer = 0;
        public bool inTurret = false;
        public bool Firing = false;

        bool TryUp = false;
        int  SwitchDirectionCound = 0;

        float powerUpDistance = 0;
        float closestPowerUpDistance = 0;
        int powerUpIndex = 0;

        int RandomMovementCount = 0;
        Random rand = new Random();
        #endregion




        /// <summary>
        /// Human-controlled player; AI is set before Initilize because Initilize reads it to choose
        /// the starting down state.
        /// </summary>
        public Player(PlayerIndex Index)
            : base(Vector2.Zero, Vector2.One)
        {
            this.AI = false;
            Initilize(Index);
                
        }
        /// <summary>
        /// AI player that trails the human at NonAIIndex in MainGame.Players.
        /// </summary>
        public Player(PlayerIndex Index, int NonAIIndex)
            : base(Vector2.Zero, Vector2.One)
        {
            this.AI = true;
            this.NonAIIndex = NonAIIndex;
                
            Initilize(Index);
            // Seeds the AI's own generator from the shared one so AI players do not wander in
            // step; PlayerIndex.One multiplies the bound to zero, which Random.Next accepts and
            // returns 0.
            rand = new Random(MainGame.Rand.Next(1000 * (int)Index));
        }

        /// <summary>
        /// Resets all per-round state and picks name, sprite sheet regions, speech regions and
        /// light colour from the index, so it can be called again to restart a player.
        /// </summary>
        public void Initilize(PlayerIndex Index)
        {
            TurretClose = false;
            WantsToGetInTurret = true;

            this.Kills = 0;
            this.Deaths = 0;
            this.Index = Index;
            this.inTurret = false;
            this.DownCount = 0;
            this.SpeakingCount = 0;
            // AI players start downed, so they stay still until another player comes within reach
            // in UpdateDown.
            if (!AI)
            {
                this.PlayerDown = false;
            }
            else
            {
                this.PlayerDown = true;
            }
            
            
            DesiredDirection = new Vector2(.1f, .1f);
            DesiredLookingDirection = new Vector2(1, 0);
            Direction = new Vector2(.1f, .1f);
            // Players are stacked 125 units apart vertically by index: One at y 100, Two at 225,
            // Three at 350, Four at 475.
            Position = new Vector2(700, (int)Index * 125 + 100);
            this.Position.X = BackgroundManager.rand.Next(700, 701);
            DesiredPosition = Position;


            this.powerUpShotCount = 0;
            this.Sauced = false;
            // Resetting the shared statics here clears them for every player, not just this one.
            PersonDownIndex = 5;
            SaucedIndex = 5;

            this.FlameEmitter = new ParticleEmitter(MainGame.particleManager.content);
            this.DownRectangle = new Rectangle(0, 0, 120, 75);
            SpeechOrigin = new Vector2(0, 75);
            

            // Each case uses the firing frame 100 pixels below the idle frame and a catch-phrase
            // balloon 200 pixels right of its "let's go" balloon, all on shared sheets.
            switch (Index)
            {
                case PlayerIndex.One:
                    this.Name = "Frank";
                    this.RingRectangle = new Rectangle(0, 0, 64, 64);
                    this.SourceRectangle = new Rectangle(200, 0, 50, 50);
                    this.FiringRectangle = SourceRectangle;
                    FiringRectangle.Y += 100;


                    this.LetsGoRectangle = new Rectangle(0, 100, 100, 75);
                    this.CatchPhraseRectangle = LetsGoRectangle;
                    CatchPhraseRectangle.X += 200;

                    ChangeWeapon(WeaponManager.WeaponType.machineGun);

                    this.light = new LightSource(Shadow.ShadowManager.lightTexture, Shadow.ShadowManager.lightRingTexture, GlobalResourceLibrary.P1LightColor, Color.LightYellow, 500, Position);
                    break;
                case PlayerIndex.Two:
                    this.Name = "Paco Taco";
                    this.RingRectangle = new Rectangle(64, 0, 64, 64);

                    this.SourceRectangle = new Rectangle(0, 0, 50, 50);


                    this.LetsGoRectangle = new Rectangle(0, 200, 100, 75);
                    this.CatchPhraseRectangle = LetsGoRectangle;
                    CatchPhraseRectangle.X += 200;

                    this.FiringRectangle = SourceRectangle;
                    FiringRectangle.Y += 100;

                    ChangeWeapon(WeaponManager.WeaponType.machineGun);

                    this.light = new LightSource(Shadow.ShadowManager.lightTexture, Shadow.ShadowManager.lightRingTexture, GlobalResourceLibrary.P2LightColor, Color.Orange, 500, Position);
                    break;
                case PlayerIndex.Three:
                    this.Name = "Tastee Donut";

                    this.RingRectangle = new Rectangle(0, 64, 64, 64);

                    ChangeWeapon(WeaponManager.WeaponType.machineGun);

                    this.SourceRectangle = new Rectangle(100, 0, 50, 50);

                    this.FiringRectangle = SourceRectangle;
                    FiringRectangle.Y += 100;

                    this.LetsGoRectangle = new Rectangle(0, 300, 100, 75);
                    this.CatchPhraseRectangle = LetsGoRectangle;
                    CatchPhraseRectangle.X += 200;


                    this.light = new LightSource(Shadow.ShadowManager.lightTexture, Shadow.ShadowManager.lightRingTexture, GlobalResourceLibrary.P3LightColor, Color.Blue, 500, Position);
                    break;
                case PlayerIndex.Four:

                    this.Name = "Jackie EggRoll";

                    ChangeWeapon(WeaponManager.WeaponType.machineGun);
                    this.RingRectangle = new Rectangle(64, 64, 64, 64);

                    this.SourceRectangle = new Rectangle(300, 0, 50, 50);
                    
                    this.FiringRectangle = SourceRectangle;
                    FiringRectangle.Y += 100;

                    LetsGoRectangle = new Rectangle(0, 400, 100, 75);
                    this.CatchPhraseRectangle = LetsGoRectangle;
                    CatchPhraseRectangle.X += 200;


                    this.light = new LightSource(Shadow.ShadowManager.lightTexture, Shadow.ShadowManager.lightRingTexture, GlobalResourceLibrary.P4LightColor, Color.Green, 500, Position);
                    break;
            }



            LightScale = 500;
            MinPlayerDistance = 350;
            PlayerAtMaxDistanceCount = 0;
            closestZombieIndex = 0;
            MinZombieDistance = 100;

            closestZombieDistance = 0;
            DistToPlayer = 0;
            inTurret = false;
            Firing=false;

            TryUp=false;
            SwitchDirectionCound=0;




            // Sprite rotates about the centre of its 50x50 frame, so Origin is (25, 25).
            Origin = new Vector2(SourceRectangle.Width / 2, SourceRectangle.Height / 2);
            DesiredLookingDirection = DesiredDirection;
            Speed = 3.5f;
        }

        public override void Update(Camera cam)
        {
        
            // Eases 20% of the remaining gap each frame: Position (0,0) toward DesiredPosition
            // (10,0) goes to 2, then 3.6, then 4.88.
            Position = Vector2.Lerp(Position, DesiredPosition, .2f);
            // The light is placed in screen space, so it must be refreshed each frame as the
            // camera moves.
            light.Position = Position - cam.Position;
            light.Rotation = Rotation;
            // Downed players and players in a turret keep their Direction but do not move; sauced
            // players move at half speed.
            if (!PlayerDown && !inTurret)
            {
                if (!Sauced)
                {
                    DesiredPosition += Direction;
                }
                else
                {
                    DesiredPosition += Direction / 2;
                }
            }

            // Humans snap to the stick direction at once, while AI turns 5% of the way toward its
            // target each frame.
            if (!AI)
            {
                DesiredDirection = Vector2.Lerp(DesiredDirection, DesiredLookingDirection, 1f);
            }
            else
            {
                DesiredDirection = Vector2.Lerp(DesiredDirection, DesiredLookingDirection, .05f);
            }
            MuzzlePosition = Position + DesiredDirection * 50;








            // A NaN direction, such as after normalizing a zero vector, is repaired by copying
            // player 0's position and direction.
            if (float.IsNaN(DesiredDirection.X))
            {
                DesiredPosition = MainGame.Players[0].Position;
                DesiredDirection = MainGame.Players[0].DesiredDirection;
            }


        // Both modes clamp the standing player to the same FatPersonManager bounds; a downed
        // player is left where it fell.
        if (Game1.GameHelper.Survivial)
            {
            if (!PlayerDown)
            {
                DesiredPosition.Y = MathHelper.Clamp(DesiredPosition.Y, FatPersonManager.MinPlayerY, FatPersonManager.MaxPlayerY);
                DesiredPosition.X = MathHelper.Clamp(DesiredPosition.X, FatPersonManager.MinPlayerX, FatPersonManager.MaxPlayerX);
            }
        }
        else
            {
                
                if (!PlayerDown) 
                {
                    DesiredPosition.Y = MathHelper.Clamp(DesiredPosition.Y, FatPersonManager.MinPlayerY, FatPersonManager.MaxPlayerY); 
                    DesiredPosition.X = MathHelper.Clamp(DesiredPosition.X, FatPersonManager.MinPlayerX, FatPersonManager.MaxPlayerX);
                }
        }







            // UpdateDown runs before collision so a revive this frame can still be undone by a fat
            // person touching the player.
            if (PlayerDown)
                UpdateDown();
            if (Sauced)
                UpdateSauce();







            CheckCollsion();
            // UpdateInput must run before UpdateMovement because it reads the fresh pad state that
            // UpdateMovement uses.
            if (!AI)
            {
                UpdateInput();
                UpdateMovement();
            }
            else
            {
                UpdateAI();
            }
            this.Rotation = GetRotation(ref DesiredDirection);
            
            // Right is a 15-unit offset rotated 45 degrees from the facing, and it shifts the
            // muzzle to the side of the sprite.
            RightRotation = Rotation - MathHelper.PiOver4;
            Right = Vector2.Normalize(new Vector2((float)Math.Cos(RightRotation), (float)Math.Sin(RightRotation)))*15;
            // For humans DesiredDirection is the raw right-stick vector, so the forward part of
            // the muzzle offset shrinks when the stick is only partly pushed; AI directions are
            // normalized.
            MuzzlePosition = Position + DesiredDirection * 35 + Right;

            UpdateAmmo();

        }
        /// <summary>
        /// Falls back to the machine gun once a power-up's shot count has been used past zero;
        /// ChangeWeapon does not reset the count for the machine gun, so the count stays negative
        /// but no further switch happens.
        /// </summary>
        public void UpdateAmmo()
        {
            if (powerUpShotCount < 0)
            {
                if (ActiveWeapon != WeaponManager.WeaponType.machineGun)
                {
                    this.ChangeWeapon(WeaponManager.WeaponType.machineGun);
                }
            }
        }
        /// <summary>
        /// Sets the light radius to 500 plus an offset driven by the music state, and needs calling
        /// each frame for the ramps to move.
        /// </summary>
        public void UpdateLight()
        {
            switch (MainGame.ActiveMusicState)
            {
                case MainGame.LightMusicState.lull:

                    // Lull holds the radius at a fixed 200.
                    LightChangeScale = -300;
                    break;
                case MainGame.LightMusicState.lull2:
                    // Climbs by 2 from -400 to -200, then drops back to -400, so the radius pulses
                    // between 100 and 300 about every 100 calls.
                    if (this.LightChangeScale < -200)
                    {
                        LightChangeScale += 2;
                    }
                    else
                    {
                        LightChangeScale = -400;
                    }
                    break;
                case MainGame.LightMusicState.reg:
                    // Ramps up by 2.5 to 50 and then resets to 0, a 20-call pulse between 500 and
                    // 550; coming from a lull value of -300 the first climb takes about 140 calls.
                    if (this.LightChangeScale < 50)
                    {
                        LightChangeScale += 2.5f;
                    }
                    else
                    {
                        LightChangeScale = 0;
                    }
                    break;
                case MainGame.LightMusicState.reg2:
                    // Same 500 to 550 pulse as reg but four times faster, 5 calls per cycle.
                    if (LightChangeScale < 50)
                    {
                        LightChangeScale += 10f;
                    }
                    else
                    {
                        LightChangeScale = 0;
                    }
                    break;
            }
            light.SetRange(LightScale + LightChangeScale);
        }
        /// <summary>
        /// Reads GPS, so it relies on UpdateInput having already refreshed it this frame.
        /// </summary>
        public void UpdateMovement()
        {



            Direction.X = GPS.ThumbSticks.Left.X;
            // Stick Y is positive upward while screen Y grows downward, so it is negated here and
            // for the right stick below.
            Direction.Y = -GPS.ThumbSticks.Left.Y;
            Direction *= Speed;
            Firing = false;

// A 0.2 dead zone on the right stick: inside it the last aim direction is kept rather than reset.
if( Math.Abs(GPS.ThumbSticks.Right.Y)>.2f ||  Math.Abs(GPS.ThumbSticks.Right.X)>.2f) 
            {
            DesiredLookingDirection.Y = -GPS.ThumbSticks.Right.Y;
            DesiredLookingDirection.X = GPS.ThumbSticks.Right.X;
            }





                // Pushing the right stick past 0.5 both aims and fires, so there is no separate
                // fire button.
                if (Math.Abs(GPS.ThumbSticks.Right.Y) > .5f || Math.Abs(GPS.ThumbSticks.Right.X) > .5f)
                {
                    Firing = true;
                }

        }
        /// <summary>
        /// Coming within 25 units of any FatPeople entry downs the player. Deaths counts only the
        /// touch that downs a standing player.
        /// </summary>
        public override void CheckCollsion()
        {

            for (int i = 0; i < MainGame.FatManager.FatPeople.Count; i++)
            {
                if (Vector2.Distance(MainGame.FatManager.FatPeople[i].Position, this.Position) < 25)
                {
                    // Other effects repeat on every frame of contact, so a downed player keeps
                    // losing the pipe bomb and staying on the machine gun while touched.
                    if (!this.PlayerDown) { Deaths += 1; }
                    this.PlayerDown = true;
                    this.HasPipeBomp = false;
                    this.ChangeWeapon(WeaponManager.WeaponType.machineGun);
                }
            }

            base.CheckCollsion();
        }
        /// <summary>
        /// Sets the shot budget that UpdateAmmo watches; the machine gun case leaves
        /// powerUpShotCount unchanged.
        /// </summary>
        public void ChangeWeapon(WeaponManager.WeaponType weapon)
        {
            ActiveWeapon = weapon;
            switch (ActiveWeapon)
            {
                case WeaponManager.WeaponType.turret:
                    // Turret gets a budget of 500000, far more than the other weapons.
                    powerUpShotCount = 500000;
                    WeaponRectangle = WeaponManager.TurretRectangle;
                    break;
                case WeaponManager.WeaponType.machineGun:
                    WeaponRectangle = WeaponManager.MGRectangle;
                    break;
                case WeaponManager.WeaponType.flamethrower:
                    powerUpShotCount = 1000;
                    WeaponRectangle = WeaponManager.FTRectangle;

                    break;
                case WeaponManager.WeaponType.laser:
                    powerUpShotCount = 10;
                    WeaponRectangle = WeaponManager.LZRectangle;
                    break;
                case WeaponManager.WeaponType.shotgun:
                    powerUpShotCount = 50;
                    WeaponRectangle = WeaponManager.SGRectangle;
                    break;
                case WeaponManager.WeaponType.rocket:
                    powerUpShotCount = 15;
                    WeaponRectangle = WeaponManager.RLRectangle;
                    break;
            }
        }
        /// <summary>
        /// Draws at Rotation + Pi, so the sprite sheet art faces the opposite way from the movement
        /// angle.
        /// </summary>
        public override void Draw(SpriteBatch sprite, Camera camera)
        {
            sprite.Draw(GlobalResourceLibrary.Rings, Position - camera.Position, RingRectangle, Color.White, 0, WeaponManager.RingOrigin, 1, SpriteEffects.None, 0);
            // Hand-held weapons are drawn under the body, while the turret is drawn last so it
            // sits on top of the player.
            if (ActiveWeapon != WeaponManager.WeaponType.turret)
            {
                sprite.Draw(GlobalResourceLibrary.PlayerImage, Position - camera.Position, WeaponRectangle, Color.White, Rotation + MathHelper.Pi, Origin, 1, SpriteEffects.None, 0);
                if (!Firing)
                    sprite.Draw(GlobalResourceLibrary.PlayerImage, Position - camera.Position, SourceRectangle, Color.White, Rotation + MathHelper.Pi, Origin, 1, SpriteEffects.None, 0);
                else
                    sprite.Draw(GlobalResourceLibrary.PlayerImage, Position - camera.Position, FiringRectangle, Color.White, Rotation + MathHelper.Pi, Origin, 1, SpriteEffects.None, 0);
            }
            else
            {
                if (!Firing)
                    sprite.Draw(GlobalResourceLibrary.PlayerImage, Position - camera.Position, SourceRectangle, Color.White, Rotation + MathHelper.Pi, Origin, 1, SpriteEffects.None, 0);
                else
                    sprite.Draw(GlobalResourceLibrary.PlayerImage, Position - camera.Position, FiringRectangle, Color.White, Rotation + MathHelper.Pi, Origin, 1, SpriteEffects.None, 0);
                sprite.Draw(GlobalResourceLibrary.PlayerImage, Position - camera.Position, WeaponRectangle, Color.White, Rotation + MathHelper.Pi, Origin, 1, SpriteEffects.None, 0);
            }
        





            if (HasPipeBomp)
            {
                sprite.Draw(GlobalResourceLibrary.PlayerImage, Position - camera.Position, WeaponManager.PBRectangle, Color.White, Rotation + MathHelper.Pi, WeaponManager.PBOrigin, 1, SpriteEffects.None, 0);
            }

            // DownCount is decremented on every Draw, making the balloon blink: hidden while the
            // counter runs 40 down to 20, shown for 19 down to 0, then reset to 40, about a
            // 41-frame cycle.
            if (PlayerDown)
            {
                if (DownCount-- < 20)
                {
                    sprite.Draw(GlobalResourceLibrary.SpeechBalloon, Position - camera.Position, DownRectangle, Color.White, 0, SpeechOrigin, 1, SpriteEffects.None, 0);
                    if (DownCount < 0)
                        DownCount = 40;
                }
            }
            else if (SpeakingCount > 0)
            {
                SpeakingCount--;
                if (this.Position.X < 2000)
                {
                    sprite.Draw(GlobalResourceLibrary.SpeechBalloon, Position - camera.Position, LetsGoRectangle, Color.White, 0, SpeechOrigin, 1, SpriteEffects.None, 0);
                }
                else
                {
                    sprite.Draw(GlobalResourceLibrary.SpeechBalloon, Position - camera.Position, CatchPhraseRectangle, Color.White, 0, SpeechOrigin, 1, SpriteEffects.None, 0);
                }
            }
        }
        /// <summary>
        /// Each frame a downed player claims the shared PersonDownIndex; with several players down,
        /// the last one updated wins, and one revive sets it to 5 until another downed player
        /// claims it again on its own update.
        /// </summary>
        public void UpdateDown()
        {
            PersonDownIndex = (int)this.Index;

            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                if (MainGame.Players[i].Index != this.Index)
                {
                    if (Vector2.Distance(MainGame.Players[i].Position, Position) < 80)
                    {
                        // AI teammates revive just by being within 80 units; humans must hold X or
                        // Space, and Space is read from the shared keyboard so any nearby human
                        // can use it.
                        if (MainGame.Players[i].AI || MainGame.Players[i].IsButtonDown(Buttons.X) || MainGame.Players[i].IsKeyDown(Keys.Space))
                        {
                            PlayerDown = false;
                            SpeakingCount = 300;
                            PersonDownIndex = 5;
                            this.ChangeWeapon(WeaponManager.WeaponType.machineGun);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Starts a 300-frame sauced spell and spawns a flood of fat people through the manager for
        /// the current mode.
        /// </summary>
        public void Sauce()
        {
            Sauced = true;
            MainGame.sauceExplosionManger.AddPartExplosion(Position);
            SaucedIndex = (int)this.Index;
            if (Game1.GameHelper.Survivial)
                MainGame.FatManager.AddSurvivalFlood(false);
            else
            MainGame.FatManager.AddFlood(false);
            Notification.AddNote(Name + " Was Sauced", Color.Red);
            SauceCount = 0;
        }
        public void UpdateSauce()
        {
            // The post-increment passes 300 on the 302nd call, so the spell lasts 302 updates
            // before Sauced clears.
            if (SauceCount++ > 300)
            {
                Sauced = false;
                SaucedIndex = 5;
            }
        }
        /// <summary>
        /// Passes muzzle and direction by reference to the emitter and copies back where the flame
        /// stream ends.
        /// </summary>
        public void UpdateFlameThrower(GameTime gameTime)
        {
            FlameEmitter.Update(MainGame.particleManager.content, gameTime, ref this.MuzzlePosition, ref this.DesiredDirection);
            FlameThrowerTargetPosition = FlameEmitter.TargetPosition;
        }
        /// <summary>
        /// Picks a nearest fat person within 500 units, then steers in priority: stay within 350 of
        /// the followed human, otherwise fight or seek a free turret; if someone is down, go to
        /// them instead. Last it aims at the target or, with none, wanders or seeks a power-up.
        /// </summary>
        void UpdateAI()
        {
            Firing = false;
            closestZombieDistance = 500;
            closestZombieIndex = -1;

            for (int i = 0; i < MainGame.FatManager.FatPeople.Count; i++)
            {
                ZombieDistance = Vector2.Distance(this.Position, MainGame.FatManager.FatPeople[i].Position);
                if (ZombieDistance < closestZombieDistance)
                {
                    closestZombieDistance = ZombieDistance;
                    closestZombieIndex = i;
                }
            }
            // Nobody is down, so following the human takes priority over fighting.
            if (PersonDownIndex == 5)
            {






                DistToPlayer = Vector2.Distance(MainGame.Players[NonAIIndex].Position, Position);
                if (DistToPlayer > MinPlayerDistance)
                {
                    // Holding RandomMovementCount at 50 keeps the wander logic below from
                    // replacing this follow direction until 50 frames after catching up.
                    RandomMovementCount = 50;
                    Direction = MainGame.Players[NonAIIndex].Position - this.Position;
                    Direction.Normalize();
                    // The longer the AI stays far behind, the harder it pushes: normal speed for
                    // about the first 100 frames, 1.5x up to 200, then 2x plus a 4-unit vertical
                    // nudge each frame to slide around obstacles.
                    if (PlayerAtMaxDistanceCount++ > 200)
                    {
                        if (TryUp)
                        {
                            DesiredPosition.Y -= 4;
                            Direction *= Speed * 2;
                        }
                        else
                        {
                            DesiredPosition.Y += 4;
                            Direction *= Speed * 2;
                        }
                    }
                    else if (PlayerAtMaxDistanceCount > 100)
                    {
                        Direction *= Speed * 1.5f;
                    }
                    else
                    {
                        Direction *= Speed;
                    }



                    // Only counts while far behind, so the vertical nudge flips between up and
                    // down roughly every 500 such frames.
                    if (SwitchDirectionCound++ > 500)
                    {
                        TryUp = !TryUp;
                        SwitchDirectionCound = 0;
                    }




                }
                else if (closestZombieIndex != -1)
                {
                    Firing = true;
                    PlayerAtMaxDistanceCount = 0;
                    // With a turret near, the AI heads for the first turret in the list that
                    // nobody is using, ignoring the zombie for movement.
                    if (TurretClose)
                    {
                        for (int i = 0; i < MainGame.background.iObjects.Count; i++)
                        {
                            if (MainGame.background.iObjects[i].turret)
                            {
                                if (!MainGame.background.iObjects[i].SomeOneInTurret)
                                {
                                    Direction = MainGame.background.iObjects[i].Position - this.Position;
                                    Direction.Normalize();
                                    Direction *= Speed;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {

                        // Since the nearest distance is capped at 500, the AI closes in only on a
                        // zombie 350 to 500 away and backs off from anything closer.
                        if (closestZombieDistance > MinPlayerDistance)
                        {
                            if (closestZombieIndex != -1)
                            {
                                this.Direction = MainGame.FatManager.FatPeople[closestZombieIndex].Position - this.Position;
                                Direction.Normalize();
                                Direction *= Speed;
                            }

                        }
                        else
                        {
                            if (closestZombieIndex != -1)
                            {
                                this.Direction = this.Position - MainGame.FatManager.FatPeople[closestZombieIndex].Position;
                                Direction.Normalize();
                                Direction *= Speed;
                            }
                        }
                    }
                }
                    
                else
                {
                    PlayerAtMaxDistanceCount = 0;
                    if (TurretClose)
                    {
                        for (int i = 0; i < MainGame.background.iObjects.Count; i++)
                        {
                            if (MainGame.background.iObjects[i].turret)
                            {
                                if (!MainGame.background.iObjects[i].SomeOneInTurret)
                                {
                                    Direction = MainGame.background.iObjects[i].Position - this.Position;
                                    Direction.Normalize();
                                    Direction *= Speed;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A downed teammate makes the AI throw any pipe bomb it carries.
                if (this.HasPipeBomp)
                {
                    MainGame.weaponManager.FirePipeBomb(this);
                }
                PlayerAtMaxDistanceCount = 0;
                // When the downed player is this AI itself, Direction is left as it was; Update
                // does not move a downed player anyway.
                if (PersonDownIndex != (int)Index)
                {
                    // Goes to the downed teammate unless a zombie is within 150 units, in which
                    // case it backs away first.
                    if (closestZombieDistance > 150)
                    {
                        Direction = MainGame.Players[PersonDownIndex].Position - this.Position;
                        Direction.Normalize();
                        Direction *= Speed;
                    }
                    else
                    {
                        if (closestZombieIndex != -1)
                        {
                            this.Direction = this.Position - MainGame.FatManager.FatPeople[closestZombieIndex].Position;
                            Direction.Normalize();
                            Direction *= Speed;
                        }
                    }
                }
            }
            // A zombie within 500 always sets aim and firing, whatever the movement branch chose.
            if (closestZombieIndex != -1)
            {
                Firing = true;
                DesiredLookingDirection =  MainGame.FatManager.FatPeople[closestZombieIndex].Position-this.Position;
                DesiredLookingDirection.Normalize();
            }
            else
            {
                if (!TurretClose)
                {
                    // The power-up or random choice is made only when the counter runs out; the
                    // power-up branch leaves the counter negative, so the path to the power-up is
                    // recomputed every frame.
                    if (RandomMovementCount-- < 0)
                    {
                        powerUpIndex = -1;
                        // Only an AI on the machine gun hunts power-ups, taking the nearest within
                        // 800 and skipping pipe bombs if it already has one.
                        if (ActiveWeapon == WeaponManager.WeaponType.machineGun)
                        {
                            closestPowerUpDistance = 800;
                            for (int i = 0; i < MainGame.background.PowerUpds.Count; i++)
                            {
                                powerUpDistance =
                                    Vector2.Distance(MainGame.background.PowerUpds[i].Position, this.Position);
                                if (!HasPipeBomp || MainGame.background.PowerUpds[i].Type != PowerUps.PowerUpType.pipeBomb)
                                {
                                    if (powerUpDistance < closestPowerUpDistance)
                                    {
                                        closestPowerUpDistance = powerUpDistance;
                                        powerUpIndex = i;
                                    }
                                }

                            }
                        }
                        if (powerUpIndex == -1)
                        {
                            // When both random parts are zero the player stands still, as
                            // Normalize would yield NaN.
                            Direction = new Vector2(rand.Next(-100, 100) / 100f, rand.Next(-100, 100) / 100f);
                            if (Direction != Vector2.Zero) { Direction.Normalize(); }
                            // rand.Next(-100, 100) gives -100 to 99, so each part spans -1 to
                            // 0.99, and rand.Next(0, 3) makes the speed 0, 1 or 2.
                            Direction *= rand.Next(0, 3);
                            RandomMovementCount = rand.Next(25, 100);
                        }
                        else
                        {
                            Direction = MainGame.background.PowerUpds[powerUpIndex].Position - this.Position;
                            Direction.Normalize();
                            Direction *= Speed;
                        }
                    }
                    // With no target the AI faces where it walks; a zero Direction sets a zero
                    // look direction here.
                    this.DesiredLookingDirection = this.Direction;
                }
            }
        }
        /// <summary>
        /// Saves last frame's pad and keyboard states before reading new ones, which the edge tests
        /// in CheckInput need.
        /// </summary>
        public void UpdateInput()
        {
            LGPS = GPS;
            GPS = GamePad.GetState(Index);
            LKS=KS;
            KS = Keyboard.GetState();



            if (!AI)
            {
                // A disconnected pad pauses both the main and survival games.
                if (!GamePad.GetState(Index).IsConnected)
                {
                    MainGame.Paused = true;
                    SurvivalGame.Paused = true;
                }
            }
            // Back or Start pause only on the frame the button goes down, not while held.
            if (CheckInput(Buttons.Back) ||CheckInput(Buttons.Start))
            {
                
                    MainGame.Paused = true;
                    SurvivalGame.Paused = true;
                
            }
        }

        /// <summary>
        /// True only on the frame the button goes from up to down, comparing GPS with LGPS from the
        /// previous UpdateInput.
        /// </summary>
        public bool CheckInput(Buttons Button)
        {
            return (GPS.IsButtonDown(Button) && LGPS.IsButtonUp(Button));
        }
        /// <summary>
        /// Keyboard counterpart of the button edge test, comparing KS with LKS.
        /// </summary>
        public bool CheckInput(Keys Key)
        {
            return (KS.IsKeyDown(Key) && LKS.IsKeyUp(Key));
        }
        /// <summary>
        /// Level test rather than edge test, used by UpdateDown so a teammate can hold X to revive;
        /// it reads GPS, which UpdateInput refreshes only for humans.
        /// </summary>
        public bool IsButtonDown(Buttons Button)
        {
            return GPS.IsButtonDown(Button);
        }
        /// <summary>
        /// Reads KS, which comes from the one shared keyboard and is refreshed only in UpdateInput.
        /// </summary>
        public bool IsKeyDown(Keys Key)
        {
            return (KS.IsKeyDown(Key));
        }

    }
}
