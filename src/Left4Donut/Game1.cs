using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Avatar_Jetpack;
using Avatar_Jetpack.GameScreens.MenuScreens;
using AvatarHotDog;
using KiloWatt.Runtime.Support;
using Left4Donut.Screens;

namespace Left4Donut
{
    /// <summary>
    /// The game: loads the shared managers and every screen, then runs the screen stack and the
    /// fade each frame. Everything the screens share is static here.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Shared
        public static GraphicsDeviceManager graphics;
        public static SpriteBatch spriteBatch;
        public static Singleton GameHelper;
        public static bool EverythingLoaded = false;
        public static TaskPool multiThreading;
        public static HighScoreManager HSManager;
        public static Store TheStore;
        #endregion

        #region Screens
        public static IntroMovie introMovie;
        public static MainMenuScreen MainMenuScreen;
        public static SelectPlayerScreen sPlayerScreen;
        public static MainGame MainGameScreen;
        public static SurvivalGame survivalGame;
        public static StatsScreen stats;
        public static HighScoresScreen HSScreen;
        public static BuyScreen buyScreen;
        public static MusicScreen musicScreen;
        public static VelleVexScreen Dordatix;

        /// <summary>
        /// Drives the top of MenuScreen's stack; its Quit ends the game.
        /// </summary>
        MenuScreen Screens;
        FadeTransition Fade;
        bool TitleShown = false;
        #endregion

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Loads what the title screen needs and shows it; the rest loads once the title is up.
        /// </summary>
        protected override void LoadContent()
        {
            VirtualGamePad.AttachIfNoneConnected();

            spriteBatch = new SpriteBatch(GraphicsDevice);
            GameHelper = new Singleton();
            new GlobalResourceLibrary().Load(Content);
            new Notification(GlobalResourceLibrary.Font);
            new SoundManager(Content);
            Fade = new FadeTransition(Content);

            // The title screen fades the intro's characters.
            introMovie = new IntroMovie();
            introMovie.LoadContent(Content);
            IntroScreen intro = new IntroScreen();
            intro.LoadContent(Content);

            Screens = new MenuScreen();
            MenuScreen.ChangeScreen(intro);
        }

        void LoadScreens()
        {
            TheStore = new Store();
            HSManager = new HighScoreManager();
            HSManager.Initilize(this);
            multiThreading = new TaskPool();

            // MainGame first: the other screens use its static managers.
            MainGameScreen = new MainGame();
            MainGameScreen.LoadContent(Content);

            MainMenuScreen = new MainMenuScreen();
            MainMenuScreen.LoadContent(Content);
            sPlayerScreen = new SelectPlayerScreen();
            sPlayerScreen.LoadContent(Content);
            survivalGame = new SurvivalGame();
            survivalGame.LoadContent(Content);
            stats = new StatsScreen();
            stats.LoadContent(Content);
            HSScreen = new HighScoresScreen();
            HSScreen.LoadContent(Content);
            buyScreen = new BuyScreen();
            buyScreen.LoadContent(Content);
            musicScreen = new MusicScreen();
            musicScreen.LoadContent(Content);
            Dordatix = new VelleVexScreen();
            Dordatix.LoadContent(Content);

            EverythingLoaded = true;
        }

        protected override void Update(GameTime gameTime)
        {
            if (!EverythingLoaded && TitleShown)
                LoadScreens();

            VirtualGamePad.Update(Keyboard.GetState());
            GameHelper.Update();

            // The fade first, so a screen it brings in is updated before it is drawn.
            Fade.Update();
            Screens.Update(gameTime);
            if (Screens.Quit)
                Exit();

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            Screens.Draw(gameTime, spriteBatch);
            Fade.Draw(spriteBatch);
            TitleShown = true;

            base.Draw(gameTime);
        }
    }
}
