using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Avatar_Jetpack;

namespace Left4Donut
{
    /// <summary>
    /// Fires every player's weapon and owns the shots and cake bombs in flight: moves them, hits the
    /// enemies with them and draws them.
    /// </summary>
    public class WeaponManager
    {
        public enum WeaponType { machineGun, flamethrower, laser, shotgun, rocket, turret }

        #region Sprite cells
        /// <summary>
        /// Weapon cells of World/PlayerSprites: the 50x50 row at y 50, which the players' own cells
        /// leave free. Drawn over the player with its origin, so the same size as a player cell.
        /// </summary>
        public static Rectangle MGRectangle = new Rectangle(0, 50, 50, 50);
        public static Rectangle FTRectangle = new Rectangle(50, 50, 50, 50);
        public static Rectangle LZRectangle = new Rectangle(100, 50, 50, 50);
        public static Rectangle SGRectangle = new Rectangle(150, 50, 50, 50);
        public static Rectangle RLRectangle = new Rectangle(200, 50, 50, 50);
        public static Rectangle TurretRectangle = new Rectangle(250, 50, 50, 50);
        public static Rectangle PBRectangle = new Rectangle(300, 50, 50, 50);
        /// <summary>
        /// Centre of a 64x64 ring cell of World/Rings and of a 50x50 cake bomb cell.
        /// </summary>
        public static Vector2 RingOrigin = new Vector2(32, 32);
        public static Vector2 PBOrigin = new Vector2(25, 25);
        #endregion

        #region Constants
        /// <summary>
        /// Frames between shots and damage per hit, in WeaponType order. The flamethrower burns every
        /// frame, and the rocket's damage is its explosion's. The turrets hold the hold-out: one shot
        /// fells a plain enemy there (health 7 on level 1, 8 on level 2), two or three a special.
        /// </summary>
        public static int[] FireInterval = { 6, 0, 30, 40, 50, 2 };
        public static int[] Damage = { 2, 1, 20, 3, 0, 10 };
        public const float ShotSpeed = 20f;
        public const float RocketSpeed = 10f;
        public const float ThrowSpeed = 15f;
        /// <summary>
        /// A shot hits a unit within HitRadius of its centre.
        /// </summary>
        public const float HitRadius = 35f;
        public const float FlameRadius = 75f;
        public const float ExplosionRadius = 150f;
        public const int ExplosionDamage = 50;
        public const float ShotgunSpread = .1f;
        /// <summary>
        /// Frames a shot flies and a cake bomb waits before it goes off.
        /// </summary>
        public const int ShotLife = 90;
        public const int PipeBombTime = 240;
        #endregion

        /// <summary>
        /// A shot in flight. Owner is the shooter's index in MainGame.Players.
        /// </summary>
        public class Shot
        {
            public Vector2 Position;
            public Vector2 Direction;
            public WeaponType Type;
            public int Owner;
            public int Count;
        }

        public List<Shot> Shots = new List<Shot>();
        public List<PipeBomb> PipeBombs = new List<PipeBomb>();

        /// <summary>
        /// Frames each player still waits before the next shot, by player index.
        /// </summary>
        int[] ShotCount = new int[4];

        #region Update
        public void Update(GameTime gameTime, Camera camera)
        {
            UpdateShots(gameTime, camera, true);
            UpdatePipeBombs();
        }

        /// <summary>
        /// Survival has no walls, so shots only end off screen, at a unit or after their time.
        /// </summary>
        public void UpdateSurvival(GameTime gameTime, Camera camera)
        {
            UpdateShots(gameTime, camera, false);
            UpdatePipeBombs();
        }

        void UpdateShots(GameTime gameTime, Camera camera, bool Walls)
        {
            for (int i = Shots.Count - 1; i >= 0; i--)
            {
                Shot shot = Shots[i];
                shot.Position += shot.Direction;
                if (shot.Type == WeaponType.rocket)
                {
                    MainGame.particleManager.Update(gameTime, ref shot.Position, ref shot.Direction);
                }

                if (Walls && HitsWall(shot.Position))
                {
                    if (shot.Type == WeaponType.rocket)
                        Explode(shot.Position, shot.Owner);
                    Shots.RemoveAt(i);
                }
                else if (shot.Count-- < 0 || !OnScreen(shot.Position, camera))
                {
                    Shots.RemoveAt(i);
                }
            }
        }

