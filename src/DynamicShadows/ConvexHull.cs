// PLACEHOLDER: to be written (issue 5)
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DynamicShadows
{
    public class ConvexHull
    {
        public Vector2 Position;
        public static void InitializeStaticMembers(GraphicsDevice device) { }
        public ConvexHull(GraphicsDevice device, Vector2[] points, Color color, Vector2 position) { }
        public void DrawShadows(LightSource light) { }
    }
}
