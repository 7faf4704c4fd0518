/*
 * Drives the shared game through its menu, credits, pause, stats, survival, buy-screen and exit
 * paths by pressing buttons on virtual pad One and stepping frames, then checks which screen ends
 * on top or which static flag changed. Every test runs on the one GameFixture of the "Game"
 * collection, so Game1's static screens, Guide.IsTrialMode and the pad carry over from one test to
 * the next. Tests that switch trial mode off or unplug the pad put them back in a finally block.
 * Each test first builds a known screen stack with NewMenu, StartStory, Show or StartSurvival,
 * because Show clears the stack and lets any running fade finish before stacking the screens asked
 * for.
 */
using System.Reflection;
using Avatar_Jetpack;
using Avatar_Jetpack.GameScreens.MenuScreens;
using Left4Donut;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The jobs the screens of the first commit do on their own: menu, credits, pause, stats,
    /// survival, the buy screen and the exit.
    /// </summary>
    [Collection("Game")]
    public class FlowTests
    {
        /// <summary>
        /// xUnit hands this same fixture instance to every class in the "Game" collection, so one
        /// started game serves all of them.
        /// </summary>
        GameFixture game;

        public FlowTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void MenuSelectionWrapsOpensTheEntryAndBackReturnsToTheIntroStory()
        {
            // NewMenu stacks a fresh menu with its first entry selected on top of the intro story,
            // so the presses below count from a known entry.
            game.NewMenu();
            game.Press(Buttons.DPadUp);      // wraps to Exit Game
            game.Press(Buttons.DPadDown);    // wraps back to Enter Epicness
            game.Press(Buttons.DPadDown);    // Survival Epicness: in trial it is sold on the buy screen
            game.Press(Buttons.A);
            // Other tests put Guide.IsTrialMode back to true, so here the Survival entry goes to
            // the buy screen; QuitMode stays false, unlike the Exit Game route through DPadUp and
            // A, where it is true.
            game.Await(Game1.buyScreen);
            Assert.False(BuyScreen.QuitMode);

            game.NewMenu();
            // Back on the menu returns to the intro story that NewMenu placed beneath it.
            game.Press(Buttons.Back);
            game.Await(Game1.introMovie);
        }

        [Fact]
        public void MusicCreditsOpenFromTheMenuAndBReturns()
        {
            // The menu instance is kept so that Await can check that B returns to this very
            // object.
            MainMenuScreen menu = game.NewMenu();
            // Three steps down from the first entry reach the fourth, the music credits.
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            game.Await(Game1.musicScreen);

            game.Press(Buttons.B);
            game.Await(menu);
        }

        [Fact]
        public void StartPausesALevelBResumesAndBackLeavesForTheLoseScreen()
        {
            // StartStory clears Survivial, sets MainGame.FirstRun and shows the level screen
            // alone, so the pause flag read below belongs to a new level.
            game.StartStory();
            game.Press(Buttons.Start);
            Assert.True(MainGame.Paused);
            game.Press(Buttons.B);
            Assert.False(MainGame.Paused);

            // Back is pressed while paused; in story mode it leaves the level for the stats
            // screen.
            game.Press(Buttons.Start);
            game.Press(Buttons.Back);
            game.Await(Game1.stats);
        }

        [Fact]
        public void BackLeavesAPausedSurvivalRoundForTheMenu()
        {
            StartSurvival();
            game.Press(Buttons.Start);
            Assert.True(SurvivalGame.Paused);
            game.Press(Buttons.Back);
            // Unlike story mode, Back from a paused survival round goes straight to the main menu.
            game.Await(Game1.MainMenuScreen);
        }

        [Fact]
        public void AControllerThatDisconnectsPausesTheLevel()
        {
            game.StartStory();
            try
            {
                // SDL reports the removal only once its events are pumped, which each Frame does
                // through Step, so two frames run before the check.
                game.Pad.Detach();
                game.Frame(2);
                Assert.True(MainGame.Paused);
            }
            finally
            {
                // The new pad must be stored in VirtualGamePad.One, because Press and Show reach
                // the pad through One; the finally block runs even when the assert fails, so later
                // tests still have a pad.
                VirtualGamePad.One = VirtualGamePad.Attach();
                game.Frame(2);
            }
        }

        [Fact]
        public void StatsScreenReturnsToTheMenuAfterALossAndStartsTheNextLevelAfterAWin()
        {
            game.StartStory();
            // The loss text is generated before the stats screen is shown, as the level would do
            // on a loss.
            Game1.stats.GenerateLoseText(MainGame.Players);
            game.Show(Game1.stats);
            game.Press(Buttons.A);
            game.Await(Game1.MainMenuScreen);

            game.StartStory();
            Game1.stats.GenerateWinText(MainGame.Players);
            // The level screen sits under the stats screen, so after the win A should bring that
            // level screen back on top.
            game.Show(Game1.MainGameScreen, Game1.stats);
            game.Press(Buttons.A);
            game.Await(Game1.MainGameScreen);
            // The win moves GameHelper.level to 2; Content.Load returns the cached texture for a
            // name it already loaded, so Assert.Same checks that the active background is exactly
            // Background2.
            Assert.Equal(2, Game1.GameHelper.level);
            Assert.Same(game.Game.Content.Load<Texture2D>("World/Background2"), BackgroundManager.ActiveBackground);
        }

        [Fact]
        public void YOnTheStatsScreenOpensTheHighScoresOutsideSurvival()
        {
            game.StartStory();
            Game1.stats.GenerateWinText(MainGame.Players);
            game.Show(Game1.stats);
            // StartStory cleared Survivial, so Y opens HSScreen here.
            game.Press(Buttons.Y);
            game.Await(Game1.HSScreen);
        }

        [Fact]
        public void SurvivalIsOfferedOutsideTrialAndARoundCountsTeamKillsUntilAllFourAreDown()
        {
            // With trial mode off, the Survival entry goes to player select instead of the buy
            // screen.
            Guide.IsTrialMode = false;
            try
            {
                game.NewMenu();
                game.Press(Buttons.DPadDown);
                game.Press(Buttons.A);
                game.Await(Game1.sPlayerScreen);
                Assert.True(Game1.GameHelper.Survivial);
                // As the start leaves it: never updated, so its round is not yet set up.
                Game1.survivalGame = new SurvivalGame();
                game.Press(Buttons.Start);
                game.Await(Game1.survivalGame, true);
            }
            finally
            {
                Guide.IsTrialMode = true;
            }

            // An enemy 2000 units below player one with health below zero should be counted as
            // killed on the next frame; KillCount is static and outlives tests, so the check
            // compares it against its value just before that frame.
            FatPerson enemy = new FatPerson(MainGame.Players[0].Position + new Vector2(0, 2000), 0, FatPerson.FatPersonState.idle);
            enemy.health = -1;
            MainGame.FatManager.FatPeople.Add(enemy);
            int kills = SurvivalGame.KillCount;
            game.Frame();
            Assert.Equal(kills + 1, SurvivalGame.KillCount);

            // Far apart, so no computer player revives another.
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                // Players land at x 700, 900, 1100 and 1300 on y 360, 200 apart.
                MainGame.Players[i].Position = MainGame.Players[i].DesiredPosition = new Vector2(700 + 200 * i, 360);
                MainGame.Players[i].PlayerDown = true;
            }
            game.Await(Game1.stats);
        }

        [Fact]
        public void SurvivalBoundsTheTeamByItsExtremesFloodsBesideTheCameraAndSpacesItsSumos()
        {
            Guide.IsTrialMode = false;
            try
            {
                StartSurvival();
                // Player one is the rearmost and highest, player two the foremost and lowest.
                Vector2[] at = { new Vector2(6000, 300), new Vector2(6300, 500), new Vector2(6100, 400), new Vector2(6200, 450) };
                for (int i = 0; i < MainGame.Players.Count; i++)
                    MainGame.Players[i].Position = MainGame.Players[i].DesiredPosition = at[i];
                // The bounds are first set to extremes, so the values read after one frame must
                // come from the team's positions.
                FatPersonManager.MinPlayerX = FatPersonManager.MinPlayerY = -100000;
                FatPersonManager.MaxPlayerX = FatPersonManager.MaxPlayerY = 1000000;
                game.Frame();
                // The foremost x is 6300 and the lowest y is 500, so the ranges expect bounds near
                // 6600 and 900, about 300 and 400 beyond those extremes, each within 30.
                Assert.InRange(FatPersonManager.MaxPlayerX, 6570, 6630);
                Assert.InRange(FatPersonManager.MaxPlayerY, 870, 930);

                // A flood comes in just off one side of the camera.
                MainGame.camera.Position = MainGame.camera.DesiredPosition;
                // The list is emptied first, so only units from the flood are checked below.
                MainGame.FatManager.FatPeople.Clear();
                MainGame.FatManager.AddSurvivalFlood(true);
                game.Frame(25);
                float x = MainGame.camera.Position.X;
                Assert.NotEmpty(MainGame.FatManager.FatPeople);
                // Every flood unit must lie between 500 left and 1800 right of the camera's X.
                Assert.All(MainGame.FatManager.FatPeople, unit => Assert.InRange(unit.Position.X, x - 500, x + 1800));

                // As after some thirty sumos, when the wait between them has shrunk to nothing.
                typeof(FatPersonManager).GetField("TankCountMax", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(MainGame.FatManager, 1);
                // TankCount is also reset through reflection, since both fields are private to
                // FatPersonManager.
                typeof(FatPersonManager).GetField("TankCount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(MainGame.FatManager, 0);
                MainGame.FatManager.FatPeople.Clear();
                game.Frame(120);
                // After 120 frames from an empty list, exactly one tank-type unit is expected.
                Assert.Single(MainGame.FatManager.FatPeople, unit => unit.sType == Unit.SpecialType.tank);
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void TheBuyScreenAsksForALiveProfileEndsTheGameInQuitModeAndBReturns()
        {
            MainMenuScreen menu = game.NewMenu();
            // DPadUp wraps to Exit Game, which in trial opens the buy screen in quit mode.
            game.Press(Buttons.DPadUp);
            game.Press(Buttons.A);
            game.Await(Game1.buyScreen);
            Assert.True(BuyScreen.QuitMode);

            // The title is cleared, so the assertion below sees only a box raised by X.
            Guide.LastMessageBoxTitle = null;
            game.Press(Buttons.X);
            Assert.Equal("Xbox LIVE Account Required", Guide.LastMessageBoxTitle);

            game.Press(Buttons.A);
            // TakeExit reads and clears the game's exit request and the Screens quit flag; the buy
            // screen's own Quit is cleared next, so later tests are not ended.
            Assert.True(game.Game.TakeExit());
            Game1.buyScreen.Quit = false;

            game.Press(Buttons.B);
            game.Await(menu);
        }

        [Fact]
        public void ExitGameOutsideTrialEndsTheGame()
        {
            Guide.IsTrialMode = false;
            try
            {
                game.NewMenu();
                game.Press(Buttons.DPadUp);
                game.Press(Buttons.A);
                // Outside trial, Exit Game asks the game to end directly, with no buy screen in
                // between.
                Assert.True(game.Game.TakeExit());
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        void StartSurvival()
        {
            // Survivial and SurvivalGame.FirstRun are set as a new round needs, then two frames
            // let the shown round run its first updates.
            Game1.GameHelper.Survivial = true;
            SurvivalGame.FirstRun = true;
            game.Show(Game1.survivalGame);
            game.Frame(2);
        }
    }
}
