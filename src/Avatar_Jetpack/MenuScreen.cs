/*
 * Stack-based menu screen system. GameScreen supplies no-op virtual load, update and draw methods
 * plus a Quit flag. MenuScreen keeps one static stack shared by all screens: ChangeScreen pushes,
 * LastScreen pops, and only the top screen is updated and drawn. MenuScreen's own LoadContent
 * creates the main menu and pushes it as the first screen.
 */
#region Namespace Inclusions
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;
using Left4Donut;
using Avatar_Jetpack.GameScreens.MenuScreens;
#endregion

namespace Avatar_Jetpack
{
    public class GameScreen
    {

        /// <summary>
        /// MenuScreen copies this from its top screen on each Update, and never clears it
        /// afterwards.
        /// </summary>
        public bool Quit = false;

        public virtual void LoadContent(ContentManager Content) { }
        public virtual void Update(GameTime gameTime) { }
        public virtual void Draw(GameTime gameTime, SpriteBatch Sprite) { }

    }   // (End) public class GameScreen

    public class MenuScreen : GameScreen
    {
        #region Initialize Function
        /// <summary>
        /// Screens below the top keep their state but receive no Update or Draw calls until the
        /// screens above are popped.
        /// </summary>
        public static Stack<GameScreen> MenuScreenStack = new Stack<GameScreen>();   // Manages the Current Game Screen.

        private Texture2D MenuScreenImage;

        /// <summary>
        /// Static slots for individual screens; only MMScreen is assigned in this class.
        /// </summary>
        public static VelleVexScreen SBScreen;
        public static HighScoresScreen HSScreen;
        public static GameRulesScreen GRScreen;
        public static MainMenuScreen MMScreen;

        public static BuyScreen TrialScreen;

        /// <summary>
        /// Each call pushes a new main menu, so calling this twice leaves two main menus on the
        /// stack.
        /// </summary>
        public override void LoadContent(ContentManager Content)
        {
            MMScreen = new MainMenuScreen();
            MMScreen.LoadContent(Content);
            ChangeScreen(MMScreen);

        }   // (End) public override void LoadContent
        #endregion

        public override void Update(GameTime gameTime)
        {
            if (MenuScreenStack.Count > 0)
            {
                MenuScreenStack.Peek().Update(gameTime);

                // Only the top screen's flag is checked, and only on frames when the stack is not
                // empty.
                if (MenuScreenStack.Peek().Quit) Quit = true;



            }
        }   // (End) public override void Update

        public override void Draw(GameTime gameTime, SpriteBatch Sprite)
        {
            if (MenuScreenStack.Count > 0)
                MenuScreenStack.Peek().Draw(gameTime, Sprite);

        }   // (End) public override void Draw

        /// <summary>
        /// Does nothing on an empty stack; popping the last screen leaves Update and Draw with
        /// nothing to run.
        /// </summary>
        public static void LastScreen()
        {
            if (MenuScreenStack.Count > 0)
                MenuScreenStack.Pop();

        }   // (End) public static void LastScreen

        /// <summary>
        /// Does not call LoadContent, so callers load the screen's content before pushing it, as
        /// LoadContent does for MMScreen.
        /// </summary>
        public static void ChangeScreen(GameScreen Screen)
        {
            MenuScreenStack.Push(Screen);

        }   // (End) public static void ChangeScreen

    }   // (End) public class MenuScreen

}   // (End) namespace Avatar_Jetpack
