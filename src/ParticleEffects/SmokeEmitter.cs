using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace ParticleEffects
{
    /// <summary>
    /// Leaves smoke puffs behind whatever feeds it, holding at most 100, and reuses spent ones. One
    /// emitter is shared by every rocket in flight.
    /// </summary>
    public class SmokeEmitter
    {
        List<SmokeParticle> particle;
        uint iMaxParticles;
        public bool Active = false;
        Vector2 inVelocty;

        public SmokeEmitter(ContentManager Content)
        {
            particle = new List<SmokeParticle>();
            iMaxParticles = 100;
        }

        public void Update(GameTime gameTime)
        {
            foreach (SmokeParticle p in particle)
            {
                p.Update(gameTime);
            }
        }

        /// <summary>
        /// Each call leaves one puff at pos, drifting slowly back against dir. A spent puff is reused
        /// before a new one is made.
        /// </summary>
        public void Update(ContentManager Content, GameTime gameTime, ref Vector2 pos, ref Vector2 dir)
        {
            if (!Active)
                return;

            inVelocty = -dir;
            // A zero direction gives NaN here.
            inVelocty.Normalize();
            inVelocty *= .5f;

            foreach (SmokeParticle p in particle)
            {
                if (!p.Active)
                {
                    p.Initialize(gameTime, ref pos, ref inVelocty);
                    return;
                }
            }
            if (particle.Count < iMaxParticles)
            {
                particle.Add(new SmokeParticle(Content, gameTime, pos, ref inVelocty));
            }
        }

        public void Draw(SpriteBatch sprite, Left4Donut.Camera cam)
        {
            foreach (SmokeParticle p in particle)
            {
                if (p.Active)
                {
                    p.Draw(sprite, cam);
                }
            }
        }
    }
}
