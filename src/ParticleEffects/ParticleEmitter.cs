/*
 * Emits and recycles a pool of up to 50 particles that follow a moving source. While Active, the
 * full Update overload adds at most one particle every 50 ms and revives finished particles at the
 * source. The short overload only advances existing particles, and Draw paints just the active
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace ParticleEffects
{
    public class ParticleEmitter
    {
        List<Particle> particle;
        public Vector2 v2Origin, v2Dir;
        uint iMaxParticles;
        public double dNextEmission;
        public bool Active = false;
        Vector2 inVelocty;
        public Vector2 TargetPosition;

        public ParticleEmitter(ContentManager Content)
        {
            v2Origin = Vector2.Zero;
            v2Dir = Vector2.One;
            particle = new List<Particle>(); 
            iMaxParticles = 50;
        }

        public void Update(GameTime gameTime)
        {
            foreach (Particle p in particle)
            {
                p.Update(gameTime);
            }
        }
        public void Update(ContentManager Content, GameTime gameTime, ref Vector2 DesiredPosition, ref Vector2 DesiredDirection)
        {
            inVelocty = DesiredDirection;
            inVelocty.Normalize();
            // The direction is normalised and scaled to speed 5, so TargetPosition lies 20 such
            // steps, or 100 units, ahead of the source.
            inVelocty *= 5;

            TargetPosition = DesiredPosition + inVelocty * 20;


            
             //Check if there is enough time passed to emit a new particle 
            if (gameTime.TotalGameTime.TotalMilliseconds > dNextEmission)
            {
                if (Active)
                {  
                    if (particle.Count < iMaxParticles)
                    {
                        //Create a new particle 
                        Particle p = new Particle(Content, gameTime, DesiredPosition, ref inVelocty);
                        particle.Add(p);
                    }
                } 
                // The next emission time advances even while inactive, so the 50 ms timer keeps
                // running whether or not particles are being emitted.
                dNextEmission = gameTime.TotalGameTime.TotalMilliseconds + 50;
            }

           
            //Loop through the particles 
            foreach (Particle p in particle)
            {
                //Update the particle 
                p.Update(gameTime);
                //Re use the not needed partiles 
                
                if (Active)
                {
                    // While Active, spent particles are reset to the current source and velocity
                    // rather than replaced, and since new ones are added only below 50, the list
                    // never grows past 50.
                    if (!p.Active)
                        p.Initialize(gameTime, ref DesiredPosition, ref inVelocty);
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch, Left4Donut.Camera cam)
        {
            //Loop through all the particles 
            foreach (Particle p in particle)
            {
                if (p.Active)
                {
                    //Draw the particle
                    p.Draw(spriteBatch, cam);
                }
            }
        }
    }
}
