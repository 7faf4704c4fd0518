using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using AvatarHotDog;

namespace Highscores
{
    /// <summary>
    /// Keeps the title's high-score table best-first, saved in the title's storage and shared
    /// through a network session. Storage is opened once both GoodToGetStorage and
    /// userWantsToLoad_ are set.
    /// </summary>
    public class HighscoreComponent : GameComponent
    {
        #region Variables
        /// <summary>
        /// The component last made.
        /// </summary>
        public static HighscoreComponent Global;
        public static string HostType = "HighscoreComponent";

        const string FileName = "Highscores.txt";

        public event HighscoresChanged HighscoresChanged;

        /// <summary>
        /// Null until the saved table has been read back.
        /// </summary>
        public StorageDevice storage_;
        public bool GoodToGetStorage, userWantsToLoad_;
        public PlayerIndex playerIndex;
        public GameTime gameTime;

        public NetworkSession session_;
        PacketWriter writer_ = new PacketWriter();
        PacketReader reader_ = new PacketReader();

        string title_;
        List<Highscore> scores_ = new List<Highscore>();
        #endregion

        public HighscoreComponent(Game game, object o, string name)
            : base(game)
        {
            title_ = name;
            Global = this;
        }

        #region Update
        /// <summary>
        /// Opens storage when asked to, then merges the scores other machines send.
        /// </summary>
        public void Update()
        {
            if (!Enabled)
                return;

            try
            {
                if (storage_ == null)
                {
                    if (GoodToGetStorage && userWantsToLoad_)
                    {
                        // Asked once: a failed load waits for the next request.
                        userWantsToLoad_ = false;
                        Load();
                    }
                    return;
                }

                foreach (LocalNetworkGamer gamer in session_.LocalGamers)
                {
                    while (gamer.IsDataAvailable)
                    {
                        NetworkGamer sender;
                        gamer.ReceiveData(reader_, out sender);
                        Highscore hs = new Highscore();
                        if (hs.Read(reader_) && !Contains(hs))
                        {
                            hs.IsLocal = false;
                            Add(hs);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", HostType, ex.Message));
            }
        }

        void Load()
        {
            StorageDevice device = new StorageDevice();
            using (StorageContainer container = device.OpenContainer(title_))
            {
                string path = Path.Combine(container.Path, FileName);
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        Highscore hs = new Highscore();
                        if (hs.Decode(line))
                            Insert(hs);
                    }
                }
            }
            session_ = NetworkSession.Create(NetworkSessionType.SystemLink, 4, 31);
            storage_ = device;
        }
        #endregion

        #region Scores
        /// <summary>
        /// Records score for the gamer on that pad, saves the table and sends the score on.
        /// </summary>
        public void SetNewScore(PlayerIndex index, int score, int message)
        {
            Highscore hs = new Highscore();
            hs.When = DateTime.Now;
            hs.Gamer = HighScoreManager.NameFromPlayer(index);
            hs.Score = score;
            hs.Message = message;
            hs.IsLocal = true;
            Add(hs);

            if (session_.LocalGamers.Count > 0 && hs.Write(writer_))
                session_.LocalGamers[0].SendData(writer_, SendDataOptions.Reliable);
        }

        /// <summary>
        /// Fills scores best-first and returns how many were filled.
        /// </summary>
        public int GetHighscores(Highscore[] scores)
        {
            int n = Math.Min(scores.Length, scores_.Count);
            scores_.CopyTo(0, scores, 0, n);
            return n;
        }

        /// <summary>
        /// As above, with only the scores of the gamer on that pad.
        /// </summary>
        public int GetHighscores(Highscore[] scores, PlayerIndex index)
        {
            string gamer = HighScoreManager.NameFromPlayer(index);
            int n = 0;
            for (int i = 0; i < scores_.Count && n < scores.Length; i++)
                if (scores_[i].Gamer == gamer)
                    scores[n++] = scores_[i];
            return n;
        }

        bool Contains(Highscore hs)
        {
            foreach (Highscore s in scores_)
                if (s.CompareTo(hs) == 0)
                    return true;
            return false;
        }

        /// <summary>
        /// Inserts before the first score that sorts after it.
        /// </summary>
        void Insert(Highscore hs)
        {
            int i = 0;
            while (i < scores_.Count && scores_[i].CompareTo(hs) <= 0)
                i++;
            scores_.Insert(i, hs);
        }

        void Add(Highscore hs)
        {
            Insert(hs);
            Save();
            if (HighscoresChanged != null)
                HighscoresChanged(this, scores_[0]);
        }

        /// <summary>
        /// Writes the whole table, one encoded score a line.
        /// </summary>
        void Save()
        {
            try
            {
                using (StorageContainer container = storage_.OpenContainer(title_))
                {
                    string[] lines = new string[scores_.Count];
                    for (int i = 0; i < scores_.Count; i++)
                        lines[i] = scores_[i].Encode();
                    File.WriteAllLines(Path.Combine(container.Path, FileName), lines);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", HostType, ex.Message));
            }
        }
        #endregion
    }
}