        void UpdatePipeBombs()
        {
            for (int i = PipeBombs.Count - 1; i >= 0; i--)
            {
                PipeBombs[i].Update();
                if (PipeBombs[i].Count < 0)
                {
                    Explode(PipeBombs[i].Position, PipeBombs[i].Owner);
                    PipeBombs.RemoveAt(i);
                }
            }
        }

        bool OnScreen(Vector2 Position, Camera camera)
        {
            Position -= camera.Position;
            return Position.X > 0 && Position.X < 1280 && Position.Y > 0 && Position.Y < 720;
        }

        /// <summary>
        /// The story map is read only inside its bounds: the camera can show a little past them.
        /// </summary>
        bool HitsWall(Vector2 Position)
        {
            if (Position.X < 0 || Position.Y < 0 || Position.X >= MainGame.background.DataMap.GetLength(0) * 10 || Position.Y >= MainGame.background.DataMap.GetLength(1) * 10)
                return false;
            return MainGame.background.CheckCollision(ref Position);
        }
        #endregion

        #region Firing
        /// <summary>
        /// Fires while the player is Firing and up. Every weapon but the machine gun spends
        /// powerUpShotCount; Player.UpdateAmmo falls back to the machine gun once it is below zero.
        /// A human throws a held cake bomb with the right shoulder button.
        /// </summary>
        public void UpdateWeapons(GameTime gameTime, Player player)
        {
            if (!player.AI && player.HasPipeBomp && player.CheckInput(Buttons.RightShoulder))
            {
                FirePipeBomb(player);
            }

            player.FlameEmitter.Active = player.Firing && !player.PlayerDown && player.ActiveWeapon == WeaponType.flamethrower;
            if (!player.Firing || player.PlayerDown)
                return;

            if (player.FlameEmitter.Active)
            {
                player.UpdateFlameThrower(gameTime);
            }
            if (Fire(player.ActiveWeapon, player.MuzzlePosition, player.DesiredDirection, player.FlameThrowerTargetPosition, MainGame.Players.IndexOf(player)))
            {
                if (player.ActiveWeapon != WeaponType.machineGun)
                {
                    player.powerUpShotCount--;
                }
            }
        }

        /// <summary>
        /// The menu's demo: its players never run out. A menu player has no place in
        /// MainGame.Players, so its own index (0 to 3) stands in for one, as the menu's kill credit
        /// expects.
        /// </summary>
        public void UpdateWeapons(GameTime gameTime, MenuPlayer player)
        {
            player.FlameEmitter.Active = player.Firing && player.ActiveWeapon == WeaponType.flamethrower;
            if (!player.Firing)
                return;

            if (player.FlameEmitter.Active)
            {
                player.UpdateFlameThrower(gameTime);
            }
            Fire(player.ActiveWeapon, player.MuzzlePosition, player.DesiredDirection, player.FlameThrowerTargetPosition, (int)player.Index);
        }

        /// <summary>
        /// Fires one shot of the weapon if the owner's wait is over, and says whether it did.
        /// </summary>
        bool Fire(WeaponType weapon, Vector2 Muzzle, Vector2 Facing, Vector2 FlameTarget, int Owner)
        {
            if (ShotCount[Owner]-- > 0)
                return false;
            ShotCount[Owner] = FireInterval[(int)weapon];

            Facing.Normalize();
            switch (weapon)
            {
                case WeaponType.machineGun:
                    AddShot(weapon, Muzzle, Facing * ShotSpeed, Owner);
                    // The sound only reads the player's index, which the menu's players share.
                    SoundManager.FireMachineGun(MainGame.Players[Owner]);
                    break;
                case WeaponType.flamethrower:
                    Burn(FlameTarget, Owner);
                    SoundManager.FireFlameThrower();
                    break;
                case WeaponType.laser:
                    AddShot(weapon, Muzzle, Facing * ShotSpeed, Owner);
                    SoundManager.FireLaser();
                    break;
                case WeaponType.shotgun:
                    for (int i = -2; i <= 2; i++)
                    {
                        AddShot(weapon, Muzzle, Vector2.Transform(Facing, Matrix.CreateRotationZ(i * ShotgunSpread)) * ShotSpeed, Owner);
                    }
                    SoundManager.FireShotgun();
                    break;
                case WeaponType.rocket:
                    AddShot(weapon, Muzzle, Facing * RocketSpeed, Owner);
                    SoundManager.FireRocket();
                    break;
                case WeaponType.turret:
                    AddShot(weapon, Muzzle, Facing * ShotSpeed, Owner);
                    SoundManager.FireMachineGun(MainGame.Players[Owner]);
                    break;
            }
            return true;
        }

