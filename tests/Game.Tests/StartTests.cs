/*
 * Checks startup through the shared fixture. The start screen is the intro screen, and everything
 * is loaded though not before the title. The title stays on top through 30 drawn frames, then
 * gives way to the intro movie within a limit of 20.
 */
using Avatar_Jetpack;
using Left4Donut;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        GameFixture game;

        public StartTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void LoadsEverythingShowsTheTitleThenFadesIntoTheIntroStory()
        {
            Assert.IsType<IntroScreen>(game.StartScreen);
            Assert.False(game.LoadedBeforeTitle);
            Assert.True(Game1.EverythingLoaded);

            game.Show(game.StartScreen);
            game.Frame(30, true);
            Assert.Same(game.StartScreen, game.Top);
            game.Until(() => game.Top == Game1.introMovie, 20);
        }
    }
}
