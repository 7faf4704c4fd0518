/*
 * Checks that convex hulls cast shadows away from a light, by reading single pixels after drawing.
 * The first test draws one hull's shadow onto a white offscreen target. The second runs the shadow
 * manager's lightmap pass and then its shadow pass onto the back buffer. That test swaps in its
 * own enemy list and restores it afterwards, so other tests in the "Game" collection keep the
 * level's list.
 */
using System.Collections.Generic;
using Avatar_Jetpack;
using DynamicShadows;
using Left4Donut;
using Left4Donut.Shadow;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class ShadowTests
    {
        GraphicsDevice device;

        public ShadowTests(GameFixture game)
        {
            // The fixture parameter makes sure the shared game exists before its device is taken.
            device = Game1.graphics.GraphicsDevice;
        }

        [Fact]
        public void AHullBetweenTheLightAndAPointShadowsItAndOneBesideItDoesNot()
        {
            LightSource light = new LightSource(ShadowManager.lightTexture, Color.White, 300, new Vector2(100, 100));
            Vector2[] square = { new Vector2(0, 0), new Vector2(0, 20), new Vector2(20, 20), new Vector2(20, 0) };

            // With the light at (100, 100), the hull at (190, 90) lies on the line to (300, 100),
            // so that point turns black; at (190, 300) it is off that line, and the point keeps
            // the white clear colour.
            Assert.Equal(Color.Black, PointAfterShadow(new ConvexHull(device, square, Color.Black, new Vector2(190, 90)), light, 300, 100));
            Assert.Equal(Color.White, PointAfterShadow(new ConvexHull(device, square, Color.Black, new Vector2(190, 300)), light, 300, 100));
        }

        [Fact]
        public void APlaceNoLightReachesIsDarkerAfterDrawShadowsThanALitOne()
        {
            MenuPlayer player = new MenuPlayer(PlayerIndex.One);
            player.light.Position = new Vector2(200, 200);
            FatPerson enemy = new FatPerson(Vector2.Zero, 1, FatPerson.FatPersonState.idle);
            enemy.cHull.Position = new Vector2(290, 190);
            List<Unit> enemies = MainGame.FatManager.FatPeople;
            // Only this enemy's hull casts a shadow; the finally block puts the old list back even
            // if drawing throws.
            MainGame.FatManager.FatPeople = new List<Unit> { enemy };
            try
            {
                MainGame.shadowManager.DrawLightmap(Game1.spriteBatch, new List<MenuPlayer> { player });
                // The shadow pass draws over a white back buffer, so any darkening shows as a
                // lower red channel below.
                device.Clear(Color.White);
                MainGame.shadowManager.DrawShadows(Game1.spriteBatch);
            }
            finally
            {
                MainGame.FatManager.FatPeople = enemies;
            }

            // Behind the enemy, and out of the light's reach.
            Assert.True(BackBuffer(400, 210).R < BackBuffer(200, 300).R);
            Assert.True(BackBuffer(1200, 700).R < BackBuffer(200, 300).R);
        }

        Color PointAfterShadow(ConvexHull hull, LightSource light, int x, int y)
        {
            // The size of the target bounds which pixels can be read, and the target is disposed
            // after one read.
            RenderTarget2D target = new RenderTarget2D(device, 1280, 720);
            device.SetRenderTarget(target);
            device.Clear(Color.White);
            hull.DrawShadows(light);
            // The target is unset before GetData reads it.
            device.SetRenderTarget(null);
            Color[] pixel = new Color[1];
            target.GetData(0, new Rectangle(x, y, 1, 1), pixel, 0, 1);
            target.Dispose();
            return pixel[0];
        }

        Color BackBuffer(int x, int y)
        {
            Color[] pixel = new Color[1];
            device.GetBackBufferData(new Rectangle(x, y, 1, 1), pixel, 0, 1);
            return pixel[0];
        }
    }
}
