/*
 * Simulates one gib from an explosion. The constructor picks a random cell of a body-part sprite
 * sheet, and Activate launches the part from an emitter point with a random velocity, spin and
 * pulse rate. Each Update then drifts, slows and pulses it, adding blood splatters to a list the
 * caller owns. Update and Draw only make sense after Activate has run.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Left4Donut;

namespace Avatar_Jetpack
{
    public class BodyPart
    {
        public Rectangle TextRec;
        public Vector2 Position, Velocity, Offset;
        public float Scale;
        public bool ScaleUp;
        public float ScaleSpeed, RotationSpeed;
        public bool Moving;
        public float Rotation;
        
        private Rectangle SplatterDim;
        private float MaxScale = 1.0f;
        
        public BodyPart(ref Random rand, int Width, int Height, ref Texture2D SpriteSheet, int BloodW, int BloodH, ref Texture2D BloodSpriteSheet, float maxScale)
        {
            MaxScale = maxScale;
            // Packs the blood grid into one rectangle: X and Y hold the cell counts, Width and
            // Height the cell size. For example, a 256x128 sheet with 4 and 2 cells gives 64x64
            // cells.
            SplatterDim = new Rectangle(BloodW, BloodH, BloodSpriteSheet.Width / BloodW, BloodSpriteSheet.Height / BloodH);
            // Picks one random cell: on a 512-wide sheet with Width 4 each cell is 128 wide, and
            // rand.Next(4) gives column 0 to 3, so X is 0, 128, 256 or 384.
            TextRec = new Rectangle(rand.Next(Width) * (SpriteSheet.Width / Width), rand.Next(Height) * (SpriteSheet.Height / Height), SpriteSheet.Width / Width, SpriteSheet.Height / Height);
            Position = Vector2.Zero;
            Velocity = Vector2.Zero;
            
            Offset = new Vector2(TextRec.Width / 2, TextRec.Height / 2);

            Rotation = 0;
            RotationSpeed = 0;

            Scale = 0;
            ScaleSpeed = 0;

            Moving = false;
            ScaleUp = false;
        }

        public void Activate(ref Random Rand, Vector2 EmitterPos)
        {            
            Moving = true;
            Position = EmitterPos;
            
            // Each axis gets a random sign and a magnitude in [0, 4), so the part can fly into any
            // quadrant.
            int dir = Rand.Next(2) == 1 ? 1 : -1;
            Velocity.X = (float)(dir * Rand.NextDouble() * 4);
            dir = Rand.Next(2) == 1 ? 1 : -1;
            Velocity.Y = (float)(dir * Rand.NextDouble() * 4);

            Rotation = (float)(Rand.NextDouble() * MathHelper.TwoPi);
            RotationSpeed = (float)(Rand.NextDouble() / 5) * (Rand.Next(2) == 1 ? 1 : -1);

            ScaleSpeed = (float)(Rand.NextDouble() / 4);
            Scale = 1;
            ScaleUp = true;
        }
        
        public void Update(ref Random Rand, ref List<BloodSplatter> Splatters)
        {
            Position += Velocity;
            const float decaySpeed = 0.97f;
            // Velocity shrinks by 3% per update, so a launch speed of 4 falls below 1 after about
            // 46 updates (0.97^46 is roughly 0.25).
            Velocity *= decaySpeed;

            RotationSpeed *= decaySpeed;
            ScaleSpeed *= decaySpeed + 0.02f;

            // Moving drops to false once drift, pulse rate and spin are all small;
            // BodyPartExplosion then stops updating the part, which freezes it where it landed.
            if (Velocity.Length() < 1 && ScaleSpeed  < 0.05f && RotationSpeed < 0.01f)
            {
                Moving = false;
            }

            Rotation += RotationSpeed;

            if (ScaleUp)
            {
                Scale += ScaleSpeed;
                // Growth stops once Scale passes 15 times the current rate; at a rate of 0.2 that
                // is 3, after which the part shrinks until it is below MaxScale.
                if (Scale > ScaleSpeed * 15)
                {
                    ScaleUp = false;
                }
            }
            else
            {
                Scale -= ScaleSpeed;
                if (Scale < MaxScale)
                {
                    ScaleUp = true;
                    // Each completed shrink stamps a splatter at the current position and angle,
                    // but only while the part still moves faster than 0.2 per update.
                    if (Velocity.Length() > 0.2f)
                    {
                        Splatters.Add(new BloodSplatter(new Rectangle(Rand.Next(SplatterDim.X) * SplatterDim.Width, Rand.Next(SplatterDim.Y) * SplatterDim.Height, SplatterDim.Width, SplatterDim.Height)
                            , Position
                            , Rotation));
                    }
                }
            }
        }
        
        public void Draw(SpriteBatch sprite, Texture2D BodyText, Camera camera)
        {
            sprite.Draw(BodyText, Position - camera.Position, TextRec, Color.White, Rotation, Offset, Scale, SpriteEffects.None, 1);
        }
    }
}
