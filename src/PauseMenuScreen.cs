using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using EasyStorage;

namespace PlatformerGSM
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        #region Fields

        /// <summary>
        /// Kept as a field so Update can remove it once the game is no longer a trial.
        /// </summary>
        MenuEntry unlockMenuEntry;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenuScreen()
            : base("Paused")
        {

            // Together with the fade in Draw, this lets the paused game show dimmed beneath the
            // menu.
            IsPopup = true;

            // Pause the game music when pausing
            MediaPlayer.Pause();

            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume Game");
            MenuEntry saveGameMenuEntry = new MenuEntry("Save Completed Progress");
            unlockMenuEntry = new MenuEntry("Unlock Full Game");
            MenuEntry viewControlsMenuEntry = new MenuEntry("View Controls");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit Game");

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += ResumeGameMenuEntrySelected;
            saveGameMenuEntry.Selected += SaveGameOptions;
            unlockMenuEntry.Selected += UnlockMenuEntrySelected;
            viewControlsMenuEntry.Selected += ViewControlsEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(saveGameMenuEntry);

            // Entry order is the menu order: resume, save, unlock only in trial, controls, quit.
            if (Guide.IsTrialMode)
            {
                MenuEntries.Add(unlockMenuEntry);
            }

            MenuEntries.Add(viewControlsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }

        #endregion

        /// <summary>
        /// displays save game options
        /// </summary>

        void SaveGameOptions(object sender, PlayerIndexEventArgs e)
        {

            #region check if will save

            // Checks run in order: a finished level, the full game, then a signed-in gamer. Any
            // failure shows a message box and writes nothing.
            if (GSMGame.GameLevelIndex < 1)
            {
                MessageBoxScreen confirmSaveMessageBox = new MessageBoxScreen("Complete a level first!", false);

                ScreenManager.AddScreen(confirmSaveMessageBox, e.PlayerIndex);

            }

            else
            {
                if (Guide.IsTrialMode)
                {
                    MessageBoxScreen confirmSaveMessageBox = new MessageBoxScreen("Save disabled in Trial.", false);

                    ScreenManager.AddScreen(confirmSaveMessageBox, e.PlayerIndex);
                }

                else
                {
                    // The lookup uses the controller that picked the entry, not ControllingPlayer.
                    if (Gamer.SignedInGamers[e.PlayerIndex] == null)
                    {
                        MessageBoxScreen confirmSaveMessageBox = new MessageBoxScreen("Signin required for Save.", false);

                        ScreenManager.AddScreen(confirmSaveMessageBox, e.PlayerIndex);
                    }
                    else
                    {
                        try
                        {
                            if (Gamer.SignedInGamers[e.PlayerIndex] == null)
                            {
                                GSMGame.MyGamertag = "(Guest)";
                            }

                            else
                            {
                                // The gamertag becomes part of the save file name, so each profile
                                // has its own save.
                                GSMGame.MyGamertag = Gamer.SignedInGamers[e.PlayerIndex].Gamertag;
                            }

                            SaveGameSafely(sender, e, GSMGame.MyGamertag);
                        }

                        catch (Exception ex)
                        {
                            String err = "An error occured during save: " + ex.Message;
                            ScreenManager.AddScreen(new MessageBoxScreen(err, false), e.PlayerIndex);
                        }
                    }
                }
            }
            #endregion

        }
            

        /// <summary>
        /// Shows the marketplace when the trial prompt is accepted
        /// </summary>
        void PromptSaveDuringTrialAccepted(object sender, PlayerIndexEventArgs e)
        {
            // GamerPrivilegeException is caught so the player sees a message box instead. The
            // pause menu is removed either way.
            try
            {
                Guide.ShowMarketplace(e.PlayerIndex);
            }
            catch (GamerPrivilegeException)
            {
                MessageBoxScreen confirmSaveMessageBox = new MessageBoxScreen("Please use Xbox Live account.", false);
                ScreenManager.AddScreen(confirmSaveMessageBox, e.PlayerIndex);
            }

            // close pause menu
            ScreenManager.RemoveScreen(this);
        }

        /// <summary>
        /// Save game safely.
        /// </summary>
        void SaveGameSafely(object sender, PlayerIndexEventArgs e, String filename)
        {
            // If the device isn't ready, nothing is written, but the menu still closes below.
            if (Global.SaveDevice.IsReady)
            {
                Global.SaveDevice.SaveAsync(Global.containerName,
                                             Global.filenamePrefix + filename,
                                             delegate(Stream stream)
                {
                    // Two lines: score, then level index. For example, score 1200 at level 2 is
                    // written as "1200" and "2".
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        writer.WriteLine(GSMGame.GameScore);
                        writer.WriteLine(GSMGame.GameLevelIndex);

                    }
                }
            );
            }

                // Runs right after the write is requested, without waiting for the async save. It
                // resumes the music and closes the menu.
                OnCancel(e.PlayerIndex); 
        }


        /// <summary>
        /// Event handler for when the unlock project menu entry is selected.
        /// </summary>
        void UnlockMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            try
            {
                // Buying the full game through the marketplace ends trial mode, and Update then
                // drops this entry.
                Guide.ShowMarketplace(e.PlayerIndex);
            }

            catch (GamerPrivilegeException)
            {
                MessageBoxScreen confirmUnlockMessageBox = new MessageBoxScreen("Please use Xbox Live account.", false);

                ScreenManager.AddScreen(confirmUnlockMessageBox, e.PlayerIndex);
            }
        }



        /// <summary>
        /// Event handler for when the viewcontrols menu entry is selected.
        /// </summary>
        void ViewControlsEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen controlsMessageBox = new MessageBoxScreen("A = Jump, X = Throw, Y = Sword", false);
            ScreenManager.AddScreen(controlsMessageBox, e.PlayerIndex);
        }



        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox =
                new MessageBoxScreen("Quitting so soon?");

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            // Only Accepted is handled; cancelling the box returns to the pause menu.
            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }


        /// <summary>
        /// Event handler for when the user selects ok on the 'return to main menu'
        /// message box. This uses the loading screen to transition from the playing screen screen 
        /// to the main menu screen.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Music is stopped rather than left paused before loading returns to the main menu.
            MediaPlayer.Stop();

            LoadingScreen.Load(ScreenManager, false, null,
                new BackgroundScreen(),
                new MainMenuScreen());
        }

        /// <summary>
        /// Event handler for when the Resume Game menu entry is selected.
        /// </summary>
        void ResumeGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {

            // Resume only applies to paused music. OnCancel repeats this check, so the second
            // check finds it already playing.
            if (MediaPlayer.State == MediaState.Paused)
            {
                MediaPlayer.Resume();
            }

            OnCancel(e.PlayerIndex);
        }

        /// <summary>
        /// Overrides the base class OnCancel method, so the paused music resumes when the menu closes
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Covers the back button as well as Resume and a finished save, so music restarts
            // however the menu closes.
            if (MediaPlayer.State == MediaState.Paused)
            {
               MediaPlayer.Resume();
            }

            base.OnCancel(playerIndex);
        }

        /// <summary>
        /// Updates the pause menu screen each frame
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
            bool coveredByOtherScreen)
        {
            // removes unlock option once the full game is unlocked
            if (!Guide.IsTrialMode)
            {
                // Checked every frame, so a purchase made while the menu is open removes the entry
                // at once.
                MenuEntries.Remove(unlockMenuEntry);
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        #region Update and Draw

        /// <summary>
        /// Two thirds of the transition alpha dims the game without hiding it.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            //draws the menu
            base.Draw(gameTime);
        }


        #endregion
    }
}
