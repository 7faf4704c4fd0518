/*
 * Lays out and draws a carousel of marketing box-art entries for the showcase screen. The
 * constructor loads eleven entries in a fixed order, each with a cover, three screenshots and one
 * more texture, into a list whose index is the carousel order. Each frame SetBoxes gives every
 * entry a target position, tint and scale relative to selectedIndex and then steps them all, after
 * which Draw renders them with the selected entry last. The Next and Previous methods only move
 * selectedIndex or pass screenshot requests to the selected entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

namespace Avatar_Jetpack.GameScreens.MenuScreens
{
    public class BoxArtManager
    {
        List<BoxArtObject> Boxes;
        ContentManager content;
        /// <summary>
        /// Starts at 5, the middle of the eleven entries the constructor loads; NextBox and
        /// PreviousBox keep it between 0 and Count - 1.
        /// </summary>
        int selectedIndex = 5;
        Vector2 CenterPos = new Vector2(580, 500);
        string filePath = "Marketing/";
        /// <summary>
        /// Vertical step per position away from the centre; because it is negative, side entries
        /// move down the screen, since Y grows downward.
        /// </summary>
        int BoxOffset = -10;
        int BoxXOffset = 100;
        /// <summary>
        /// An entry's alpha drops by AlphaOffset for each step away from the centre and is clamped
        /// at 0 in SetBoxes.
        /// </summary>
        byte CenterAlpha = 255;
        int AlphaOffset = 30;
        float SelectedScale = .66f;

        public BoxArtManager(ContentManager Content)
        {
            content = Content;
            Boxes = new List<BoxArtObject>();
            LoadBox("GSABR");
            LoadBox("AHF");
            LoadBox("TAHR");
            LoadBox("CITG");
            LoadBox("HSZM");
            LoadBox("JPW");
            LoadBox("AB");
            LoadBox("SA");
            LoadBox("AM1");
            LoadBox("AM2");
            LoadBox("AM4");
        }

        /// <summary>
        /// Loads five textures under Marketing/: the name itself, then the name with SS1, SS2, SS3
        /// and D appended, in that argument order; ContentManager.Load throws on a missing asset,
        /// so every name needs all five.
        /// </summary>
        public void LoadBox(string Path)
        {
            Boxes.Add(new BoxArtObject(content.Load<Texture2D>(filePath + Path),
                content.Load<Texture2D>(filePath + Path + "SS1"),
                content.Load<Texture2D>(filePath + Path + "SS2"),
                content.Load<Texture2D>(filePath + Path + "SS3"),
                content.Load<Texture2D>(filePath + Path + "D")));
        }

        public void SetBoxes()
        {
            Color col = Color.White;
            Vector2 PosToSet = Vector2.Zero;
            //Right
            for (int i = Boxes.Count - 1; i > selectedIndex; i--)
            {
                // Entries after the selected one move 100 left and 10 down per step; with
                // selectedIndex 5, entry 7 targets (380, 520) with alpha 255 - 60 = 195.
                PosToSet.Y = CenterPos.Y - ((i - selectedIndex) * BoxOffset);
                PosToSet.X = CenterPos.X - ((i - selectedIndex) * BoxXOffset);
                // Math.Max runs before the byte cast, so distances of 9 or more give 0 instead of
                // wrapping around.
                col.A = (byte)Math.Max(0, CenterAlpha - (i - selectedIndex) * AlphaOffset);
                Boxes[i].SetDesired(PosToSet, col, .44f);
            }
            //Left
            for (int i = 0; i < selectedIndex; i++)
            {
                PosToSet.Y = CenterPos.Y - ((selectedIndex - i) * BoxOffset);
                // Entries before the selected one mirror this to the right, with X growing by 100
                // per step.
                PosToSet.X = CenterPos.X + ((selectedIndex - i) * BoxXOffset);
                col.A = (byte)Math.Max(0, CenterAlpha - (selectedIndex - i) * AlphaOffset);
                Boxes[i].SetDesired(PosToSet, col, .44f);
            }

            PosToSet.Y = (int)CenterPos.Y;
            // The selected entry sits 40 left of CenterPos, fully opaque and at SelectedScale
            // instead of the .44 used for the rest.
            PosToSet.X = (int)CenterPos.X-40;
            Boxes[selectedIndex].SetDesired(PosToSet, Color.White, SelectedScale);
            // Update runs on every entry only after all targets are set, so each call recomputes
            // and steps the whole layout once.
            for (int i = 0; i < Boxes.Count; i++)
            {
                Boxes[i].Update();
            }
        }

        public void Draw(SpriteBatch sprite)
        {
            
            //Right
            for (int i = Boxes.Count - 1; i > selectedIndex; i--)
            {
                // On each side the far entries are drawn before the near ones, so with deferred
                // sorting the nearer covers overlap the farther ones.
                Boxes[i].Draw(sprite);
            }
            //Left
            for (int i = 0; i < selectedIndex; i++)
            {
                Boxes[i].Draw(sprite);
            }
            // Drawn last so the selected entry lies on top of both sides.
            Boxes[selectedIndex].DrawSelected(sprite);
        }

        public void NextScreenShot()
        {
            Boxes[selectedIndex].PreviousScreenShot();
        }

        public void PrevScreenShot()
        {
            Boxes[selectedIndex].NextScreenShot();
        }

        public void NextBox()
        {
            // Stops at the last entry; there is no wrap-around, and a higher index lies further
            // left in the layout.
            if (selectedIndex < Boxes.Count - 1)
            {
                selectedIndex++;
                //This forces back. Kind of a cool trick. Think it will stay though.
                Boxes[selectedIndex].screenShotIndex = 3;
                Boxes[selectedIndex].NextScreenShot();
            }
        }

        public void PreviousBox()
        {
            if (selectedIndex > 0)
            {
                selectedIndex--;
                Boxes[selectedIndex].screenShotIndex = 3;
                Boxes[selectedIndex].NextScreenShot();
            }
        }
    }
}
