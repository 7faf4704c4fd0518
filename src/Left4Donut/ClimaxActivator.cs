// PLACEHOLDER: to be written (issue 4)
using Microsoft.Xna.Framework;

namespace Left4Donut
{
    public class ClimaxActivator : InteractiveObject
    {
        public ClimaxActivator(Vector2 Position) : base(Position, false) { }
    }
}
