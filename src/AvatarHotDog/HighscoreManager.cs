/*
 * Wraps a HighscoreComponent so the game can submit scores, fetch the global and local high-score
 * tables and draw them. Initilize must run first: it creates the component disabled and not yet
 * allowed to get storage. GetStorage raises that flag, and GetAllInitialData enables the component
 * for a player index the first time it is called. Update feeds game time to the component and
 * ticks it each frame, discarding any exception it throws. AddHighScore and GetHighScores act only
 * once the component's global storage exists, and GetHighScores fills the arrays and counts that
 * Draw reads.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Highscores;
using Microsoft.Xna.Framework.GamerServices;

namespace AvatarHotDog
{
    public class HighScoreManager
    {
        #region Variables
        /// <summary>
        /// Passed as the third argument of every SetNewScore call; being static, one value is
        /// shared by all instances.
        /// </summary>
        public static int NumFriendsTold = 0;

        /// <summary>
        /// Makes GetAllInitialData enable the component and reset the local array only on its first
        /// call.
        /// </summary>
        public bool InitialDataReceved = false;
        public bool ScoreAdded = true;

        public HighscoreComponent hsc;

        /// <summary>
        /// Static and overwritten on every GetAllInitialData call, including calls after the first.
        /// </summary>
        public static PlayerIndex index;

        #region Local
        /// <summary>
        /// Fixed 20-slot buffer filled by GetHighScores; only the first NumLocalScores entries are
        /// valid.
        /// </summary>
        private Highscore[] LocalScores = new Highscore[20];
        public long TotalKills = 0;   // Initilize TotalKills to 0.
        /// <summary>
        /// Set to true by AddHighScore after a score is submitted and never cleared in this class.
        /// </summary>
        public bool LocalInfoFound = false;   // Initilize to false.
        #endregion

        #region Global
        /// <summary>
        /// Filled by GetHighScores; only the first NumGlobalScores entries are valid, and Draw
        /// shows at most ten of them.
        /// </summary>
        private Highscore[] GlobalScores = new Highscore[20];

        /// <summary>
        /// Both counts stay zero until GetHighScores runs with storage present, so before that Draw
        /// draws no rows.
        /// </summary>
        private int NumGlobalScores = 0;
        private int NumLocalScores = 0;

        /// <summary>
        /// Colour for the local player's row; UnselectedColor is used for the global rows.
        /// </summary>
        private Color SelectedColor = new Color(55, 183, 211);
        private Color UnselectedColor = new Color(250, 247, 200) ;
        #endregion
        #endregion

        #region Initilize Functions
        /// <summary>
        /// Every other method dereferences hsc, so this must be called before any of them.
        /// </summary>
        public void Initilize(Game G)
        {
            hsc = new HighscoreComponent(G,
                null, "Left4Donut");

            hsc.Enabled = false;
            hsc.GoodToGetStorage = false;
        }   // (End) public void Initilize

        /// <summary>
        /// Only raises the flag that Initilize cleared; nothing is read here.
        /// </summary>
        public void GetStorage()
        {
            hsc.GoodToGetStorage = true;
        }

        public void GetAllInitialData(PlayerIndex Pindex)
        {
            index = Pindex;
            
            if (!InitialDataReceved)
            {
                hsc.Enabled = true;
                // Discards any local results from before the component was enabled.
                LocalScores = new Highscore[20];
                
                hsc.playerIndex = Pindex;
                InitialDataReceved = true;
            }
        }   // (End) public void GetAllInitialData

        #endregion

        #region Update Function
        /// <summary>
        /// The game time is stored on the component before it updates so that it sees the current
        /// frame's time.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            hsc.gameTime = gameTime;

            // Any exception from the component's update is caught and discarded, so a failure
            // there does not stop the game loop.
            try
            {
                hsc.Update();
            }
            catch (Exception)
            {
            }
        }   // (End) public void Update

        /// <summary>
        /// In trial mode, or while storage is null, the score is dropped rather than kept for
        /// later.
        /// </summary>
        public void AddHighScore(int Score, PlayerIndex Index)
        {
            if (!Guide.IsTrialMode && HighscoreComponent.Global.storage_ != null)
            {
                hsc.SetNewScore(Index, Score, NumFriendsTold);

                LocalInfoFound = true;

            } 
        }   // (End) public void AddHighScore

        /// <summary>
        /// Returns the gamertag of the signed-in gamer at that index, or "Guest" when no signed-in
        /// gamer matches.
        /// </summary>
        static public string NameFromPlayer(PlayerIndex player)
        {
            string Gamertag = "Guest";

            foreach (SignedInGamer s in SignedInGamer.SignedInGamers)
                if (s.PlayerIndex == player)
                {
                    Gamertag = s.Gamertag;
                    break;
                }

            return Gamertag;
        }   // (End) static public string NameFromPlayer

        #endregion

        #region Get Functions
        /// <summary>
        /// Does nothing while storage is null, so earlier results and counts are kept until storage
        /// exists.
        /// </summary>
        public void GetHighScores()
        {
            if (HighscoreComponent.Global.storage_ != null)
                {
                    NumGlobalScores = HighscoreComponent.Global.GetHighscores(GlobalScores);
                    // The local table is requested for GameHelper.FirstPlayerIndex, not for the
                    // index stored by GetAllInitialData.
                    NumLocalScores = HighscoreComponent.Global.GetHighscores(LocalScores,
                        Left4Donut.Game1.GameHelper.FirstPlayerIndex);

                }
        }   // (End) public void GetHighScores
        #endregion

        #region Draw Functions
        /// <summary>
        /// Uses the shared spriteBatch, so it must be called between that batch's Begin and End.
        /// </summary>
        public void Draw(Vector2 OffsetPos)
        {
            float XOffset = 1.0f;
            float YOffset = 1.0f;
            float Vgap = 33;
            float Scale = 0.4f;
            
            int TotalLocal = 0;

            // Sums the Message field over every valid global entry, not just the ten that are
            // drawn; the total is shown only while the left shoulder is held.
            for (int i = 0; i < NumGlobalScores; i++)
                TotalLocal += GlobalScores[i].Message;

            #region Shadows
                // Black shadow pass drawn at a one-pixel offset before the coloured pass, so the
                // text drawn later sits on top. For example, row 3 goes at y = 1 + 3 * 33 = 100
                // plus OffsetPos.
                for (int i = 0; i < Math.Min(10, NumGlobalScores); i++)
                {
                    string ScoreString = GlobalScores[i].Score.ToString();
                    Left4Donut.Game1.spriteBatch.DrawString(Left4Donut.GlobalResourceLibrary.Font,
                        GlobalScores[i].Gamer.ToString(), new Vector2(
                            XOffset, YOffset + i * Vgap) + OffsetPos, Color.Black, 0,
                        Vector2.Zero, Scale, SpriteEffects.None, 0);
                    // The score column is 600 pixels to the right of the name column.
                    Left4Donut.Game1.spriteBatch.DrawString(Left4Donut.GlobalResourceLibrary.Font, ScoreString,
                        new Vector2(XOffset + 600, YOffset + i * Vgap) + OffsetPos, Color.Black, 0,
                        Vector2.Zero, Scale, SpriteEffects.None, 0);

                }   // (End) for i

                // The local row starts at y 360, below ten global rows (10 * 33 = 330).
                YOffset = 360;

                // Bounded by Math.Min(1, ...), so at most the first local entry is drawn.
                for (int i = 0; i < Math.Min(1, NumLocalScores); i++)
                {
                    string ScoreString = LocalScores[i].Score.ToString();
                    Left4Donut.Game1.spriteBatch.DrawString(Left4Donut.GlobalResourceLibrary.Font,
                        LocalScores[i].Gamer.ToString(), new Vector2(
                            XOffset, YOffset + i * Vgap) + OffsetPos, Color.Black, 0,
                        Vector2.Zero, Scale, SpriteEffects.None, 0);
                    Left4Donut.Game1.spriteBatch.DrawString(Left4Donut.GlobalResourceLibrary.Font, ScoreString,
                        new Vector2(XOffset + 600, YOffset + i * Vgap) + OffsetPos, Color.Black, 0,
                        Vector2.Zero, Scale, SpriteEffects.None, 0);

                }   // (End) for i
            #endregion

                #region Main Local and Global Tables
                // The coloured pass uses zero offsets, one pixel up and left of its shadow.
                XOffset = 00;
                YOffset = 00;

                for (int i = 0; i < Math.Min(10, NumGlobalScores); i++)
                {
                    string ScoreString = GlobalScores[i].Score.ToString();
                    Left4Donut.Game1.spriteBatch.DrawString(Left4Donut.GlobalResourceLibrary.Font,
                        GlobalScores[i].Gamer.ToString(), new Vector2(
                            XOffset, YOffset + i * Vgap) + OffsetPos, UnselectedColor, 0,
                        Vector2.Zero, Scale, SpriteEffects.None, 0);
                    Left4Donut.Game1.spriteBatch.DrawString(Left4Donut.GlobalResourceLibrary.Font, ScoreString,
                        new Vector2(XOffset + 600, YOffset + i * Vgap) + OffsetPos, UnselectedColor, 0,
                        Vector2.Zero, Scale, SpriteEffects.None, 0);

                }   // (End) for i

                YOffset = 360;

                for (int i = 0; i < Math.Min(1, NumLocalScores); i++)
                {
                    string ScoreString = LocalScores[i].Score.ToString();
                    Left4Donut.Game1.spriteBatch.DrawString(Left4Donut.GlobalResourceLibrary.Font,
                        LocalScores[i].Gamer.ToString(), new Vector2(
                            XOffset, YOffset + i * Vgap) + OffsetPos, SelectedColor, 0,
                        Vector2.Zero, Scale, SpriteEffects.None, 0);
                    Left4Donut.Game1.spriteBatch.DrawString(Left4Donut.GlobalResourceLibrary.Font, ScoreString,
                        new Vector2(XOffset + 600, YOffset + i * Vgap) + OffsetPos, SelectedColor, 0,
                        Vector2.Zero, Scale, SpriteEffects.None, 0);

                }   // (End) for i
                #endregion

            // Drawn at a fixed screen position that ignores OffsetPos.
            if (Left4Donut.Game1.GameHelper.IsButtonDown(Buttons.LeftShoulder))
            {
                Left4Donut.Game1.spriteBatch.DrawString(Left4Donut.GlobalResourceLibrary.Font,
                TotalLocal.ToString(), new Vector2(100, 100),
                Color.White, 0, Vector2.Zero, Scale,
                SpriteEffects.None, 0);

            }
        }   // (End) public void Draw

        #endregion
    }   // (End) public class HighScoreManager
}   // (End) namespace AvatarHotDog
