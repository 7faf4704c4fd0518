/*
 * Holds one light's texture, colour, range and position, and draws it with SpriteBatch so that
 * half the texture's width spans the range. Both constructors derive the centre origin and the
 * scale from the light texture. SetRange keeps scale and circleScale in step with a new range,
 * while the Range setter only stores the value. DrawPlayer also draws a second circle texture
 * under the light at 1.5 times its scale.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DynamicShadows
{
    public class LightSource
    {

        private Vector2 position;
        private float rotation;
        private float range;
        private Color color;
        private Texture2D lightTexture;
        /// <summary>
        /// Only the six-argument constructor sets circleTexture and circleColor, so DrawPlayer
        /// needs an instance built that way.
        /// </summary>
        public Texture2D circleTexture;
        public Color circleColor;

        //scaling and centering variables.
        public Vector2 center;
        /// <summary>
        /// Sprite scale that maps the texture's half-width onto range; circleScale is always 1.5
        /// times it.
        /// </summary>
        public float scale;
        public float circleScale;

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public float Range
        {
            get { return range; }
            set { range = value; }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public Texture2D LightTexture
        {
            get { return lightTexture; }
            set { lightTexture = value; }
        }


        /// <summary>
        /// Constructor for the light source.
        /// </summary>
        /// <param name="texture">The ligt texture used for lighting.</param>
        /// <param name="color">The color of the whole light source.</param>
        /// <param name="range">The radius of the light source.</param>
        /// <param name="position">The position of the light source.</param>
        public LightSource(Texture2D texture, Color color, float range, Vector2 position)
        {
            // Integer division, so an odd width of 101 gives an origin of 50 and not 50.5.
            center = new Vector2(texture.Width / 2, texture.Height / 2);
            // For a 256-pixel-wide texture and range 300: 300 / 128 = 2.34375, so the drawn radius
            // equals the range.
            scale = range / (texture.Width / 2f);
            

            lightTexture = texture;
            this.color = color;
            this.range = range;
            this.position = position;
        }

        public LightSource(Texture2D texture, Texture2D circle, Color color, Color circleColor, float range, Vector2 position)
        {
            center = new Vector2(texture.Width / 2, texture.Height / 2);
            circleTexture = circle;
            scale = range / (texture.Width / 2f);
            // The circle is drawn 50% larger than the light, so with range 300 it reaches about
            // 450.
            circleScale = scale * 1.5f;
            lightTexture = texture;
            this.circleColor = circleColor;
            this.color = color;
            this.range = range;
            this.position = position;
        }

        /// <summary>
        /// Recomputes both scales from the light texture's width, which is why range changes should
        /// go through here and not through the Range property.
        /// </summary>
        public void SetRange(float newRange)
        {
            range = newRange;
            scale = range / (lightTexture.Width / 2f);
            circleScale = scale * 1.5f;
        }

        /// <summary>
        /// Draws the light source.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(SpriteBatch spriteBatch)
        {
            // The origin is the texture centre, so position marks the middle of the light, and
            // rotation turns it about that point.
            spriteBatch.Draw(lightTexture, position, null, color, rotation, center, scale, SpriteEffects.None, 1);
        }

        public void DrawPlayer(SpriteBatch spriteBatch)
        {
            // Uses the light texture's centre as the origin, so the circle sits centred on
            // position only when both textures share a size; it is drawn first, so the light lands
            // over it at the same layer depth.
            spriteBatch.Draw(circleTexture, position, null, circleColor, rotation, center, circleScale, SpriteEffects.None, 1);
            spriteBatch.Draw(lightTexture, position, null, color, rotation, center, scale, SpriteEffects.None, 1);
        }
    }
}
