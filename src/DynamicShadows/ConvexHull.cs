using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DynamicShadows
{
    /// <summary>
    /// A convex outline that casts a shadow away from a light. Points are relative to Position,
    /// and both are in screen space, like the lights.
    /// </summary>
    public class ConvexHull
    {
        #region Shared Members

        static GraphicsDevice device;
        static BasicEffect effect;

        /// <summary>
        /// Every hull draws through one effect that maps screen pixels straight onto the back
        /// buffer, so it must be set up before the first hull draws.
        /// </summary>
        public static void InitializeStaticMembers(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
            effect = new BasicEffect(device);
            effect.VertexColorEnabled = true;
            effect.Projection = Matrix.CreateOrthographicOffCenter(0, device.PresentationParameters.BackBufferWidth,
                device.PresentationParameters.BackBufferHeight, 0, 0, -1);
        }

        #endregion

        #region Members

        public Vector2 Position;

        Vector2[] points;
        Vector2 center;
        Color color;
        // Two triangles for every edge that can face away from the light.
        VertexPositionColor[] vertices;

        #endregion

        public ConvexHull(GraphicsDevice device, Vector2[] points, Color color, Vector2 position)
        {
            this.points = points;
            this.color = color;
            Position = position;

            // Any point inside the hull tells which side of an edge is the inside.
            for (int i = 0; i < points.Length; i++)
            {
                center += points[i];
            }
            center /= points.Length;

            vertices = new VertexPositionColor[points.Length * 6];
        }

        #region Draw

        /// <summary>
        /// Draws the shadow cast away from the light: each edge that faces away from it is
        /// stretched away from the light to the edge of its range, and filled in the hull's colour.
        /// </summary>
        public void DrawShadows(LightSource light)
        {
            int count = 0;
            for (int i = 0; i < points.Length; i++)
            {
                Vector2 a = Position + points[i];
                Vector2 b = Position + points[(i + 1) % points.Length];
                Vector2 normal = new Vector2(b.Y - a.Y, a.X - b.X);

                // The edge faces away from the light when the light is on the inside of it.
                float lightSide = Vector2.Dot(normal, light.Position - a);
                float insideSide = Vector2.Dot(normal, Position + center - a);
                if (lightSide * insideSide < 0)
                    continue;

                Vector2 farA = Stretch(a, light);
                Vector2 farB = Stretch(b, light);

                vertices[count++] = new VertexPositionColor(new Vector3(a, 0), color);
                vertices[count++] = new VertexPositionColor(new Vector3(b, 0), color);
                vertices[count++] = new VertexPositionColor(new Vector3(farB, 0), color);
                vertices[count++] = new VertexPositionColor(new Vector3(a, 0), color);
                vertices[count++] = new VertexPositionColor(new Vector3(farB, 0), color);
                vertices[count++] = new VertexPositionColor(new Vector3(farA, 0), color);
            }
            if (count == 0)
                return;

            device.BlendState = BlendState.NonPremultiplied;
            device.DepthStencilState = DepthStencilState.None;
            device.RasterizerState = RasterizerState.CullNone;
            effect.CurrentTechnique.Passes[0].Apply();
            device.DrawUserPrimitives(PrimitiveType.TriangleList, vertices, 0, count / 3);
        }

        /// <summary>
        /// Moves a point straight away from the light until it is the light's range from it; a
        /// point already out of range stays where it is.
        /// </summary>
        Vector2 Stretch(Vector2 point, LightSource light)
        {
            float distance = Vector2.Distance(point, light.Position);
            return point + Vector2.Normalize(point - light.Position) * Math.Max(light.Range - distance, 0);
        }

        #endregion
    }
}
