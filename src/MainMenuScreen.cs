/*
 * Builds the opening menu and routes each entry. Play Game resets the score and hands over to the
 * loading screen, which exits every screen, this one included. Load Game and Options are pushed on
 * top, so this menu stays beneath them. Exit and the cancel input both end in the OnCancel
 * override, which quits the game.
 */
using Microsoft.Xna.Framework;

namespace PlatformerGSM
{
    /// <summary>
    /// The first menu: a new game, a saved game, the options, or leave.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        public MainMenuScreen()
            : base("Main Menu")
        {
            MenuEntry playGameMenuEntry = new MenuEntry("Play Game");
            MenuEntry loadGameMenuEntry = new MenuEntry("Load Game");
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry exitMenuEntry = new MenuEntry("Exit");

            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            loadGameMenuEntry.Selected += LoadGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            // The event-shaped OnCancel in MenuScreen forwards to the virtual one, so picking Exit
            // quits the game just as cancel does.
            exitMenuEntry.Selected += OnCancel;

            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(loadGameMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

        /// <summary>
        /// A new game: no score yet, and the level after -1 is the first.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            GSMGame.GameScore = 0;
            // True makes the loading screen show its message while the gameplay screen loads.
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new GameplayScreen(-1));
        }

        void LoadGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new LoadGamesScreen(), e.PlayerIndex);
        }

        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(), e.PlayerIndex);
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ScreenManager.Game.Exit();
        }
    }
}
