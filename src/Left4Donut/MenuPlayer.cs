/*
 * Runs a player figure that aims and fires at the nearest fat person on its own. Each Update moves
 * its light to the figure's screen position, turns toward the current looking direction,
 * recomputes the muzzle point and then calls UpdateAI, which picks a new target from
 * MainGame.FatManager. Initilize, run by both constructors, chooses the sprite frames, ring,
 * starting weapon and light colour from the PlayerIndex. Draw renders ring, body and weapon
 * overlay, and UpdateFlameThrower feeds the muzzle point and direction to the flame emitter.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Avatar_Jetpack;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using DynamicShadows;

using Left4Donut.Shadow;


namespace Left4Donut
{
    public class MenuPlayer : Unit
    {
        #region Vars
        public PlayerIndex Index;

        public WeaponManager.WeaponType ActiveWeapon;

        // AI
        public int WeaponCount = 0;
        /// <summary>
        /// Only changes how fast the figure turns in Update; UpdateAI runs either way.
        /// </summary>
        public bool AI = false;
        public int NonAIIndex;

        #region Shooting

        /// <summary>
        /// The positional constructor replaces this with a seeded generator.
        /// </summary>
        Random rand = new Random();
        float DesiredRotation = 0;

        public Vector2 MuzzlePosition;

        #endregion

        /// <summary>
        /// Frames on the player sheet chosen per PlayerIndex: the body, the current weapon overlay,
        /// and the firing body frame 100 pixels below the body.
        /// </summary>
        public Rectangle
                       SourceRectangle, WeaponRectangle, FiringRectangle;

        /// <summary>
        /// Direction the figure is turning toward; UpdateAI sets it to the unit vector toward the
        /// chosen target.
        /// </summary>
        public Vector2 DesiredLookingDirection;

        public bool HasPipeBomp = false;
        public bool PlayerDown = false;

        public static int PersonDownIndex = 5;
        public static int SaucedIndex = 5;

        public int Kills = 0;

        public int Deaths = 0;

        public LightSource light;

        Rectangle RingRectangle;

        /// <summary>
        /// Sideways muzzle offset and its angle, rebuilt on every Update.
        /// </summary>
        public Vector2 Right = Vector2.Zero;
        public float RightRotation = 0;

        #endregion

        #region FlameThrower

        public ParticleEffects.ParticleEmitter FlameEmitter;
        public Vector2 FlameThrowerTargetPosition;

        #endregion

        /// <summary>
        /// Starts at a zero position and sets AI to false, so the figure turns in a single step.
        /// </summary>
        public MenuPlayer(PlayerIndex Index)
            : base(Vector2.Zero, Vector2.One)
        {
            AI = false;
            Initilize(Index);
        }
        
        /// <summary>
        /// Sets AI to true, so turning is eased. The seed is MainGame.Rand.Next(1000 * index); for
        /// PlayerIndex.One that bound is 0, so Next returns 0 and the seed is 0.
        /// </summary>
        public MenuPlayer(PlayerIndex Index, Vector2 Pos) : base(Pos, Vector2.One)
        {
            AI = true;
            NonAIIndex = 0;
            Initilize(Index);
            rand = new Random(MainGame.Rand.Next(1000 * (int)Index));
        }

        /// <summary>
        /// Resets the score counters and sets per-index visuals and the starting weapon. Body
        /// frames step 100 pixels across the sheet for players one to four, rings come from the
        /// four 64x64 quadrants of a 128x128 area, and the light uses radius 500 at the current
        /// position.
        /// </summary>
        public void Initilize(PlayerIndex Index)
        {
            Kills = 0;
            Deaths = 0;

            this.Index = Index;
            PlayerDown = false;
            Direction = new Vector2(.1f, .1f);
            DesiredPosition = Position;
            // MainGame.particleManager must exist before any MenuPlayer is created.
            FlameEmitter = new ParticleEffects.ParticleEmitter(MainGame.particleManager.content);
            switch (Index)
            {
                case PlayerIndex.One:
                    SourceRectangle = new Rectangle(0, 0, 50, 50);
                    FiringRectangle = SourceRectangle;
                    RingRectangle = new Rectangle(0, 0, 64, 64);
                    FiringRectangle.Y += 100;
                    ChangeWeapon(WeaponManager.WeaponType.machineGun);
                    light = new LightSource(ShadowManager.lightTexture, ShadowManager.lightRingTexture, GlobalResourceLibrary.P1LightColor, Color.LightYellow, 500, Position);
                    break;
                case PlayerIndex.Two:
                    RingRectangle = new Rectangle(64, 0, 64, 64);
                    SourceRectangle = new Rectangle(100, 0, 50, 50);
                    FiringRectangle = SourceRectangle;
                    FiringRectangle.Y += 100;
                    ChangeWeapon(WeaponManager.WeaponType.flamethrower);
                    light = new LightSource(ShadowManager.lightTexture, ShadowManager.lightRingTexture, GlobalResourceLibrary.P2LightColor, Color.Orange, 500, Position);
                    break;
                case PlayerIndex.Three:
                    ChangeWeapon(WeaponManager.WeaponType.rocket);
                    RingRectangle = new Rectangle(0, 64, 64, 64);
                    SourceRectangle = new Rectangle(200, 0, 50, 50);
                    FiringRectangle = SourceRectangle;
                    FiringRectangle.Y += 100;
                    light = new LightSource(ShadowManager.lightTexture, ShadowManager.lightRingTexture, GlobalResourceLibrary.P3LightColor, Color.Blue, 500, Position);
                    break;
                case PlayerIndex.Four:
                    ChangeWeapon(WeaponManager.WeaponType.shotgun);
                    RingRectangle = new Rectangle(64, 64, 64, 64);
                    SourceRectangle = new Rectangle(300, 0, 50, 50);
                    FiringRectangle = SourceRectangle;
                    FiringRectangle.Y += 100;
                    light = new LightSource(ShadowManager.lightTexture, ShadowManager.lightRingTexture, GlobalResourceLibrary.P4LightColor, Color.Green, 500, Position);
                    break;
            }

            // Centre of the 50x50 frame, so rotation turns the sprite about its middle.
            Origin = new Vector2(SourceRectangle.Width / 2, SourceRectangle.Height / 2);

            DesiredLookingDirection = DesiredDirection;
            Speed = 3.5f;
        }

        /// <summary>
        /// AI figures move 5 percent of the way toward the looking direction on each call, which
        /// eases the turn; others copy it in one step. The muzzle sits at 35 times DesiredDirection
        /// ahead of Position, plus a 15-unit offset at an angle 45 degrees below the facing angle.
        /// </summary>
        public override void Update(Camera cam)
        {
            // The light lives in screen space, so the camera position is subtracted.
            light.Position = Position - cam.Position;
            light.Rotation = Rotation;

            if (AI)
                DesiredDirection = Vector2.Lerp(DesiredDirection, DesiredLookingDirection, .05f);
            else
                DesiredDirection = Vector2.Lerp(DesiredDirection, DesiredLookingDirection, 1);

            Rotation = GetRotation(ref DesiredDirection);

                RightRotation = Rotation - MathHelper.PiOver4;
                Right = Vector2.Normalize(new Vector2((float)Math.Cos(RightRotation), (float)Math.Sin(RightRotation))) * 15;
                MuzzlePosition = Position + DesiredDirection * 35 + Right;
            

            UpdateAI();
        }

        /// <summary>
        /// Picks the weapon overlay frame for the new weapon; a type outside the listed cases keeps
        /// the previous frame.
        /// </summary>
        public void ChangeWeapon(WeaponManager.WeaponType weapon)
        {
            ActiveWeapon = weapon;
            switch (ActiveWeapon)
            {
                case WeaponManager.WeaponType.machineGun:
                    WeaponRectangle = WeaponManager.MGRectangle;
                    break;
                case WeaponManager.WeaponType.flamethrower:
                    WeaponRectangle = WeaponManager.FTRectangle;
                    break;
                case WeaponManager.WeaponType.laser:
                    WeaponRectangle = WeaponManager.LZRectangle;
                    break;
                case WeaponManager.WeaponType.shotgun:
                    WeaponRectangle = WeaponManager.SGRectangle;
                    break;
                case WeaponManager.WeaponType.rocket:
                    WeaponRectangle = WeaponManager.RLRectangle;
                    break;
                case WeaponManager.WeaponType.turret:
                    WeaponRectangle = WeaponManager.TurretRectangle;
                    break;
            }
        }

        /// <summary>
        /// The ring is drawn unrotated beneath the body. Body and weapon share Rotation plus half a
        /// turn and the centred Origin, and the body switches to the firing frame while Firing is
        /// set.
        /// </summary>
        public override void Draw(SpriteBatch sprite, Camera camera)
        {
            sprite.Draw(GlobalResourceLibrary.Rings, Position - camera.Position, RingRectangle, Color.White, 0f, WeaponManager.RingOrigin, 1f, SpriteEffects.None, 0f);
            sprite.Draw(GlobalResourceLibrary.PlayerImage, Position - camera.Position, (!Firing) ? SourceRectangle : FiringRectangle, Color.White, Rotation + MathHelper.Pi, Origin, 1f, SpriteEffects.None, 0);
            sprite.Draw(GlobalResourceLibrary.PlayerImage, Position - camera.Position, WeaponRectangle, Color.White, Rotation + MathHelper.Pi, Origin, 1f, SpriteEffects.None, 0);
        }

        #region Methods

        /// <summary>
        /// Should run after Update so the emitter uses this frame's muzzle point; the emitter's
        /// target is copied out for other code to read.
        /// </summary>
        public void UpdateFlameThrower(GameTime gameTime)
        {
            FlameEmitter.Update(MainGame.particleManager.content, gameTime, ref MuzzlePosition, ref DesiredDirection);
            FlameThrowerTargetPosition = FlameEmitter.TargetPosition;
        }

        #endregion

        #region AI

        public float ZombieDistance;

        int closestZombieIndex = 0;

        float MinZombieDistance = 100;

        float closestZombieDistance = 0;

        public bool Firing = false;

        /// <summary>
        /// Linear scan over every fat person, keeping the nearest one closer than 500 units; on
        /// ties the earliest index wins. With no one in range, the previous looking direction and
        /// Firing state are kept. Otherwise Firing is set and the figure looks at the target.
        /// </summary>
        private void UpdateAI()
        {
            closestZombieDistance = 500;
            closestZombieIndex = -1;

            for (int i = 0; i < MainGame.FatManager.FatPeople.Count; i++)
            {
                ZombieDistance = Vector2.Distance(Position, MainGame.FatManager.FatPeople[i].Position);

                if (ZombieDistance < closestZombieDistance)
                {
                    closestZombieDistance = ZombieDistance;
                    closestZombieIndex = i;
                }
            }

            
                if (closestZombieIndex != -1)
                {
                    Firing = true;
                    DesiredLookingDirection = Vector2.Subtract(MainGame.FatManager.FatPeople[closestZombieIndex].Position, Position);
                    DesiredLookingDirection.Normalize();
                }
        }

        #endregion
    }
}
