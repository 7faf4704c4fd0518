// PLACEHOLDER: to be written (issue 3)
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ParticleEffects
{
    public class SmokeEmitter
    {
        public bool Active;
        public SmokeEmitter(ContentManager Content) { }
        public void Update(ContentManager Content, GameTime gameTime, ref Vector2 pos, ref Vector2 dir) { }
        public void Update(GameTime gameTime) { }
        public void Draw(SpriteBatch sprite, Left4Donut.Camera cam) { }
    }
}
