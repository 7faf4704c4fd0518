/*
 * Checks the score table held by Game1.HSManager.hsc: saving from the stats screen, reading it
 * back through a new HighscoreComponent, trial mode, the friend count, scores arriving over the
 * session, and the multiThreading task pool. Each test runs on a fresh instance that xUnit
 * disposes afterwards, and Dispose puts trial mode, sign-ins and HighscoreComponent.Global back
 * for the shared game. Saved scores persist under the fixture's temporary storage root across
 * tests, so each test signs in a gamer of its own name.
 */
using System;
using System.Threading;
using Avatar_Jetpack;
using AvatarHotDog;
using Highscores;
using KiloWatt.Runtime.Support;
using Left4Donut;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Kills saved from the stats screen, the trial check, telling a friend, scores received from
    /// the session, and the task pool every frame uses.
    /// </summary>
    [Collection("Game")]
    public class HighscoreTests : IDisposable
    {
        GameFixture game;

        public HighscoreTests(GameFixture game)
        {
            this.game = game;
        }

        public void Dispose()
        {
            Guide.IsTrialMode = true;
            Gamer.SignedInGamers.SignOutAll();
            // Global is pointed back at the game's own component, in case a test's component took
            // its place.
            HighscoreComponent.Global = Game1.HSManager.hsc;
        }

        [Fact]
        public void KillsSavedWithYAreListedAndComeBackFromStorage()
        {
            // Saving happens only with trial off and a LIVE gamer signed in on pad One.
            Guide.IsTrialMode = false;
            SignIn("Scorer");
            ShowScoresAfterALevel(37);

            Assert.Equal(37, Best(Game1.HSManager.hsc, "Scorer").Score);
            // The second check reads the score back through a new component from storage, not from
            // memory.
            Assert.Equal(37, Best(Loaded(), "Scorer").Score);
        }

        [Fact]
        public void InTrialNothingIsSavedAndTheTrialBackgroundShows()
        {
            SignIn("Trier");
            ShowScoresAfterALevel(12);
            // Three drawn frames fill the back buffer with the high score screen before its
            // top-left pixel is read.
            game.Frame(3, true);

            // The name is used by this test alone, so a null result means nothing was saved for
            // it.
            Assert.Null(Best(Loaded(), "Trier"));
            Color[] pixel = new Color[1];
            Game1.graphics.GraphicsDevice.GetBackBufferData(new Rectangle(0, 0, 1, 1), pixel, 0, 1);
            Assert.Equal(new Color(140, 160, 40), pixel[0]);
        }

        [Fact]
        public void TellingAFriendCountsForALiveGamerOnThatPadAndTheNextSavedScoreCarriesIt()
        {
            Guide.IsTrialMode = false;
            HighScoreManager.NumFriendsTold = 0;
            // With no gamer signed in on pad One, the count stays at 0.
            Game1.TheStore.TellAFriend(PlayerIndex.One);
            Assert.Equal(0, HighScoreManager.NumFriendsTold);

            SignIn("Teller");
            Game1.TheStore.TellAFriend(PlayerIndex.One);
            Assert.Equal(1, HighScoreManager.NumFriendsTold);
            ShowScoresAfterALevel(21);
            // The saved score's Message holds the friend count of 1.
            Assert.Equal(1, Best(Game1.HSManager.hsc, "Teller").Message);
        }

        [Fact]
        public void AScoreFromTheSessionMergesOnceAsNotLocal()
        {
            Gamer.SignedInGamers.SignIn(new SignedInGamer("Host", PlayerIndex.One, true));
            HighscoreComponent hsc = Loaded();
            Highscore sent = new Highscore();
            sent.When = DateTime.Now;
            sent.Gamer = "Far";
            sent.Score = 9;
            PacketWriter writer = new PacketWriter();
            // The same score is sent twice over the component's session, and one Update receives
            // both.
            for (int i = 0; i < 2; i++)
            {
                sent.Write(writer);
                hsc.session_.LocalGamers[0].SendData(writer, SendDataOptions.Reliable);
            }
            hsc.Update();

            Highscore[] scores = new Highscore[100];
            int n = hsc.GetHighscores(scores);
            int found = 0;
            for (int i = 0; i < n; i++)
                if (scores[i].Gamer == "Far")
                {
                    found++;
                    Assert.False(scores[i].IsLocal);
                }
            // Exactly one entry for Far is expected, marked not local, so the repeated copy is not
            // added twice.
            Assert.Equal(1, found);
        }

        [Fact]
        public void AddTaskRunsTheFunctionOnAWorkerAndReportsItsException()
        {
            int thread = 0;
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // AddTask receives the work, a callback given the task and its exception, and null as
            // the third argument.
            Game1.multiThreading.AddTask(
                delegate { thread = Thread.CurrentThread.ManagedThreadId; throw new InvalidOperationException("failed"); },
                delegate(Task task, Exception ex) { error = ex; done.Set(); },
                null);

            // The callback runs on a worker, so the test waits up to five seconds for it before
            // reading the results.
            Assert.True(done.WaitOne(5000));
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, thread);
            Assert.Equal("failed", error.Message);
        }

        /// <summary>
        /// Signs the gamer in on pad One, with Xbox LIVE.
        /// </summary>
        static void SignIn(string gamer)
        {
            Gamer.SignedInGamers.SignIn(new SignedInGamer(gamer, PlayerIndex.One, true));
        }

        /// <summary>
        /// Gives player one kills and presses Y on the stats screen of a won level.
        /// </summary>
        void ShowScoresAfterALevel(int kills)
        {
            game.StartStory();
            MainGame.Players[0].Kills = kills;
            Game1.stats.GenerateWinText(MainGame.Players);
            game.Show(Game1.stats);
            game.Press(Buttons.Y);
            game.Await(Game1.HSScreen);
        }

        /// <summary>
        /// A new component, as after a restart, once it has read the saved table.
        /// </summary>
        HighscoreComponent Loaded()
        {
            HighscoreComponent hsc = new HighscoreComponent(game.Game, null, "Left4Donut");
            // Both flags are set directly, so a single Update opens storage and reads the saved
            // table.
            hsc.GoodToGetStorage = true;
            hsc.userWantsToLoad_ = true;
            hsc.Update();
            Assert.NotNull(hsc.storage_);
            return hsc;
        }

        /// <summary>
        /// The gamer's best score in the table, or null when there is none.
        /// </summary>
        static Highscore Best(HighscoreComponent hsc, string gamer)
        {
            Highscore[] scores = new Highscore[100];
            int n = hsc.GetHighscores(scores);
            // GetHighscores fills the array and returns how many entries it wrote; the first entry
            // with the gamer's name is returned.
            for (int i = 0; i < n; i++)
                if (scores[i].Gamer == gamer)
                    return scores[i];
            return null;
        }
    }
}
