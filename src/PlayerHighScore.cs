/*
 * Holds one high-score entry, made of name, score and level, and orders entries by score alone in
 * ascending order, so a sort puts the lowest first.
 */
using System;

namespace PlatformerGSM
{
    public class PlayerHighScore : IComparable
    {
        public string PlayerName;
        public int Score;
        public int Level;

        public PlayerHighScore(int score, string playerName, int level)
        {
            Score = score;
            PlayerName = playerName;
            Level = level;
        }

        public int CompareTo(object obj)
        {
            return this.Score.CompareTo(((PlayerHighScore)obj).Score);
        }
    }
}
