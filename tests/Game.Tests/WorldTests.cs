using System;
using System.Collections.Generic;
using Avatar_Jetpack;
using DynamicShadows;
using Left4Donut;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The first level as its map lays it out: pickups at x 3000 to 9000 and the climax activator
    /// at 15000, all at y 360, four turrets just past it at x 15100, and the safe house at 24000.
    /// </summary>
    [Collection("Game")]
    public class WorldTests
    {
        GameFixture game;

        public WorldTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void WalkingOverAPickupChangesTheWeaponAndTakesACakeBombOnlyWhenNoneIsHeld()
        {
            game.StartStory();
            Player player = MainGame.Players[0];
            Place(2900);
            game.Pad.SetState(0, new Vector2(1, 0), Vector2.Zero);
            game.Until(() => player.ActiveWeapon == WeaponManager.WeaponType.rocket);
            game.Pad.SetState(0, Vector2.Zero, Vector2.Zero);

            Place(9000);
            player.HasPipeBomp = true;
            game.Frame(2);
            PowerUps bomb = MainGame.background.PowerUpds.Find(p => p.Type == PowerUps.PowerUpType.pipeBomb);
            Assert.NotNull(bomb);

            player.HasPipeBomp = false;
            game.Frame();
            Assert.True(player.HasPipeBomp);
            Assert.DoesNotContain(bomb, MainGame.background.PowerUpds);
        }

        [Fact]
        public void ReachingTheActivatorStartsAHoldOutAtTheTurretThatEndsAndLiftsTheLimit()
        {
            game.StartStory();
            Place(14950);
            game.Frame(2);
            Assert.False(MainGame.FatManager.Climaxing);
            game.Pad.SetState(0, new Vector2(1, 0), Vector2.Zero);
            game.Until(() => MainGame.FatManager.Climaxing);
            Assert.Equal(16610f, FatPersonManager.MaxX);
            Assert.Contains(MainGame.background.Wall, MainGame.background.iObjects);

            // On into a turret for the hold-out; the enemies are cleared, as no weapon is tested here.
            bool manned = false;
            game.Until(() =>
            {
                MainGame.FatManager.FatPeople.Clear();
                manned |= MainGame.Players.Exists(p => p.inTurret);
                return !MainGame.FatManager.Climaxing;
            }, 4100);
            game.Pad.SetState(0, Vector2.Zero, Vector2.Zero);
            game.Frame();

            Assert.True(manned);
            Assert.True(MainGame.FatManager.ClimaxFinished);
            Assert.Equal(25550f, FatPersonManager.MaxX);
            Assert.DoesNotContain(MainGame.background.Wall, MainGame.background.iObjects);
        }

        [Fact]
        public void AllFourPastTheSafeHouseWinTheLevel()
        {
            game.StartStory();
            MainGame.FatManager.ClimaxFinished = true;
            Place(24200);
            game.Until(() =>
            {
                MainGame.FatManager.FatPeople.Clear();
                return game.Top == Game1.stats;
            });
            Assert.Equal(4, MainGame.numberInSafeZone);

            // Only a win leads on to the next level.
            game.Frame(40);
            game.Press(Buttons.A);
            game.Await(Game1.MainGameScreen);
            Assert.Equal(2, Game1.GameHelper.level);
            Assert.InRange(MainGame.Players[0].Position.X, 600, 800);
        }

        [Fact]
        public void ANewGameAfterOneLostFarRightStartsTheTeamAtTheLevelsStart()
        {
            game.StartStory();
            Place(21000);
            foreach (Player player in MainGame.Players)
                player.PlayerDown = true;
            game.Await(Game1.stats);
            game.Press(Buttons.A);
            game.Await(Game1.MainMenuScreen);

            game.Press(Buttons.A);
            game.Await(Game1.sPlayerScreen);
            game.Press(Buttons.Start);
            game.Await(Game1.MainGameScreen);
            game.Frame(20);
            Assert.InRange(MainGame.Players[0].Position.X, 600, 800);
            Assert.Same(Game1.MainGameScreen, game.Top);
        }

        [Fact]
        public void TheTeamIsBoundByItsRearmostAndForemostPlayersInAnyOrder()
        {
            game.StartStory();
            Place(1300);
            // Player one is now the rearmost, player two the foremost.
            MainGame.Players[0].Position = MainGame.Players[0].DesiredPosition = new Vector2(1000, 360);
            game.Frame();
            Assert.InRange(FatPersonManager.MaxPlayerX, 1570, 1630);
            Assert.InRange(FatPersonManager.MinPlayerX, 130, 190);
        }

        [Fact]
        public void AnEnemyDownsAPlayerOnceAndTwoInOnePlacePartWays()
        {
            game.StartStory();
            Place(1000);
            Player player = MainGame.Players[0];
            int deaths = player.Deaths;
            List<Unit> enemies = MainGame.FatManager.FatPeople;
            enemies.Add(new FatPerson(player.Position + new Vector2(10, 0), 1000, FatPerson.FatPersonState.idle));
            enemies.Add(new FatPerson(new Vector2(1600, 600), 1000, FatPerson.FatPersonState.idle));
            enemies.Add(new FatPerson(new Vector2(1600, 600), 1000, FatPerson.FatPersonState.idle));
            game.Frame(10);
            Assert.True(player.PlayerDown);
            Assert.Equal(deaths + 1, player.Deaths);
            Assert.DoesNotContain(enemies, unit => float.IsNaN(unit.Position.X));
        }

        [Fact]
        public void ThePlayersLightsFollowTheLevelsThemeThroughItsLullsAndPeaks()
        {
            game.StartStory();
            LightSource light = MainGame.Players[0].light;
            PlayFrom(50, () => MainGame.ActiveMusicState == MainGame.LightMusicState.reg2 && light.Range >= 500);
            PlayFrom(110, () => MainGame.ActiveMusicState == MainGame.LightMusicState.lull2 && light.Range <= 300);
        }

        /// <summary>
        /// Plays the level's theme from the given second and runs drawn frames until the condition
        /// holds. The song streams on a thread of its own, which can lose a play that comes right
        /// after another, so the play is made again after each 60 frames.
        /// </summary>
        void PlayFrom(double seconds, Func<bool> condition)
        {
            for (int i = 0; i < 5 && !condition(); i++)
            {
                MediaPlayer.Play(SoundManager.MainTheme, TimeSpan.FromSeconds(seconds));
                for (int frame = 0; frame < 60 && !condition(); frame++)
                    game.Frame(1, true);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// Puts player one at (x, 360) with the others just behind, the camera on them, the
        /// player limits open and no enemies about or to come from the map.
        /// </summary>
        void Place(float x)
        {
            for (int i = 0; i < MainGame.Players.Count; i++)
            {
                Player player = MainGame.Players[i];
                player.Position = player.DesiredPosition = new Vector2(x - 40 * i, i == 0 ? 360 : 120 * i);
            }
            MainGame.camera.Position = MainGame.camera.DesiredPosition = new Vector2(x - 640, 0);
            FatPersonManager.MinPlayerX = 50;
            FatPersonManager.MaxPlayerX = 25500;
            MainGame.FatManager.FatPeople.Clear();
            foreach (GridObjectManager tile in MainGame.background.WorldObjectTiles)
                tile.FatPeopleAccountedFor = true;
        }
    }
}
