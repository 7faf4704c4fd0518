/*
 * Opens Xbox LIVE Guide windows for one controller: the marketplace for buying, or a
 * compose-message window for recommending the game. Both public entry points first look through
 * the signed-in gamers for the given pad and act only if that gamer is signed in to LIVE. A buy
 * request without such a gamer instead shows an alert asking for another profile. Each Guide
 * window is opened only while the Guide is not visible, and MakeSwitchProfile and TellAFriend
 * swallow any exception.
 */
using System;
using System.Collections.Generic;
using Avatar_Jetpack.GameScreens.MenuScreens;
using Left4Donut;
using AvatarHotDog;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace Avatar_Jetpack
{
    public class Store
    {
        /// <summary>
        /// Does nothing outside trial mode. Example: X pressed on pad Two with no LIVE gamer signed
        /// in on Two leaves LiveConnection false, so the alert is shown instead of the marketplace.
        /// </summary>
        public void ActivateBuyScreen(PlayerIndex player)
        {
            if (Guide.IsTrialMode)
            {
                bool LiveConnection = false;

                for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
                {
                    if (Gamer.SignedInGamers[i].PlayerIndex == player)
                    {
                        if (Gamer.SignedInGamers[i].IsSignedInToLive)
                        {
                            LiveConnection = true;
                        }
                    }
                }
                if (LiveConnection)
                {
                    if (!Guide.IsVisible)
                    {
                        Guide.ShowMarketplace(player);
                    }
                }
                else
                {
                    MakeSwitchProfile();
                }
            }
        }
        public void MakeSwitchProfile()
        {
            try
            {
                if (!Guide.IsVisible)
                {
                    List<string> btns = new List<string>();
                    btns.Add("OK");

                    // Asynchronous: returns at once with a single OK button (index 0 as the
                    // default) and calls ShowSignIn when the box is dismissed.
                    Guide.BeginShowMessageBox("Xbox LIVE Account Required",
                                            "Please use a controller with a valid Xbox LIVE profile to purchase",
                                            btns, 0, MessageBoxIcon.Alert,
                                            ShowSignIn, null);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Only completes the asynchronous message box; the returned button choice is discarded and
        /// no sign-in is started here.
        /// </summary>
        private void ShowSignIn(IAsyncResult Result)
        {
            Guide.EndShowMessageBox(Result);
        }
        public void TellAFriend(PlayerIndex player)
        {
            try
            {
                bool LiveConnection = false;

                for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
                {
                    if (Gamer.SignedInGamers[i].PlayerIndex == player)
                    {
                        if (Gamer.SignedInGamers[i].IsSignedInToLive)
                        {
                            LiveConnection = true;
                        }
                    }
                }
                if (LiveConnection)
                {
                    if (!Guide.IsVisible)
                    {
                        string Subject = "Check Out Avatar Bowman On XBLIG";
                        Guide.ShowComposeMessage(player, Subject, null);
                        // Counted only after ShowComposeMessage returns without throwing; an
                        // exception skips the increment and lands in the empty catch.
                        HighScoreManager.NumFriendsTold++;
                    }
                }
            }
            catch
            {

            }
        }
    }
}
