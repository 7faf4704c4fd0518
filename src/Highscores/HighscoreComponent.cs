// PLACEHOLDER: to be written (issue 7)
using Microsoft.Xna.Framework;

namespace Highscores
{
    public class HighscoreComponent : GameComponent
    {
        public static HighscoreComponent Global;
        public static string HostType = "HighscoreComponent";
        public object storage_;
        public bool GoodToGetStorage, userWantsToLoad_;
        public PlayerIndex playerIndex;
        public GameTime gameTime;
        public HighscoreComponent(Game game, object o, string name) : base(game) { Global = this; }
        public void Update() { }
        public void SetNewScore(PlayerIndex index, int score, int message) { }
        public int GetHighscores(Highscore[] scores) { return 0; }
        public int GetHighscores(Highscore[] scores, PlayerIndex index) { return 0; }
    }
}
