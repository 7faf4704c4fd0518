/*
 * Loads the game's songs and weapon sound effects into static fields and exposes static methods
 * that play them. The constructor must run once before any of those methods, since they read the
 * fields it fills; it also starts the intro theme and sets MediaPlayer to repeat. The machine gun
 * gets one instance per player and the flamethrower one shared instance, and each is started only
 * when not already playing. Every other effect is fired with SoundEffect.Play on each call.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Avatar_Jetpack;
#endregion

namespace Left4Donut
{
    /// <summary>
    /// This class will load all of the sounds and control
    /// how and when everything plays.
    /// </summary>
    public class SoundManager
    {
        #region Weapon Sounds and Songs
        //Machine Gun
        static SoundEffect MachineGun;
        /// <summary>
        /// One instance per PlayerIndex, so four players can fire without cutting off each other's
        /// sound.
        /// </summary>
        static SoundEffectInstance[] MachineGunInstance;

        //ShotGun
        static SoundEffect Shotgun;

        static SoundEffect PowerUp;
        static SoundEffect Laser;

        static SoundEffect RocketLauncher;
        static SoundEffect FlameThrower;
        static SoundEffectInstance FlameThrowerInstance;

        static SoundEffect Explosion;
        static SoundEffect PipeBomb;

        public static Song MainTheme;
        public static Song IntroTheme;
        public static Song MenuTheme;
        #endregion

        public SoundManager(ContentManager Content)
        {
            IntroTheme = Content.Load<Song>("Sound/Preface");
            MenuTheme = Content.Load<Song>("Sound/MenuTheme");
            MediaPlayer.Play(IntroTheme);
            // IsRepeating is a MediaPlayer-wide setting, not tied to this one song.
            MediaPlayer.IsRepeating = true;

            MainTheme = Content.Load<Song>("Sound/Last Song of the Night");

            MachineGunInstance = new SoundEffectInstance[4];
            MachineGun = Content.Load<SoundEffect>("Sound/MachineGun1");
            Shotgun = Content.Load<SoundEffect>("Sound/Shotgun2");
            Laser = Content.Load<SoundEffect>("Sound/Laser");
            PowerUp = Content.Load<SoundEffect>("Sound/PowerUps");
            FlameThrower = Content.Load<SoundEffect>("Sound/Flamethrower");
            Explosion = Content.Load<SoundEffect>("Sound/Explosion");
            PipeBomb = Content.Load<SoundEffect>("Sound/PipeBombAlarmNew");
            RocketLauncher = Content.Load<SoundEffect>("Sound/Rocket");

            MachineGunInstance[0] = MachineGun.CreateInstance();
            MachineGunInstance[0].IsLooped = false;
            // weaponVol is a static field, so its .25 initializer has already run before this
            // constructor, even though it is declared below.
            MachineGunInstance[0].Volume = weaponVol;

            MachineGunInstance[1] = MachineGun.CreateInstance();
            MachineGunInstance[1].IsLooped = false;
            MachineGunInstance[1].Volume = weaponVol;

            MachineGunInstance[2] = MachineGun.CreateInstance();
            MachineGunInstance[2].IsLooped = false;
            MachineGunInstance[2].Volume = weaponVol;

            MachineGunInstance[3] = MachineGun.CreateInstance();
            MachineGunInstance[3].IsLooped = false;
            MachineGunInstance[3].Volume = weaponVol;

            FlameThrowerInstance = FlameThrower.CreateInstance();
            // The flamethrower instance keeps its default volume, unlike the machine-gun
            // instances.
            FlameThrowerInstance.IsLooped = false;
        }

        private static float weaponVol = .25f;

        #region Weapon Sounds
        public static void FireMachineGun(Player play)
        {
            // (int)play.Index maps PlayerIndex.One to Four onto slots 0 to 3; a call while that
            // slot is playing does nothing, so held fire plays back to back instead of stacking.
            if (MachineGunInstance[(int)play.Index].State != SoundState.Playing)
            {
                MachineGunInstance[(int)play.Index].Play();
            }
        }

        public static void FireFlameThrower()
        {
            if (FlameThrowerInstance.State != SoundState.Playing)
            {
                FlameThrowerInstance.Play();
            }
        }

        public static void LaunchPipeBomb()
        {
            // Plain Play starts a new sound on every call, so rapid calls overlap.
            PipeBomb.Play();
        }

        public static void GetPowerUp()
        {
            PowerUp.Play();
        }

        public static void FireShotgun()
        {
            // The arguments are volume, pitch and pan: half volume, no pitch shift, centred.
            Shotgun.Play(.5f, 0.0f, 0.0f);
        }

        public static void FireLaser()
        {
            // Plays at weaponVol, which is .25, centred and unshifted.
            Laser.Play(weaponVol, 0.0f, 0.0f);
        }

        public static void FireRocket()
        {
            RocketLauncher.Play(weaponVol, 0.0f, 0.0f);
        }

        public static void Explode()
        {
            Explosion.Play();
        }


        #endregion
    }
}
