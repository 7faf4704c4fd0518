using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Left4Donut
{
    /// <summary>
    /// A pickup lying at Position. The sheet holds one cell per type, left to right in the order
    /// of PowerUpType.
    /// </summary>
    public class PowerUps
    {
        public enum PowerUpType
        {
            flamethrower,
            shotgun,
            rocket,
            pipeBomb,
        }

        public Vector2 Position;
        public PowerUpType Type;
        Rectangle SourceRectangle;
        Vector2 Origin;

        /// <summary>
        /// Every caller passes false for the last argument and nothing reads it.
        /// </summary>
        public PowerUps(Vector2 Position, PowerUpType Type, bool Flag)
        {
            this.Position = Position;
            this.Type = Type;
            int CellWidth = GlobalResourceLibrary.PowerUpSpriteSheet.Width / 4;
            SourceRectangle = new Rectangle((int)Type * CellWidth, 0, CellWidth, GlobalResourceLibrary.PowerUpSpriteSheet.Height);
            // Drawn centred on Position, the point the pickup distance is measured from.
            Origin = new Vector2(CellWidth / 2, GlobalResourceLibrary.PowerUpSpriteSheet.Height / 2);
        }

        public void Draw(SpriteBatch sprite, Camera camera)
        {
            sprite.Draw(GlobalResourceLibrary.PowerUpSpriteSheet, Position - camera.Position, SourceRectangle, Color.White, 0, Origin, 1, SpriteEffects.None, 0);
        }
    }
}
