/*
 * Keeps per-frame snapshots of the keyboard, mouse and four gamepads, plus mode and level settings
 * that other screens read. Update must run once per frame before any query: it moves each current
 * state into its last-state field and then polls a new one. The CheckInput overloads use that pair
 * to report a press only on the frame a button or key goes from up to down, while IsButtonDown and
 * IsKeyDown report held state.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace Avatar_Jetpack
{
    public class Singleton
    {
        /// <summary>
        /// Inputs
        /// </summary>
        public PlayerIndex FirstPlayerIndex;
        public KeyboardState KS,KLS;
        public GamePadState GS, GLS, GS2, GLS2, GS3, GLS3, GS4,GLS4;
        public MouseState MS, MLS;
        public bool Practice = false;
        public int PracticeCount = 0;
        
        public int level = 1;
        public bool Survivial = false;

        /// <summary>
        /// A level is NumberOfScreens slices of MapWidth world units: 20 x 1280 = 25600.
        /// </summary>
        public int NumberOfScreens = 20;
        public int MapWidth = 1280;

        /// <summary>
        /// Copying before polling keeps one frame of history; polling first would make both fields
        /// equal, so CheckInput would always be false.
        /// </summary>
        public void Update()
        {
            GLS = GS;
            GS = GamePad.GetState(PlayerIndex.One);
            GLS2 = GS2;
            GS2 = GamePad.GetState(PlayerIndex.Two);
            
            GLS3 = GS3;
            GS3 = GamePad.GetState(PlayerIndex.Three);

            GLS4 = GS4;
            GS4 = GamePad.GetState(PlayerIndex.Four);

            
            KLS = KS;
            KS = Keyboard.GetState();
            MLS = MS;
            MS = Mouse.GetState();
        }

        /// <summary>
        /// Any of the four pads counts: A held on pad two since last frame gives false here, while
        /// IsButtonDown gives true.
        /// </summary>
        public bool CheckInput(Buttons Button)
        {
            return (GS.IsButtonDown(Button) && GLS.IsButtonUp(Button)) || (GS2.IsButtonDown(Button) && GLS2.IsButtonUp(Button)) || 
                (GS3.IsButtonDown(Button) && GLS3.IsButtonUp(Button)) || (GS4.IsButtonDown(Button) && GLS4.IsButtonUp(Button));
        }

        public bool IsButtonDown(Buttons Button)
        {
            return GS.IsButtonDown(Button) || GS2.IsButtonDown(Button) || GS3.IsButtonDown(Button) || GS4.IsButtonDown(Button);
        }

        public bool IsKeyDown(Keys Key)
        {
            return KS.IsKeyDown(Key);
            
        }

        public bool CheckInput(Keys Key)
        {
            return KS.IsKeyDown(Key) && KLS.IsKeyUp(Key);
        }
    }
}
