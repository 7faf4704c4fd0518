/*
 * Exercises player select with a second attached virtual pad, the intro story's timed messages and
 * the gallery's screenshots, judging screens partly by what a drawn frame leaves in the back
 * buffer. Draw renders one frame and reads back a rectangle of it. WhiteText turns the story
 * text's area into a mask of pure white pixels, and ScreenShot names the screenshot whose top-left
 * pixel matches one sampled point of the gallery.
 */
using System;
using Avatar_Jetpack;
using Avatar_Jetpack.GameScreens.MenuScreens;
using Left4Donut;
using Left4Donut.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The player select, the intro story's text and the gallery.
    /// </summary>
    [Collection("Game")]
    public class ScreenTests
    {
        GameFixture game;

        public ScreenTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void PlayerSelectStartsTheChosenModeWithTheControllersThatJoined()
        {
            // The second pad is attached first, and two frames let SDL's events report it before
            // the menu is shown.
            VirtualGamePad two = VirtualGamePad.Attach();
            Guide.IsTrialMode = false;
            try
            {
                game.Frame(2);
                MainMenuScreen menu = game.NewMenu();
                game.Press(Buttons.A);
                game.Await(Game1.sPlayerScreen);
                game.Press(Buttons.B);
                game.Await(menu);

                game.Press(Buttons.A);
                game.Await(Game1.sPlayerScreen);
                // A on pad two joins player two, so Players[1] stops being computer-controlled.
                game.Press(Buttons.A, two);
                Assert.False(MainGame.Players[1].AI);
                game.Press(Buttons.Start, two);
                game.Await(Game1.MainGameScreen, true);
                Assert.Equal(PlayerIndex.Two, Game1.GameHelper.FirstPlayerIndex);
                // Start from pad two makes it the first player; players one and two are human,
                // three and four computer players.
                Assert.Equal(new bool[] { false, false, true, true }, AI());

                game.NewMenu();
                game.Press(Buttons.DPadDown);
                game.Press(Buttons.A);
                game.Await(Game1.sPlayerScreen);
                game.Press(Buttons.Start);
                game.Await(Game1.survivalGame);
                Assert.Equal(PlayerIndex.One, Game1.GameHelper.FirstPlayerIndex);
                // In survival only pad One's player is human, and player one is first.
                Assert.Equal(new bool[] { false, true, true, true }, AI());
            }
            finally
            {
                Guide.IsTrialMode = true;
                // Players two to four are set back to computer control and pad two is unplugged,
                // so later tests find only pad One.
                for (int i = 1; i < MainGame.Players.Count; i++)
                    MainGame.Players[i].AI = true;
                two.Detach();
                game.Frame(2);
            }
        }

        [Fact]
        public void TheIntroStoryShowsItsMessagesInTurnThenFadesToTheMenu()
        {
            IntroMovie.FirstRun = true;
            game.Show(Game1.introMovie);
            // At 60 frames a second, 200 frames is about 3.3 seconds, 330 more about 5.5; each
            // mask must contain white text, and the two masks must differ.
            game.Frame(200);
            bool[] first = WhiteText();
            game.Frame(330);
            bool[] second = WhiteText();
            Assert.Contains(true, first);
            Assert.Contains(true, second);
            Assert.NotEqual(first, second);

            // After 1000 further frames the story is still on top; the menu then has to arrive
            // within 200 frames.
            game.Frame(1000);
            Assert.Same(Game1.introMovie, game.Top);
            game.Until(() => game.Top == Game1.MainMenuScreen, 200);
        }

        [Fact]
        public void TheGalleryStepsThroughTheScreenshotsWrappingAndMovesBetweenEntries()
        {
            game.Show(Game1.MainMenuScreen, Game1.Dordatix);
            game.Frame(60);
            // The gallery opens on the entry's first screenshot; DPadUp wraps back to the third,
            // DPadDown returns to the first, and DPadLeft moves to the AB entry.
            Assert.Equal("Marketing/JPWSS1", ScreenShot("JPW"));
            game.Press(Buttons.DPadUp);
            Assert.Equal("Marketing/JPWSS3", ScreenShot("JPW"));
            game.Press(Buttons.DPadDown);
            Assert.Equal("Marketing/JPWSS1", ScreenShot("JPW"));
            game.Press(Buttons.DPadLeft);
            Assert.Equal("Marketing/ABSS1", ScreenShot("AB"));
        }

        bool[] AI()
        {
            bool[] ai = new bool[MainGame.Players.Count];
            for (int i = 0; i < ai.Length; i++)
                ai[i] = MainGame.Players[i].AI;
            return ai;
        }

        Color[] Draw(Rectangle area)
        {
            game.Frame(1, true);
            Color[] data = new Color[area.Width * area.Height];
            Game1.graphics.GraphicsDevice.GetBackBufferData(area, data, 0, data.Length);
            return data;
        }

        /// <summary>
        /// Which pixels of the text's place are drawn in the text's full white.
        /// </summary>
        bool[] WhiteText()
        {
            return Array.ConvertAll(Draw(new Rectangle(120, 450, 420, 100)), c => c == Color.White);
        }

        /// <summary>
        /// The name of the entry's screenshot whose flat colour the screenshot's place shows.
        /// </summary>
        string ScreenShot(string entry)
        {
            game.Frame(10);
            // One pixel at (340, 195) inside the screenshot's place is compared with each
            // screenshot's top-left pixel.
            Color shown = Draw(new Rectangle(340, 195, 1, 1))[0];
            for (int i = 1; i <= 3; i++)
            {
                string name = "Marketing/" + entry + "SS" + i;
                Color[] pixel = new Color[1];
                game.Game.Content.Load<Texture2D>(name).GetData(0, new Rectangle(0, 0, 1, 1), pixel, 0, 1);
                if (pixel[0] == shown)
                    return name;
            }
            // When no screenshot matches, the colour's text is returned, so a failed assert shows
            // what was drawn.
            return shown.ToString();
        }
    }
}
