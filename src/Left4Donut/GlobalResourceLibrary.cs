/*
 * Holds the game's shared fonts, textures and per-player light colours in static fields, so any
 * class can reach them without passing references around. The texture and font fields stay null
 * until Load runs with a ContentManager, so it must be called before any drawing code reads them.
 * The colours are set at type initialisation and need no loading. Asset paths are relative to the
 * content root, and no field depends on another being loaded first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Left4Donut
{
    public class GlobalResourceLibrary
    {
        /// <summary>
        /// Static even though Load is an instance method: calling Load on any instance fills these
        /// for every user, and a second call simply reassigns them.
        /// </summary>
        public static SpriteFont Font;//lets get some fonts
        public static SpriteFont IntroFont;
        public static Texture2D PlayerImage;//now some images
        public static Texture2D EnemyImage;
        public static Texture2D Bullet;
        public static Texture2D DownTexture;
        public static Texture2D PowerUpSpriteSheet;
        public static Texture2D PipeBomb;
        public static Texture2D Lantern;
        public static Texture2D LaserTexture;
        public static Texture2D MissileTexture;
        public static Texture2D TurretBase;
        public static Texture2D TurretFull;
        public static Texture2D Climax;
        public static Texture2D ActivatedClimax;
        public static Texture2D BackArrow;
        public static Texture2D SafeHouse;
        public static Texture2D SpeechBalloon;
        public static Texture2D Rings;
        public static Texture2D Pause;
        public static Texture2D climaxLight;
        public static Texture2D SauceOverlay;
        public static Texture2D SurvivalBackground;

        #region//Light Color
        /// <summary>
        /// One RGB tint per player slot: P1 is plain white, P2 leans warm, P3 blue and P4 green.
        /// </summary>
        public static Color P1LightColor = new Color(255, 255, 255);
        public static Color P2LightColor = new Color(253, 227, 182);
        public static Color P3LightColor = new Color(182, 208, 253);
        public static Color P4LightColor = new Color(187, 253, 182);
        #endregion

        /// <summary>
        /// Each line goes through ContentManager.Load, which throws if an asset name is absent from
        /// the built content, leaving every field after the failing line unset.
        /// </summary>
        public void Load(ContentManager Content)
        {
            SurvivalBackground = Content.Load<Texture2D>("World/SurvialBackground");
            SauceOverlay = Content.Load<Texture2D>("World/Border");
            Pause = Content.Load<Texture2D>("World/Pause");
            Rings = Content.Load<Texture2D>("World/Rings");
            Lantern = Content.Load<Texture2D>("World/Lantern");
            SpeechBalloon = Content.Load<Texture2D>("World/SpeechBalloon");
            climaxLight = Content.Load<Texture2D>("Lights/climaxLight");
            BackArrow = Content.Load<Texture2D>("World/ArrowForward");
            SafeHouse = Content.Load<Texture2D>("World/SafeHouse");
            TurretBase = Content.Load<Texture2D>("World/Turret");
            TurretFull = Content.Load<Texture2D>("World/Turret2");
            // Climax and ActivatedClimax load the same asset name, so both hold the same image.
            Climax = Content.Load<Texture2D>("World/Wall");
            ActivatedClimax = Content.Load<Texture2D>("World/Wall");
            MissileTexture = Content.Load<Texture2D>("World/Rocket");
            PipeBomb = Content.Load<Texture2D>("World/PipeBomb");
            LaserTexture = Content.Load<Texture2D>("World/Lasershottexture");
            PowerUpSpriteSheet = Content.Load<Texture2D>("World/PowerUpSpriteSheet");
            DownTexture = Content.Load<Texture2D>("World/Down");
            PlayerImage = Content.Load<Texture2D>("World/PlayerSprites");//add some pictures
            EnemyImage = Content.Load<Texture2D>("World/Fatties");
            Font = Content.Load<SpriteFont>("General/Font");//add some font
            IntroFont = Content.Load<SpriteFont>("General/IntroFont");
            Bullet = Content.Load<Texture2D>("Weapons/Bullet");
        }
    }
}
