using System;
using Microsoft.Xna.Framework;

namespace PlatformerGSM
{
    /// <summary>
    /// The title and Back entry over the InfoScreen added just before it. Back closes both.
    /// </summary>
    abstract class InfoMenuScreen : MenuScreen
    {
        protected InfoMenuScreen(string menuTitle)
            : base(menuTitle)
        {
            // A popup, so the InfoScreen beneath stays drawn.
            IsPopup = true;

            MenuEntry backMenuEntry = new MenuEntry("Back");
            backMenuEntry.Selected += OnCancel;
            MenuEntries.Add(backMenuEntry);
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            GameScreen[] screens = ScreenManager.GetScreens();
            screens[Array.IndexOf(screens, this) - 1].ExitScreen();

            base.OnCancel(playerIndex);
        }
    }
}
