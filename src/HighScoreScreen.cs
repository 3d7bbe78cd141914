using System.Collections.Generic;

namespace PlatformerGSM
{
    /// <summary>
    /// The high-score table: score, name and level reached, a row each.
    /// </summary>
    class HighScoreScreen : InfoScreen
    {
        public HighScoreScreen()
            : base(GetRows())
        {
        }

        static string[] GetRows()
        {
            List<string> rows = new List<string>();
            rows.Add("Score\tName\tLevel");

            foreach (PlayerHighScore highScore in HighScoreUtils.LoadHighScores())
                rows.Add(highScore.Score + "\t" + highScore.PlayerName + "\t" + highScore.Level);

            return rows.ToArray();
        }
    }
}
