using System;
using System.Reflection;
using Avatar_Jetpack;
using Avatar_Jetpack.GameScreens.MenuScreens;
using Left4Donut;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// The real game, started once for every test: Game1 loads everything in its first frame, then
    /// the tests step it at 60 frames a second and press buttons on the virtual pad One.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public TestGame Game;
        public GameScreen StartScreen;
        public bool LoadedBeforeTitle;
        public string StorageRoot = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

        public GameFixture()
        {
            Environment.SetEnvironmentVariable("GAME_STORAGE_ROOT", StorageRoot);
            Game = new TestGame();
            Game.RunOneFrame();
            StartScreen = MenuScreen.MenuScreenStack.Peek();
            LoadedBeforeTitle = Game1.EverythingLoaded;
            VirtualGamePad.FromKeyboard = false;
            Frame();
        }

        public VirtualGamePad Pad { get { return VirtualGamePad.One; } }

        public GameScreen Top { get { return MenuScreen.MenuScreenStack.Peek(); } }

        /// <summary>
        /// Runs frames as the game loop does: SDL's events (pads coming and going), update, draw.
        /// </summary>
        public void Frame(int count = 1, bool draw = false)
        {
            for (int i = 0; i < count; i++)
                Game.Step(draw);
        }

        /// <summary>
        /// Holds the buttons for one frame, then lets go for one.
        /// </summary>
        public void Press(Buttons buttons, VirtualGamePad pad = null)
        {
            pad = pad ?? Pad;
            pad.SetState(buttons, Vector2.Zero, Vector2.Zero);
            Frame();
            pad.SetState(0, Vector2.Zero, Vector2.Zero);
            Frame();
        }

        /// <summary>
        /// Runs frames until the condition holds, failing after max frames.
        /// </summary>
        public void Until(Func<bool> condition, int max = 200, bool draw = false)
        {
            for (int i = 0; i < max && !condition(); i++)
                Frame(1, draw);
            Assert.True(condition(), "not reached in " + max + " frames");
        }

        /// <summary>
        /// Runs frames until the screen is on top and the fade into it has ended, drawing them if
        /// asked, as the game loop does where a screen is entered.
        /// </summary>
        public void Await(GameScreen screen, bool draw = false)
        {
            Until(() => Top == screen, 200, draw);
            Frame(40, draw);
        }

        /// <summary>
        /// Lets any fade finish, then stacks the screens, the last on top.
        /// </summary>
        public void Show(params GameScreen[] screens)
        {
            Pad.SetState(0, Vector2.Zero, Vector2.Zero);
            MenuScreen.MenuScreenStack.Clear();
            MenuScreen.ChangeScreen(new GameScreen());
            Frame(80);
            MenuScreen.MenuScreenStack.Clear();
            foreach (GameScreen screen in screens)
                MenuScreen.ChangeScreen(screen);
        }

        /// <summary>
        /// A main menu of its own (the first entry selected) on top of the intro story.
        /// </summary>
        public MainMenuScreen NewMenu()
        {
            MainMenuScreen menu = new MainMenuScreen();
            menu.LoadContent(Game.Content);
            Show(Game1.introMovie, menu);
            return menu;
        }

        /// <summary>
        /// Starts the story mode afresh, as the player select does, and runs its first frames.
        /// </summary>
        public void StartStory()
        {
            Game1.GameHelper.Survivial = false;
            MainGame.FirstRun = true;
            Show(Game1.MainGameScreen);
            Frame(2);
        }

        /// <summary>
        /// The game is left for the process's end to close: disposing it closes the X display,
        /// which can hang while Mesa's software renderer joins its threads (seen under Xvfb).
        /// </summary>
        public void Dispose()
        {
            if (System.IO.Directory.Exists(StorageRoot))
                System.IO.Directory.Delete(StorageRoot, true);
        }
    }

    public class TestGame : Game1
    {
        static readonly FieldInfo PlatformField = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly FieldInfo ShouldExitField = typeof(Microsoft.Xna.Framework.Game).GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly FieldInfo ScreensField = typeof(Game1).GetField("Screens", BindingFlags.NonPublic | BindingFlags.Instance);

        GameTime time = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));

        /// <summary>
        /// One frame of the game loop with a steady 1/60 s clock.
        /// </summary>
        public void Step(bool draw)
        {
            object platform = PlatformField.GetValue(this);
            platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(platform, null);
            time = new GameTime(time.TotalGameTime + time.ElapsedGameTime, time.ElapsedGameTime);
            Update(time);
            if (draw)
                Draw(time);
        }

        /// <summary>
        /// Whether the game asked to end; clears the request so the next test starts afresh.
        /// </summary>
        public bool TakeExit()
        {
            bool exit = (bool)ShouldExitField.GetValue(this);
            ShouldExitField.SetValue(this, false);
            ((GameScreen)ScreensField.GetValue(this)).Quit = false;
            return exit;
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
