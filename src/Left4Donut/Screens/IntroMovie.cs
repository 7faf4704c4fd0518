/*
 * Plays the intro sequence. A static-noise animation over a map fades out, then three red circles
 * grow on the map, a title image fades in, and four character images fade in one after another,
 * while a TextManager runs the captions. Timing comes from frame counters, not elapsed time. The
 * static FirstRun flag makes the next Update reset every counter and alpha, so setting it from
 * another screen replays the intro. The screen ends when the captions finish or A is pressed, each
 * fading to the main menu; Back fades to the previous screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Avatar_Jetpack;
using Avatar_Jetpack.GameScreens.MenuScreens;

namespace Left4Donut.Screens
{
    public class IntroMovie : GameScreen
    {
        TextManager tManager;
        Texture2D RedCircle;
        Texture2D MapBottomLayer;
        Texture2D TitleScreen;
        Texture2D MapTopLayer;
        MovieInstance StaticMovie;
        Texture2D Skip;
        int introStateCount = 0;
        /// <summary>
        /// These flags are static so other screens can set them; when FromIntro is true, the reset
        /// leaves the current music playing.
        /// </summary>
        public static bool FirstRun = true;
        public static bool FromIntro = false;
        byte StaticAlpha = 255;
        int AlphaCount = 0;
        byte TitleScreenAlpha = 0;
        bool songChanged = false;
        public class ImageColor
        {
            public Texture2D Image;
            public Color Color;

            public ImageColor(Texture2D Image, Color color)
            {
                this.Image = Image;
                this.Color = color;
            }
        }

        int FadeIndex = 0;
        byte FadeValue = 0;

        /// <summary>
        /// The list is rebuilt on each LoadContent, and each entry's Color alpha is the fade level
        /// of its image.
        /// </summary>
        public static List<ImageColor> CharactersToFade;

       
        /// <summary>
        /// Scaling is applied around RedOrigin, so each circle grows outward from its RedPosition.
        /// </summary>
        Vector2 RedOrigin = new Vector2(352.5f, 352.5f);
        float RedScale = 0;
        Vector2 RedPosition = new Vector2(600, 450);
        Vector2 RedPosition1 = new Vector2(875, 250);
        Vector2 RedPosition2 = new Vector2(350, 175);

        public IntroMovie()
        {
        }

        public override void LoadContent(Microsoft.Xna.Framework.Content.ContentManager Content)
        {
            Skip = Content.Load<Texture2D>("Intro/Skip");
            RedCircle = Content.Load<Texture2D>("Intro/BigCircle");
            MapBottomLayer = Content.Load<Texture2D>("Intro/MericaBackground");
            MapTopLayer = Content.Load<Texture2D>("Intro/Merica");
            TitleScreen = Content.Load<Texture2D>("General/Transition");
            
            //Load Characters and Fading Images
            CharactersToFade = new List<ImageColor>();
            CharactersToFade.Add(new ImageColor(Content.Load<Texture2D>("Intro/FadeFrank"), Color.TransparentWhite));
            CharactersToFade.Add(new ImageColor(Content.Load<Texture2D>("Intro/FadeBobTaco"), Color.TransparentWhite));
            CharactersToFade.Add(new ImageColor(Content.Load<Texture2D>("Intro/FadeTastee"), Color.TransparentWhite));
            CharactersToFade.Add(new ImageColor(Content.Load<Texture2D>("Intro/FadeJackie"), Color.TransparentWhite));


            StaticMovie = new MovieInstance(10, 6, Content.Load<Texture2D>("Effects/StaticScreenBig"), false);
            StaticMovie.loop = true;
            
    

            //Text Stuff
            base.LoadContent(Content);
            LoadMessages();
        }

        private void LoadMessages()
        {
            List<String> message = new List<string>();
            message.Add("2011:Scientists manage to synthesize Delicious. \nThey call it Extract-11, The world will know\nit as Apocalypse Sauce.");
            message.Add("2012:Food becomes literally irresistible. \nClinics open.");
            message.Add("2013:The obese have become the vast majority\nin the United States.");
            message.Add("2014:Whipped cream is declared a controlled substance \nshortly followed by all other junk foods.");
            message.Add("2015:4 pieces of junk food, \nforgotten in the corner of a supermarket, \nfight for survival.");
            tManager = new TextManager(message, new Vector2(120, 450));
        }

        public override void Update(GameTime gameTime)
        {


            // One-time reset on entry. It restarts the intro theme unless FromIntro is set and
            // zeroes every counter and alpha. It restarts the static in a 1280x1280 rectangle
            // shifted up by 280 and rebuilds the captions. Every character image is hidden before
            // FirstRun is cleared.
            if (FirstRun)
            {
                if (!FromIntro)
                {
                    MediaPlayer.Stop();
                    MediaPlayer.Play(SoundManager.IntroTheme);
                }
                songChanged = false;
                FadeIndex = 0;
                StaticAlpha = 255;
                AlphaCount = 0;
                TitleScreenAlpha = 0;
                FadeValue = 0;
                FromIntro = false;
                StaticMovie.Activate(new Rectangle(0,-280,1280,1280));
                StaticMovie.interval = 125;
                RedScale = 0;
                LoadMessages();
              
                MainMenuScreen.FirstRun = true;
                for (int i = 0; i < CharactersToFade.Count; i++)
                {
                    CharactersToFade[i].Color.A = 0;
                }
                FirstRun = false;
            }

         

            
            if (!StaticMovie.done)
            {
                StaticMovie.Update(gameTime);
            }

            // AlphaCount rises by one per Update. Once it passes 350, the static loses 5 alpha per
            // frame and reaches 0 after 51 frames (255/5). Once it passes 1400, the title gains 5
            // alpha per frame and, at exactly 255, character fading begins.
            if (AlphaCount > 1400)
            {
                if (TitleScreenAlpha < 255) { TitleScreenAlpha += 5; }
                else { TitleScreenAlpha = 255; FadeCharacters(); }
            }
            // The post-increment compares the value from before this frame's count.
            if (AlphaCount++ > 350)
            {
                if (StaticAlpha > 0) { StaticAlpha -= 5; }
                else { StaticAlpha = 0; }
            }

            // Once the static is nearly gone, the circles grow by 0.001 per frame, so they reach
            // scale 1 after 1000 frames.
            if (StaticAlpha < 5)
            {
                 RedScale += 0.001f;

            }
            tManager.Update();
            introStateCount++;
            // When the captions finish, the intro ends and MainMenuScreen.FromIntro is flagged.
            if (tManager.Done)
            {
                FadeTransition.Activate(Game1.MainMenuScreen);
                MainMenuScreen.FromIntro = true;
            }

           
            // Skipping with A on any of the four gamepads also asks the main menu to run its
            // first-run reset.
            if (Game1.GameHelper.CheckInput(Buttons.A))
            {
                FadeTransition.Activate(Game1.MainMenuScreen);
                MainMenuScreen.FirstRun = true;
                if (songChanged) { MainMenuScreen.FromIntro = true; }

            }

            if (Game1.GameHelper.CheckInput(Buttons.Back))
            {
                FadeTransition.ActivateBack();
            }
        }

        /// <summary>
        /// Fades one image at a time. Each call raises the current entry's alpha by 5, and once it
        /// reaches 255 the next call moves FadeIndex on. Each image therefore takes 51 calls plus
        /// one to advance, and fading stops after index 4.
        /// </summary>
        public void FadeCharacters()
        {
            if (FadeIndex < 4)
            {
                if (CharactersToFade[FadeIndex].Color.A < 255) { CharactersToFade[FadeIndex].Color.A += 5; }
                else
                {
                    if (FadeIndex < CharactersToFade.Count) { FadeIndex++; }
                }
            }
        }

        /// <summary>
        /// Draw order sets the layering: map base, the three circles, the map top layer over them,
        /// static, title, characters, captions, and the Skip overlay last.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch Sprite)
        {
            Sprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            Sprite.Draw(MapBottomLayer, Vector2.Zero, Color.White);
                      
            Sprite.Draw(RedCircle, RedPosition, null, Color.White, 0, RedOrigin, RedScale, SpriteEffects.None, 0);
            Sprite.Draw(RedCircle, RedPosition1, null, Color.White, 0, RedOrigin, RedScale, SpriteEffects.None, 0);
            Sprite.Draw(RedCircle, RedPosition2, null, Color.White, 0, RedOrigin, RedScale, SpriteEffects.None, 0);

            Sprite.Draw(MapTopLayer, Vector2.Zero, Color.White);

            if (!StaticMovie.done)
            {
                Sprite.Draw(StaticMovie.Sprite, StaticMovie.destinationRect, StaticMovie.sourceRect, new Color(Color.White, StaticAlpha));
            }

            Sprite.Draw(TitleScreen, Vector2.Zero, new Color(Color.White, TitleScreenAlpha));
            for (int i = 0; i < CharactersToFade.Count; i++)
            {
                Sprite.Draw(CharactersToFade[i].Image, Vector2.Zero, CharactersToFade[i].Color);
            }

            tManager.Draw(Sprite);
            Sprite.Draw(Skip, Vector2.Zero, Color.White);
            Sprite.End();
        }
    }
}
