using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Avatar_Jetpack;

namespace Left4Donut.Effects
{
    /// <summary>
    /// Fixed pool of explosion animations placed in the world. A request while every one is playing
    /// is dropped.
    /// </summary>
    public class SpriteEffectsManager
    {
        Texture2D ExplosionSheet;
        List<MovieInstance> Explosions = new List<MovieInstance>();

        /// <summary>
        /// Effects/Explosion is 4 columns by 4 rows of frames.
        /// </summary>
        public void LoadMovieInstances(ContentManager Content)
        {
            ExplosionSheet = Content.Load<Texture2D>("Effects/Explosion");
            for (int i = 0; i < 10; i++)
            {
                Explosions.Add(new MovieInstance(4, 4, ExplosionSheet, true));
            }
        }

        /// <summary>
        /// Plays an explosion centred on a world position; Scale 1 is 100 by 100.
        /// </summary>
        public void AddExplosion(Vector2 Position, float Scale)
        {
            for (int i = 0; i < Explosions.Count; i++)
            {
                if (Explosions[i].done)
                {
                    Explosions[i].Activate(ref Position, ref Scale);
                    return;
                }
            }
        }

        public void Update(GameTime gameTime, Camera camera)
        {
            for (int i = 0; i < Explosions.Count; i++)
            {
                if (!Explosions[i].done)
                {
                    // Moves the screen rectangle with the camera so the explosion stays in place in
                    // the world.
                    Explosions[i].Update(gameTime, ref camera.Position);
                }
            }
        }

        public void Draw(SpriteBatch sprite)
        {
            for (int i = 0; i < Explosions.Count; i++)
            {
                if (!Explosions[i].done)
                {
                    sprite.Draw(Explosions[i].Sprite, Explosions[i].destinationRect, Explosions[i].sourceRect, Color.White);
                }
            }
        }
    }
}
