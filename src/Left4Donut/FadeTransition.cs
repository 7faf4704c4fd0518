/*
 * Fades a full-screen texture in and out to cover screen changes. The static Activate and
 * ActivateBack record where to go and start a fade only when none is running, and the game's
 * instance must call Update and Draw every frame. Update raises alpha by 7 per call; past 245 it
 * snaps to 255 and requests the screen change. It then lowers alpha by 7 until it drops below 7,
 * when it snaps to 0 and the fade ends.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Left4Donut
{
    public class FadeTransition
    {
        private Texture2D TransitionTexture;

        static Color color;
        static bool TransitionUp = false;
        static bool TransitionActive = false;
        /// <summary>
        /// Only read for forward fades; ActivateBack leaves it as it was.
        /// </summary>
        static Avatar_Jetpack.GameScreen next;
        private static bool back = false;

        public FadeTransition(ContentManager Content)
        {
            TransitionTexture = Content.Load<Texture2D>("General/Transition");
            color = Color.White;
        }

        private static void ResetTransition()
        {
            TransitionActive = true;
            TransitionUp = true;
            color.A = 0;
        }

        public static void Activate(Avatar_Jetpack.GameScreen nextScreen)
        {
            if (!TransitionActive)
            {
                next = nextScreen;
                back = false;
                ResetTransition();
            }
        }

        public static void ActivateBack()
        {
            if (!TransitionActive)
            {
                back = true;
                ResetTransition();
            }
        }

        public void Update()
        {
            if (TransitionActive)
            {
                if (TransitionUp)
                {
                    color.A += 7;
                    // From 0, the 36th step gives 252, the first value above 245, so the switch
                    // comes after 36 calls; 252 is the largest value checked, so the byte never
                    // wraps.
                    if (color.A > 245)
                    {
                        color.A = 255;
                        TransitionUp = false;
                        if (!back)
                        {
                            Avatar_Jetpack.MenuScreen.ChangeScreen(next);
                        }
                        else
                        {
                            Avatar_Jetpack.MenuScreen.LastScreen();
                        }
                    }
                }
                else
                {
                    color.A -= 7;
                    // From 255, the 36th step reaches 3, the first value below 7, so fading out
                    // also takes 36 calls and never goes below zero.
                    if (color.A < 7)
                    {
                        color.A = 0;
                        TransitionActive = false;
                    }
                }
            }
        }

        public void Draw(SpriteBatch sprite)
        {
            if (TransitionActive)
            {
                // Opens its own batch, so it must be called after any other batch has ended.
                sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                sprite.Draw(TransitionTexture, Vector2.Zero, color);
                sprite.End();
            }
        }

    }
}
