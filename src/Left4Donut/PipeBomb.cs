using Microsoft.Xna.Framework;

namespace Left4Donut
{
    /// <summary>
    /// A thrown cake bomb: it slides to a stop, draws the enemies to it and goes off when Count
    /// runs out.
    /// </summary>
    public class PipeBomb
    {
        public Vector2 Position;
        public Vector2 Direction;
        public int Count;
        /// <summary>
        /// The thrower's index in MainGame.Players, credited with the kills.
        /// </summary>
        public int Owner;

        public PipeBomb(Vector2 Position, Vector2 Direction, int Count, int Owner)
        {
            this.Position = Position;
            this.Direction = Direction;
            this.Count = Count;
            this.Owner = Owner;
        }

        public void Update()
        {
            // The throw loses a tenth of its speed each frame, so it lies still within a second.
            Position += Direction;
            Direction *= .9f;
            Count--;
        }
    }
}
