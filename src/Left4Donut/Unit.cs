/*
 * Holds the shared movement state of a game unit: a position, a heading and the rotation derived
 * from that heading. Each base Update eases the drawn position toward a target point that moves
 * along the heading. The heading turns gradually toward a desired direction. Outside survival mode
 * the target is kept within fixed bounds, and background collision may adjust it.
 */
#region

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using DynamicShadows;

#endregion

namespace Left4Donut
{
    public class Unit
    {
        public int LastHitIndex = 0;
        public Vector2 Position, DesiredPosition, Direction, DesiredDirection, Origin;
        public float Rotation;
        public float Speed;
        public int health;
        public ConvexHull cHull;

        public SpecialType sType;
        public enum SpecialType
        {
            boomer,
            hunter,
            tank,
            regular,
        }

        public Unit(Vector2 Position, Vector2 Direction)
        {
            DesiredPosition = Position;
            this.Position = Position;
            this.Direction = Direction;
            DesiredDirection = Direction;
            Rotation = GetRotation(ref Direction);
        }

        public virtual void Update(Camera cam)
        {
            // Position closes 20% of its gap to DesiredPosition per call, and Direction turns 2%
            // toward DesiredDirection, so motion and turning lag behind their targets.
            Position = Vector2.Lerp(Position, DesiredPosition, .2f);
            DesiredPosition += Direction;
            Direction = Vector2.Lerp(Direction, DesiredDirection, .02f);
            Rotation = GetRotation(ref Direction);
            if (!Game1.GameHelper.Survivial)
            {
                // Limits Y to 100–620 and X to 10 through FatPersonManager.MaxX.
                DesiredPosition.Y = MathHelper.Clamp(DesiredPosition.Y, 100, 620);
                DesiredPosition.X = MathHelper.Clamp(DesiredPosition.X, 10, FatPersonManager.MaxX);
            }
        }

        public virtual void Update(Camera camera, List<MenuPlayer> Players)
        {
        }

        public virtual void Update(Camera camera, List<Player> Players)
        {
        }

        public virtual void Draw(SpriteBatch sprite, Camera camera)
        {
        }
        public virtual void CheckCollsion()
        {
            if (!Game1.GameHelper.Survivial)
            {
                // Passed by ref so the background's collision check can change the target and the
                // heading.
                Avatar_Jetpack.MainGame.background.CheckCollision(ref DesiredPosition, ref Direction);
            }
        }

        public float GetRotation(ref Vector2 Direction)
        {
            // Atan2(X, -Y) makes (0, -1) give 0 and (1, 0) give π/2, so zero rotation points
            // toward negative Y.
            return (float)Math.Atan2(Direction.X, -Direction.Y);
        }
    }
}
