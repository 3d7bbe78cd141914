/*
 * Builds the options menu: three entries push help, high-score and credits screens onto the screen
 * manager, and Back cancels through MenuScreen. Entries start with empty text and are named by
 * SetMenuEntryText, and the order they are added to MenuEntries fixes their on-screen order. The
 * class also holds handlers for a marketplace prompt and for restoring a saved score and level
 * from the save device.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

using EasyStorage;

namespace PlatformerGSM
{
    class OptionsMenuScreen : MenuScreen
    {
		    #region Fields
        MenuEntry helpMenuEntry;
        MenuEntry scoresMenuEntry;
        MenuEntry creditsMenuEntry;

        #endregion
		
        public OptionsMenuScreen() : base("Options")
        {
            // Menus
            helpMenuEntry = new MenuEntry(string.Empty);
            scoresMenuEntry = new MenuEntry(string.Empty);
            creditsMenuEntry = new MenuEntry(string.Empty);

            // Set text
            SetMenuEntryText();

            // Back is added after the other three entries, so it sits at the bottom of the list.
            MenuEntry backMenuEntry = new MenuEntry("Back");

            //Set up
            backMenuEntry.Selected += OnCancel;
            helpMenuEntry.Selected += LoadHelpScreen;
            scoresMenuEntry.Selected += LoadHighScores;
            creditsMenuEntry.Selected += ShowCreditsScreen;

            //Add entries to list
            MenuEntries.Add(helpMenuEntry);
            MenuEntries.Add(scoresMenuEntry);
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(backMenuEntry);

            // Update values
            SetMenuEntryText();
        }

        void LoadHelpScreen(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new HelpScreen(), null);
        }

        void LoadHighScores(object sender, PlayerIndexEventArgs e)
        {
            // Two screens are pushed, and the menu goes second so it sits above the score display.
            ScreenManager.AddScreen(new HighScoreScreen(), null);
            ScreenManager.AddScreen(new HighScoreMenu(), null);
        }

        void ShowCreditsScreen(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new CreditsScreen(), null);
            ScreenManager.AddScreen(new CreditsMenu(), null);
        }

        void PromptLoadDuringTrialAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Whether the marketplace opens or the privilege error box is shown instead, the
            // options screen is removed afterwards.
            try
            {
                Guide.ShowMarketplace(e.PlayerIndex);
            }
            catch (GamerPrivilegeException)
            {
                MessageBoxScreen error = new MessageBoxScreen(
                    "Please use Xbox Live account.", false);
                ScreenManager.AddScreen(error, e.PlayerIndex);
            }

            // Remove option screen from the stack.
            ScreenManager.RemoveScreen(this);
        }

        void LoadGameSafely(object sender, PlayerIndexEventArgs e, String filename)
        {
            // The save is read as text, with the score on the first line and the level index on
            // the second; a non-numeric line makes Int32.Parse throw inside the callback.
            if (Global.SaveDevice.FileExists(Global.containerName, Global.filenamePrefix + filename))
            {
                Global.SaveDevice.Load(Global.containerName, Global.filenamePrefix + filename,
                    delegate(System.IO.Stream stream)
                    {
                        using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                        {
                            GSMGame.GameScore = Int32.Parse(reader.ReadLine());
                            GSMGame.GameLevelIndex = Int32.Parse(reader.ReadLine());
                        }
                    });

                // The gameplay screen is built from the stored index minus one; for example, a
                // stored 4 starts GameplayScreen(3).
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new GameplayScreen(GSMGame.GameLevelIndex - 1));
            }
            else // no save file found
            {
                string message = "No save file found";

                // include the user name if we can
                // (unlikely since we don't allow saving
                // without a valid signed-in user)
                if (GSMGame.MyGamertag != null)
                {
                    message += "\n for " + GSMGame.MyGamertag;
                }

                MessageBoxScreen noSaveFile = new MessageBoxScreen(message, false);
                ScreenManager.AddScreen(noSaveFile, e.PlayerIndex);
            }
        }

        /// <summary>
        /// Update Menu Options Text
        /// </summary>
        void SetMenuEntryText()
        {
            creditsMenuEntry.Text = "Credits";
            helpMenuEntry.Text = "Controls";
            scoresMenuEntry.Text = "High Scores";
        }
        
        /// <summary>
        /// Only forwards to MenuScreen, so Back and cancel behave exactly as the base class
        /// defines.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            base.OnCancel(playerIndex);
        }

    }
}
