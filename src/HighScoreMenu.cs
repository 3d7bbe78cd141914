namespace PlatformerGSM
{
    /// <summary>
    /// Back, over the HighScoreScreen.
    /// </summary>
    class HighScoreMenu : InfoMenuScreen
    {
        public HighScoreMenu()
            : base("High Scores")
        {
        }
    }
}
