using Avatar_Jetpack;
using Left4Donut;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Player One's weapons in a level: shots, running out of a power-up, the cake bomb.
    /// </summary>
    [Collection("Game")]
    public class WeaponTests
    {
        GameFixture game;

        public WeaponTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void AShotThatReachesAnEnemyKillsItAndCreditsTheShooter()
        {
            Player shooter = StartStory();
            FatPerson enemy = AddEnemy(shooter.Position + new Vector2(250, 0), 0);
            int kills = shooter.Kills;

            Fire();
            game.Until(() => !MainGame.FatManager.FatPeople.Contains(enemy), 120);
            Assert.Equal(kills + 1, shooter.Kills);
        }

        [Fact]
        public void APowerUpWeaponRunsOutAndFallsBackToTheMachineGun()
        {
            Player player = StartStory();
            player.ChangeWeapon(WeaponManager.WeaponType.rocket);
            player.powerUpShotCount = 1;

            Fire();
            game.Until(() => player.ActiveWeapon == WeaponManager.WeaponType.machineGun);
            int count = player.powerUpShotCount;
            game.Frame(60);
            Assert.Equal(count, player.powerUpShotCount);
            Assert.Contains(MainGame.weaponManager.Shots, shot => shot.Type == WeaponManager.WeaponType.machineGun);
        }

        [Fact]
        public void ACakeBombDrawsTheEnemiesAndItsExplosionKillsThoseNearIt()
        {
            Player player = StartStory();
            player.HasPipeBomp = true;
            game.Press(Buttons.RightShoulder);
            Assert.False(player.HasPipeBomp);
            game.Frame(30);
            PipeBomb bomb = MainGame.weaponManager.PipeBombs[0];

            FatPerson near = AddEnemy(bomb.Position + new Vector2(0, 40), 10);
            FatPerson drawn = AddEnemy(bomb.Position + new Vector2(450, 0), 1000);
            game.Frame(120);
            Assert.True(Vector2.Distance(drawn.Position, bomb.Position) < 350);

            game.Until(() => MainGame.weaponManager.PipeBombs.Count == 0, 300);
            game.Frame();
            Assert.DoesNotContain(near, MainGame.FatManager.FatPeople);
            Assert.Equal(1, player.Kills);
        }

        /// <summary>
        /// A level entered from the menu, whose demo sets the players' bounds a level starts with.
        /// </summary>
        Player StartStory()
        {
            game.NewMenu();
            game.Frame();
            game.StartStory();
            game.Frame(58);
            return MainGame.Players[0];
        }

        /// <summary>
        /// An idle enemy, credited to player Four until a weapon says otherwise.
        /// </summary>
        FatPerson AddEnemy(Vector2 position, int health)
        {
            FatPerson enemy = new FatPerson(position, health, FatPerson.FatPersonState.idle);
            enemy.LastHitIndex = 3;
            MainGame.FatManager.FatPeople.Add(enemy);
            return enemy;
        }

        /// <summary>
        /// Holds the right stick to the right, which aims and fires.
        /// </summary>
        void Fire()
        {
            game.Pad.SetState(0, Vector2.Zero, new Vector2(1, 0));
        }
    }
}
