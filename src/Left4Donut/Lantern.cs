// PLACEHOLDER: to be written (issue 4)
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Left4Donut
{
    public class Lantern
    {
        public Lantern(Vector2 Position) { }
        public void Draw(SpriteBatch sprite, Camera camera) { }
    }
}
