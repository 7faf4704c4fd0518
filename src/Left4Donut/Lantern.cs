/*
 * Holds a world position and draws the shared lantern texture there, shifted into screen space by
 * the camera.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Left4Donut
{
    /// <summary>
    /// Scenery lantern drawn at its world position.
    /// </summary>
    public class Lantern
    {
        public Vector2 Position;

        public Lantern(Vector2 Position)
        {
            this.Position = Position;
        }

        public void Draw(SpriteBatch sprite, Camera camera)
        {
            // The texture's top-left corner goes at world minus camera: world (500, 300) with the
            // camera at (400, 200) draws it at (100, 100).
            sprite.Draw(GlobalResourceLibrary.Lantern, Position - camera.Position, Color.White);
        }
    }
}
