namespace PlatformerGSM
{
    /// <summary>
    /// The edition and what the game is built on.
    /// </summary>
    class CreditsScreen : InfoScreen
    {
        public CreditsScreen()
            : base(new string[]
            {
                "PlatformerGSM: " + GameVersion.gameTitle,
                "A 2D platformer written against XNA",
                "Running on MonoGame",
            })
        {
        }
    }
}
