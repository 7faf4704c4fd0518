/*
 * Base for screen transitions: every virtual member is an empty no-op, so subclasses override only
 * what they need.
 */
using Microsoft.Xna.Framework.Graphics;
using Avatar_Jetpack;

namespace Left4Donut
{
    public class BaseTransition
    {
        public virtual void Update() { }
        public virtual void Draw(SpriteBatch sprite) { }
        public virtual void Activate(GameScreen screen) { }
        public virtual void ActivateBack() { }
    }
}
