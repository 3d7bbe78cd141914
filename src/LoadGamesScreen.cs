/*
 * Shows each saved game slot as a menu entry, draws a screenshot for the highlighted slot, and
 * lets the player load a slot after confirming it or wipe it with Y. The constructor builds the
 * entries from GSMGame.SavedFiles, and LoadContent reads the screenshot images into an array
 * indexed by slot. Update records the highlighted slot in selectedIndex. Draw and ClearGameSave
 * both read that index, so they act on whichever slot was highlighted in the latest Update.
 */
namespace PlatformerGSM
{
    using System;
    using System.IO;
    using System.Threading;
    using EasyStorage;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    // Lists the saved game slots, letting the player load one or delete it.
    internal class LoadGamesScreen : MenuScreen
    {
        SpriteBatch spriteBatch;
        GraphicsDevice graphicsDevice;
        /// <summary>
        /// One texture per slot, indexed by slot number; an element stays null when no image file
        /// exists for that slot or after its save is cleared.
        /// </summary>
        Texture2D[] screenshots = new Texture2D[3];
        string screenshotPath = "";
        /// <summary>
        /// Index of the highlighted slot entry, or null when Back or no entry is highlighted;
        /// recomputed on every Update.
        /// </summary>
        int? selectedIndex = null;

        public LoadGamesScreen()
            : base("Load Game")
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);           

            // Entry i is built for slot i, so menu index, slot index and screenshot index line up
            // for the slot entries.
            for (int i = 0; i < GSMGame.SavedFiles.SavedGames.Length; ++i)
            {
                if (GSMGame.SavedFiles != null)
                {
                    // A blank level name marks an empty slot; its entry is disabled and gets no
                    // Selected handler, so it cannot be loaded.
                    if (GSMGame.SavedFiles.SavedGames[i].LevelName == String.Empty)
                    {
                        MenuEntries.Add(new MenuEntry("Empty Slot"));
                        MenuEntries[i].Enabled = false;
                    }
                    else
                    {
                        MenuEntries.Add(new MenuEntry(GSMGame.SavedFiles.SavedGames[i].LevelName + " - " + GSMGame.SavedFiles.SavedGames[i].CurrentTime));
                        MenuEntries[i].Selected += GameMenuEntrySelected;
                        // The slot number is kept as text on the entry.
                        MenuEntries[i].SelectedText = i.ToString();
                    }
                }
            }

            // A disabled blank entry separates Back from the slot entries.
            MenuEntry blank = new MenuEntry(String.Empty);
            MenuEntry back = new MenuEntry("Back");
            back.Selected += OnCancel;

            blank.Enabled = false;

            MenuEntries.Add(blank);
            MenuEntries.Add(back);
        }   

        public override void LoadContent()
        {
            screenshotPath = "";

            if (spriteBatch == null)
            {
                spriteBatch = ScreenManager.SpriteBatch;
            }

            if (graphicsDevice == null)
            {
                graphicsDevice = ScreenManager.Game.GraphicsDevice;
            }

            // Each slot's screenshot is looked up by its slot number plus ".png"; a missing file
            // leaves that slot's texture null, which Draw skips.
            for (int i = 0; i < screenshots.Length; ++i)
            {
                if (File.Exists(screenshotPath + i + ".png"))
                {
                    using (Stream stream = File.OpenRead(screenshotPath + i + ".png"))
                    {
                        screenshots[i] = Texture2D.FromStream(graphicsDevice, stream);
                    }
                }
            }

            Thread.Sleep(1000);
            // Resetting elapsed time after the pause keeps the game's timing from treating the
            // delay as one long frame.
            ScreenManager.Game.ResetElapsedTime();
        }      

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            selectedIndex = null;

            // Takes the first highlighted entry that is not Back; with Back highlighted the index
            // stays null, so no screenshot is drawn and Y clears nothing.
            for (int i = 0; i < MenuEntries.Count; ++i)
            {
                if (MenuEntries[i].IsSelected && MenuEntries[i].Text != "Back")
                {
                    selectedIndex = i;
                    break;
                }

                selectedIndex = null;
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            // Slide the screenshot in and out while the screen is transitioning.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            Vector2 screenshotPosition = new Vector2(600, 325);

            // Pretty it up a bit.
            if (ScreenState == ScreenState.TransitionOn)
            {
                screenshotPosition.X -= transitionOffset * 256;
            }
            else
            {
                screenshotPosition.X += transitionOffset * 512;
            }

            if (selectedIndex != null)
            {
                spriteBatch.Begin();

                if (screenshots[selectedIndex.Value] != null)
                {
                    spriteBatch.Draw(screenshots[selectedIndex.Value], screenshotPosition, Color.White);
                }

                spriteBatch.End();
            }

            base.Draw(gameTime);
        }

        public override void HandleInput(InputState input)
        {
            // Y input is read only for the controlling player; with no controlling player set, Y
            // is ignored.
            if (ControllingPlayer != null)
            {
                int player = (int)ControllingPlayer;
                KeyboardState keyboardState = input.CurrentKeyboardStates[player];
                GamePadState gamePadState = input.CurrentGamePadStates[player];

                if (gamePadState.IsButtonDown(Buttons.Y) || keyboardState.IsKeyDown(Keys.Y))
                {
                    ClearGameSave();
                }
            }

            base.HandleInput(input);
        }

        public void ClearGameSave()
        {
            if (selectedIndex == null)
            {
                return;
            }

            // Renaming and disabling the entry stops the cleared slot from being loaded, and the
            // blank level name makes it read as empty next time the screen is built.
            MenuEntries[selectedIndex.Value].Text = "Empty Slot";
            MenuEntries[selectedIndex.Value].Enabled = false;

            GSMGame.SavedFiles.SavedGames[selectedIndex.Value].LevelName = String.Empty;
            GSMGame.SavedFiles.SavedGames[selectedIndex.Value].CurrentTime = default(DateTime);
            GSMGame.SavedFiles.SavedGames[selectedIndex.Value].PlayerLevel = 0;
            GSMGame.SavedFiles.SavedGames[selectedIndex.Value].PlayerLives = 0;
            GSMGame.SavedFiles.SavedGames[selectedIndex.Value].PlayerScore = 0;

            // The texture is disposed and dropped before its file is deleted, so Draw stops
            // showing it.
            if (File.Exists(screenshotPath + selectedIndex.Value + ".png"))
            {
                if (screenshots[selectedIndex.Value] != null)
                {
                    screenshots[selectedIndex.Value].Dispose();
                }
                screenshots[selectedIndex.Value] = null;

                File.Delete(screenshotPath + selectedIndex.Value + ".png");
            }

            // Writes the changed slot list back to StoredData.xml, then confirms the deletion with
            // a message box.
            GSMGame.SavedFiles.Save("StoredData.xml");

            MessageBoxScreen messageBox = new MessageBoxScreen("Save Deleted", false);
            ScreenManager.AddScreen(messageBox, ControllingPlayer); 
        }

        void GameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The chosen slot is stored in the settings before asking for confirmation; the
            // gameplay screen is only created once the box is accepted.
            GSMGame.Settings.SelectedGame = int.Parse(sender.ToString());

            MessageBoxScreen messageBox = new MessageBoxScreen("Are you sure you want to Load?", false);

            messageBox.Accepted += LoadGameMessageBoxAccepted;

            ScreenManager.AddScreen(messageBox, e.PlayerIndex);
        }

        void LoadGameMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Runs only on acceptance; the new GameplayScreen is handed to LoadingScreen for the
            // player who accepted.
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new GameplayScreen());
        }
    }
}
