// Stand-in for Xbox LIVE's GamerServices: the guide, sign-in and the marketplace, which have no
// desktop counterpart. The game is a trial, nothing is ever bought, and no gamer is signed in;
// only the tests (through InternalsVisibleTo) change that.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        None,
        Error,
        Warning,
        Alert
    }

    public static class Guide
    {
        /// <summary>
        /// True (unpaid) unless a test sets it.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>
        /// The guide never stays open: a message box completes at once.
        /// </summary>
        public static bool IsVisible { get { return false; } }

        /// <summary>
        /// The title of the last message box shown, for the tests.
        /// </summary>
        internal static string LastMessageBoxTitle;

        /// <summary>
        /// There is no marketplace here, so nothing is bought.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton,
            MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            LastMessageBoxTitle = title;
            Console.WriteLine(title + ": " + text);
            MessageBoxResult result = new MessageBoxResult(state);
            if (callback != null)
                callback(result);
            return result;
        }

        /// <summary>
        /// The box was closed with its focused button.
        /// </summary>
        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return 0;
        }

        public static void ShowComposeMessage(PlayerIndex player, string text, IEnumerable<Gamer> recipients)
        {
        }

        class MessageBoxResult : IAsyncResult
        {
            public MessageBoxResult(object state)
            {
                AsyncState = state;
            }

            public object AsyncState { get; }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public string Gamertag { get; internal set; }
    }

    public class SignedInGamer : Gamer
    {
        internal SignedInGamer(string gamertag, PlayerIndex playerIndex, bool isSignedInToLive)
        {
            Gamertag = gamertag;
            PlayerIndex = playerIndex;
            IsSignedInToLive = isSignedInToLive;
        }

        public PlayerIndex PlayerIndex { get; }
        public bool IsSignedInToLive { get; }
    }

    public class SignedInGamerCollection : IEnumerable<SignedInGamer>
    {
        List<SignedInGamer> gamers = new List<SignedInGamer>();

        public int Count { get { return gamers.Count; } }

        public SignedInGamer this[int index] { get { return gamers[index]; } }

        /// <summary>
        /// The gamer on that pad, or null when none is signed in there.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                foreach (SignedInGamer gamer in gamers)
                    if (gamer.PlayerIndex == index)
                        return gamer;
                return null;
            }
        }

        internal void SignIn(SignedInGamer gamer)
        {
            gamers.Add(gamer);
        }

        internal void SignOutAll()
        {
            gamers.Clear();
        }

        public IEnumerator<SignedInGamer> GetEnumerator()
        {
            return gamers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return gamers.GetEnumerator();
        }
    }
}
