using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avatar_Jetpack.GameScreens.MenuScreens
{
    /// <summary>
    /// One gallery entry: box art drawn around its centre, easing toward the position, colour and
    /// scale BoxArtManager sets; the selected entry also shows a screenshot and its description.
    /// </summary>
    public class BoxArtObject
    {
        Texture2D Box;
        Texture2D[] ScreenShots;
        Texture2D Description;

        /// <summary>
        /// Index into the three screenshots; a step past either end wraps round.
        /// </summary>
        public int screenShotIndex = 0;

        Vector2 Position, DesiredPosition;
        Color color = Color.TransparentWhite, DesiredColor = Color.White;
        float Scale = 0, DesiredScale = 0;
        Vector2 Origin;
        /// <summary>
        /// Fraction of the remaining distance and scale covered each Update.
        /// </summary>
        float EaseSpeed = .1f;
        /// <summary>
        /// Colour steps per Update, as the game's fades do, so the colour lands on its target.
        /// </summary>
        int FadeSpeed = 5;

        Vector2 ScreenShotPosition = new Vector2(100, 60);
        Vector2 DescriptionPosition = new Vector2(700, 95);

        public BoxArtObject(Texture2D box, Texture2D ss1, Texture2D ss2, Texture2D ss3, Texture2D d)
        {
            Box = box;
            ScreenShots = new Texture2D[] { ss1, ss2, ss3 };
            Description = d;
            Origin = new Vector2(box.Width / 2, box.Height / 2);
        }

        public void SetDesired(Vector2 position, Color color, float scale)
        {
            DesiredPosition = position;
            DesiredColor = color;
            DesiredScale = scale;
        }

        public void Update()
        {
            Position = Vector2.Lerp(Position, DesiredPosition, EaseSpeed);
            Scale = MathHelper.Lerp(Scale, DesiredScale, EaseSpeed);
            color.R = Fade(color.R, DesiredColor.R);
            color.G = Fade(color.G, DesiredColor.G);
            color.B = Fade(color.B, DesiredColor.B);
            color.A = Fade(color.A, DesiredColor.A);
        }

        private byte Fade(byte value, byte desired)
        {
            if (value < desired)
                return (byte)Math.Min(value + FadeSpeed, desired);
            return (byte)Math.Max(value - FadeSpeed, desired);
        }

        public void Draw(SpriteBatch sprite)
        {
            sprite.Draw(Box, Position, null, color, 0, Origin, Scale, SpriteEffects.None, 0);
        }

        public void DrawSelected(SpriteBatch sprite)
        {
            Draw(sprite);
            sprite.Draw(ScreenShots[screenShotIndex], ScreenShotPosition, color);
            sprite.Draw(Description, DescriptionPosition, color);
        }

        public void NextScreenShot()
        {
            screenShotIndex++;
            if (screenShotIndex > ScreenShots.Length - 1)
            {
                screenShotIndex = 0;
            }
        }

        public void PreviousScreenShot()
        {
            screenShotIndex--;
            if (screenShotIndex < 0)
            {
                screenShotIndex = ScreenShots.Length - 1;
            }
        }
    }
}
