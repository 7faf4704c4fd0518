/*
 * Declares the callback signature for a change in a HighscoreComponent's scores.
 */
namespace Highscores
{
    public delegate void HighscoresChanged(
        HighscoreComponent sender, Highscore highestScore);
}