        void AddShot(WeaponType weapon, Vector2 Position, Vector2 Direction, int Owner)
        {
            Shot shot = new Shot();
            shot.Type = weapon;
            shot.Position = Position;
            shot.Direction = Direction;
            shot.Owner = Owner;
            shot.Count = ShotLife;
            Shots.Add(shot);
        }

        /// <summary>
        /// The flame hurts every enemy near the point it reaches.
        /// </summary>
        void Burn(Vector2 Target, int Owner)
        {
            for (int i = 0; i < MainGame.FatManager.FatPeople.Count; i++)
            {
                if (Vector2.Distance(MainGame.FatManager.FatPeople[i].Position, Target) < FlameRadius)
                {
                    MainGame.FatManager.FatPeople[i].health -= Damage[(int)WeaponType.flamethrower];
                    MainGame.FatManager.FatPeople[i].LastHitIndex = Owner;
                }
            }
        }

        /// <summary>
        /// Throws the held cake bomb the way the player faces.
        /// </summary>
        public void FirePipeBomb(Player player)
        {
            player.HasPipeBomp = false;
            Vector2 direction = player.DesiredDirection;
            direction.Normalize();
            PipeBombs.Add(new PipeBomb(player.MuzzlePosition, direction * ThrowSpeed, PipeBombTime, MainGame.Players.IndexOf(player)));
            SoundManager.LaunchPipeBomb();
        }

        /// <summary>
        /// Hurts every enemy within ExplosionRadius, bursts body parts and plays the explosion.
        /// </summary>
        void Explode(Vector2 Position, int Owner)
        {
            SoundManager.Explode();
            for (int i = 0; i < MainGame.FatManager.FatPeople.Count; i++)
            {
                if (Vector2.Distance(MainGame.FatManager.FatPeople[i].Position, Position) < ExplosionRadius)
                {
                    MainGame.FatManager.FatPeople[i].health -= ExplosionDamage;
                    MainGame.FatManager.FatPeople[i].LastHitIndex = Owner;
                }
            }
            MainGame.bPExplosionManger.AddPartExplosion(Position);
            // The animation spans the blast: scale 1 is 100 across.
            MainGame.spriteEffects.AddExplosion(Position, ExplosionRadius * 2 / 100f);
        }
        #endregion

        /// <summary>
        /// A shot within HitRadius of the unit is spent on it; a rocket explodes there instead.
        /// </summary>
        public void CheckCollision(Unit unit)
        {
            for (int i = Shots.Count - 1; i >= 0; i--)
            {
                if (Vector2.Distance(Shots[i].Position, unit.Position) < HitRadius)
                {
                    if (Shots[i].Type == WeaponType.rocket)
                    {
                        Explode(Shots[i].Position, Shots[i].Owner);
                    }
                    else
                    {
                        unit.health -= Damage[(int)Shots[i].Type];
                        unit.LastHitIndex = Shots[i].Owner;
                    }
                    Shots.RemoveAt(i);
                }
            }
        }

        public void Draw(SpriteBatch sprite, Camera camera)
        {
            Texture2D texture;
            for (int i = 0; i < Shots.Count; i++)
            {
                switch (Shots[i].Type)
                {
                    case WeaponType.laser:
                        texture = GlobalResourceLibrary.LaserTexture;
                        break;
                    case WeaponType.rocket:
                        texture = GlobalResourceLibrary.MissileTexture;
                        break;
                    default:
                        texture = GlobalResourceLibrary.Bullet;
                        break;
                }
                // Same angle as Unit.GetRotation: the art points up the screen.
                sprite.Draw(texture, Shots[i].Position - camera.Position, null, Color.White, (float)System.Math.Atan2(Shots[i].Direction.X, -Shots[i].Direction.Y), new Vector2(texture.Width / 2, texture.Height / 2), 1, SpriteEffects.None, 0);
            }
            for (int i = 0; i < PipeBombs.Count; i++)
            {
                sprite.Draw(GlobalResourceLibrary.PipeBomb, PipeBombs[i].Position - camera.Position, null, Color.White, 0, new Vector2(GlobalResourceLibrary.PipeBomb.Width / 2, GlobalResourceLibrary.PipeBomb.Height / 2), 1, SpriteEffects.None, 0);
            }
        }

        public void Reset()
        {
            Shots.Clear();
            PipeBombs.Clear();
        }
    }
}
