// PLACEHOLDER: to be written (issue 3)
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Left4Donut.Effects
{
    public class SpriteEffectsManager
    {
        public void LoadMovieInstances(ContentManager Content) { }
        public void Update(GameTime gameTime, Camera camera) { }
        public void Draw(SpriteBatch sprite) { }
    }
}
