/*
 * Records one blood decal left by a flying body part: its position, the sprite-sheet cell it
 * shows, and its rotation, which pivots about the cell's centre.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avatar_Jetpack
{
    public class BloodSplatter
    {
        public Vector2 Pos;
        public Rectangle SourceRect;
        public Vector2 Origin;
        public float Rotation;

        public BloodSplatter(Rectangle Source, Vector2  Pos, float Rotation)
        {
            SourceRect = Source;
            Origin = new Vector2(SourceRect.Width / 2, SourceRect.Height / 2);
            this.Pos = Pos;
            this.Rotation = Rotation;
        }
    }
}
