/*
 * Shows the loading screen while the game loads. Each frame it cross-fades the overlay images in
 * IntroMovie.CharactersToFade so that one brightens while the rest fade out, and after a delay it
 * fades out the top image drawn with DordatixColor. Once Game1.EverythingLoaded is true it flags
 * IntroMovie and requests a fade to it; FadeTransition ignores the repeated requests made on later
 * frames while that fade runs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Left4Donut;
using Microsoft.Xna.Framework.GamerServices;
using Left4Donut.Screens;

namespace Avatar_Jetpack
{
    public class IntroScreen : GameScreen
    {
        private Texture2D IntroScreenImage;
        private Texture2D PressStart;
        private Texture2D TitleBackground;
        private SpriteFont Font;

        List<string> TextsToDraw = new List<string>();
        int TextDrawCount = 0;
        int TextDrawIndex = 0;
        int FadeIndex = 0;
        int dordatixCounter = 0;

        Color DordatixColor = Color.White;

        public override void LoadContent(ContentManager Content)
        {
            TitleBackground = Content.Load<Texture2D>("GameScreens/TitleScreen");
            IntroScreenImage = Content.Load<Texture2D>("GameScreens/IntroScreen");
            LoadTextsToDraw();
            Font = Content.Load<SpriteFont>("General/Font");
        }

        private void LoadTextsToDraw()
        {
            TextsToDraw = new List<string>();
            TextsToDraw.Add(" Loading...");
            TextsToDraw.Add("Building Island");
            TextsToDraw.Add("Constructing Jet Pack");
            TextsToDraw.Add(" Admiring Jet Pack");
            TextsToDraw.Add("Holding Jet Pack aloft to the heavens");
            TextsToDraw.Add("Queuing evil Laugh");
            TextsToDraw.Add("Equipping Jet Pack");
            TextsToDraw.Add("Looking at self in mirror with Jet Pack");
            TextsToDraw.Add("Raising one eyebrow and nodding at self");
            TextsToDraw.Add("Flying into sky with JetPack");
            TextsToDraw.Add("");
        }

        private void UpdateTextsToDraw()
        {
            for (int i = 0; i < IntroMovie.CharactersToFade.Count; i++)
            {
                if (i != FadeIndex)
                {
                    // Every image except the current one loses 5% of its alpha per frame,
                    // truncated by the byte cast: 200 becomes 190, and a value of 1 drops to 0.
                    IntroMovie.CharactersToFade[i].Color.A = (byte)MathHelper.Lerp(IntroMovie.CharactersToFade[i].Color.A, 0, .05f);
                }
            }
            // Indexing at FadeIndex needs at least one entry in CharactersToFade.
            if (IntroMovie.CharactersToFade[FadeIndex].Color.A < 255)
            {
                // The current image gains 5 alpha per frame, and when it reaches 255 the next
                // image becomes current, wrapping to the first after the last.
                IntroMovie.CharactersToFade[FadeIndex].Color.A += 5;
            }
            else
            {
                if (FadeIndex < IntroMovie.CharactersToFade.Count - 1)
                {
                    FadeIndex++;
                }
                else
                {
                    FadeIndex = 0;
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            // The post-increment check passes from the 182nd call on. Alpha then falls by 5 per
            // frame and reaches 0 after 51 frames, since 255 is a multiple of 5, and the A > 0
            // test keeps it there.
            if (dordatixCounter++ > 180)
            {
                if (DordatixColor.A > 0)
                {
                    DordatixColor.A -= 5;
                }
            }

            UpdateTextsToDraw();

               if (Game1.EverythingLoaded)
                {
                    IntroMovie.FirstRun = true;
                    IntroMovie.FromIntro = true;
                    FadeTransition.Activate(Game1.introMovie);
                }
        }

        void ShowSignIn(IAsyncResult Result)
        {
            Guide.EndShowMessageBox(Result);
        }

        public override void Draw(GameTime gameTime, SpriteBatch Sprite)
        {
            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            
            Sprite.Draw(TitleBackground, Vector2.Zero, Color.White);
                for (int i = 0; i < IntroMovie.CharactersToFade.Count; i++)
                {
                    // Each overlay is drawn full-screen at the origin, tinted by its own fading
                    // colour.
                    Sprite.Draw(IntroMovie.CharactersToFade[i].Image, Vector2.Zero, IntroMovie.CharactersToFade[i].Color);
                }

            // Drawn last, so this image covers the fading overlays until its alpha runs out.
            Sprite.Draw(IntroScreenImage, Vector2.Zero, DordatixColor);

            Sprite.End();
        }
    }
}
