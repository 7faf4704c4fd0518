/*
 * Manages a vertical text menu with one selected entry. Update reads down and up from the D-pad,
 * the left thumbstick or the arrow keys, wrapping at either end. It then eases every entry's scale
 * and colour toward the selected or unselected values, so changes animate over several frames.
 * Draw renders each entry with a one-pixel black shadow. OptionSelected turns the selected index
 * into a GenericOptions value for the caller to act on.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Left4Donut;
using static Left4Donut.Game1;
using Microsoft.Xna.Framework.Input;
namespace Avatar_Jetpack.GameScreens.MenuScreens
{
    public class MenuScreenOptionManger
    {
        public Vector2 InitialPosition;
        /// <summary>
        /// Step vector (0, YSpacing); entry i is drawn at InitialPosition + YSpace * i.
        /// </summary>
        public Vector2 YSpace;
        public float YSpacing;
        public float InitalScale;
        public float SelectedScale;
        public SpriteFont Font;

        private int SelectedIndex;

        /// <summary>
        /// Replaced by the constructor with the caller's list itself. Scales and Colors are sized
        /// to it only at construction, so all three lists must keep the same count for Draw and
        /// UpdateScales to index safely.
        /// </summary>
        private List<string> MenuItems = new List<string>();
        private List<float> Scales = new List<float>();
        private List<Color> Colors = new List<Color>();

        /// <summary>
        /// The selected entry fades toward white and the others toward dark red.
        /// </summary>
        private Color SelectedColor = new Color(255, 255, 255);        
        private Color UnselectedColor = new Color(140, 0, 0);

        /// <summary>
        /// Fraction of the remaining gap closed per update. For example, a newly selected entry
        /// goes from 0.5 to 0.5 + (0.8 - 0.5) * 0.05 = 0.515 on the first update, and approaches
        /// 0.8 ever more slowly.
        /// </summary>
        private float ScaleSpeed = 0.05f;

        public MenuScreenOptionManger(Vector2 Position, float YSpacing, List<string> Options, SpriteFont Font)
        {
            InitialPosition = Position;
            this.YSpacing = YSpacing;
            YSpace.X = 0;
            YSpace.Y = YSpacing;
            SelectedScale = 0.8f;
            InitalScale = 0.5f;
            MenuItems = Options;
            Scales = new List<float>();
            for (int i = 0; i < Options.Count; i++)
            {
                Scales.Add(InitalScale);
                Colors.Add(UnselectedColor);
            }
            this.Font = Font;
        }

        /// <summary>
        /// Eight names for indexes 0 to 7. A menu with more entries casts to unnamed enum values.
        /// </summary>
        public enum GenericOptions
        {
            FirstOption,
            SecondOption,
            ThirdOption,
            ForthOption,
            FifthOption,
            SixthOption,
            SeventhOption,
            EighthOption
        }

        public void Update()
        {
            if (GameHelper.CheckInput(Buttons.DPadDown) || GameHelper.CheckInput(Buttons.LeftThumbstickDown) || GameHelper.CheckInput(Keys.Down))
            {
                NextOption();
            }
            if (GameHelper.CheckInput(Buttons.DPadUp) || GameHelper.CheckInput(Buttons.LeftThumbstickUp) || GameHelper.CheckInput(Keys.Up))
            {
                PreviousOption();
            }
            UpdateScales();
        }

        public void Draw(SpriteBatch sprite)
        {
            for (int i = 0; i < MenuItems.Count; i++)
            {
                // The shadow is drawn first, offset by (1, 1), so the coloured text lands on top
                // of it.
                sprite.DrawString(Font, MenuItems[i], InitialPosition + (YSpace * i) + Vector2.One, Color.Black, 0.0f, Vector2.Zero, Scales[i], SpriteEffects.None, 0.0f);
                sprite.DrawString(Font, MenuItems[i], InitialPosition + (YSpace * i), Colors[i], 0.0f, Vector2.Zero, Scales[i], SpriteEffects.None, 0.0f);
            }

            
        }

        public GenericOptions OptionSelected()
        {
           return (GenericOptions)SelectedIndex; 
        }

        /// <summary>
        /// Every entry is interpolated each call, not only the two affected by a selection change,
        /// so an entry still mid-fade keeps easing out.
        /// </summary>
        public void UpdateScales()
        {
            for (int i = 0; i < Scales.Count; i++)
            {
                if (i == SelectedIndex)
                {
                    Scales[i] = MathHelper.Lerp(Scales[i], SelectedScale, ScaleSpeed);
                    Colors[i] = Color.Lerp(Colors[i], SelectedColor, ScaleSpeed);
                }
                else
                {
                    Scales[i] = MathHelper.Lerp(Scales[i], InitalScale, ScaleSpeed);
                    Colors[i] = Color.Lerp(Colors[i], UnselectedColor, ScaleSpeed);
                }
            }
        }

        public void NextOption()
        {
            // Moving down from the last entry wraps to the first.
            if (SelectedIndex < MenuItems.Count - 1)
            {
                SelectedIndex++;
            }
            else
            {
                SelectedIndex = 0;
            }
        }
        public void PreviousOption()
        {
            if (SelectedIndex > 0)
            {
                SelectedIndex--;
            }
            else
            {
                // Moving up from the first entry wraps to the last. With an empty menu this yields
                // -1.
                SelectedIndex = MenuItems.Count - 1;
            }
        }
    }
}
