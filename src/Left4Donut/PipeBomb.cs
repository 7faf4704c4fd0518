// PLACEHOLDER: to be written (issue 3)
using Microsoft.Xna.Framework;

namespace Left4Donut
{
    public class PipeBomb
    {
        public Vector2 Position;
    }
}
