// PLACEHOLDER: to be written (issue 4)
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Left4Donut
{
    public class PowerUps
    {
        public enum PowerUpType { flamethrower, shotgun, rocket, pipeBomb }
        public Vector2 Position;
        public PowerUpType Type;
        public PowerUps(Vector2 Position, PowerUpType Type, bool b) { this.Position = Position; this.Type = Type; }
        public void Draw(SpriteBatch sprite, Camera camera) { }
    }
}
