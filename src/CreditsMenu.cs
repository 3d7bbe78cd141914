namespace PlatformerGSM
{
    /// <summary>
    /// Back, over the CreditsScreen.
    /// </summary>
    class CreditsMenu : InfoMenuScreen
    {
        public CreditsMenu()
            : base("Credits")
        {
        }
    }
}
