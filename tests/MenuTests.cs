/*
 * Drives menu screens through the fixture's ScreenManager and checks the stack, private fields
 * read with Field, and the files the menus write. Each test adds a screen, steps it, and feeds one
 * InputState of key presses to HandleInput. The tests set static GSMGame state, Guide.IsTrialMode
 * and the signed-in gamers. The constructor clears the stack, so TopScreen shows only this test's
 * screens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformerGSM;
using Xunit;

namespace PlatformerGSM.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        GameFixture fixture;

        public MenuTests(GameFixture fixture)
        {
            this.fixture = fixture;
            fixture.ClearScreens();
        }

        static string Message(GameScreen screen)
        {
            // Gives null for any other screen, so Save returns null when no message box came up.
            return screen is MessageBoxScreen ? GameFixture.Field<string>(screen, "message") : null;
        }

        [Fact]
        public void AMessageBoxRaisesAcceptedOnSelect_CancelledOnCancel_AndCloses()
        {
            foreach (Keys key in new[] { Keys.Enter, Keys.Escape })
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("Sure?");
                string raised = null;
                messageBox.Accepted += (sender, e) => raised = "Accepted";
                messageBox.Cancelled += (sender, e) => raised = "Cancelled";
                fixture.ScreenManager.AddScreen(messageBox, null);

                messageBox.HandleInput(GameFixture.Press(key));
                // One step lets the closing box leave the stack before the checks.
                fixture.Step(1);

                Assert.Equal(key == Keys.Enter ? "Accepted" : "Cancelled", raised);
                Assert.Empty(fixture.ScreenManager.GetScreens());
            }
        }

        /// <summary>
        /// Picks the pause menu's save entry; gives the message that came up, if any.
        /// </summary>
        string Save()
        {
            PauseMenuScreen pauseMenu = new PauseMenuScreen();
            fixture.ScreenManager.AddScreen(pauseMenu, PlayerIndex.One);
            // A short frame runs the new menu once before it reads the keys.
            fixture.Step(0.01);

            pauseMenu.HandleInput(GameFixture.Press(Keys.Down, Keys.Enter));
            string message = Message(fixture.TopScreen);
            // The pause menu and any message come off, so each call starts on an empty stack.
            fixture.ClearScreens();
            return message;
        }

        [Fact]
        public void SavingNeedsACompletedLevel_TheFullGame_AndASignedInGamer_ThenWritesScoreAndLevel()
        {
            GSMGame.GameScore = 250;
            GSMGame.GameLevelIndex = 0;
            // The checks come in order: level index 0 fails the first; at 2, trial mode fails the
            // second; out of trial, no signed-in gamer fails the third.
            Assert.Equal("Complete a level first!", Save());

            GSMGame.GameLevelIndex = 2;
            Assert.Equal("Save disabled in Trial.", Save());

            try
            {
                Guide.IsTrialMode = false;
                Assert.Equal("Signin required for Save.", Save());

                Gamer.SignedInGamers[PlayerIndex.One] = new Gamer("Tester");
                Assert.Null(Save());
                // The save file is named by the prefix and the gamertag and holds the score, then
                // the level index.
                Assert.Equal(new[] { "250", "2" }, File.ReadAllLines(Path.Combine("SaveData", Global.containerName, Global.filenamePrefix + "Tester")));
            }
            finally
            {
                // Runs even if an assertion fails, so later tests see trial mode on and nobody
                // signed in.
                Guide.IsTrialMode = true;
                Gamer.SignedInGamers[PlayerIndex.One] = null;
                GSMGame.MyGamertag = null;
            }
        }

        [Fact]
        public void LoadGameListsTheFilledSlots_ShowsASlotsScreenshot_YClearsOne_AndAChosenOneIsPlayed()
        {
            using (Texture2D screenshot = new Texture2D(fixture.Game.GraphicsDevice, 4, 4))
            using (Stream stream = File.Create("2.png"))
                screenshot.SaveAsPng(stream, 4, 4);
            GSMGame.SavedFiles = new StoredData();
            // Slot 0 has an empty level name, so its entry is disabled and selection starts on
            // slot 1. The last three arguments are score, lives and level index, as the final
            // check on slot 1 shows: 120, 2, 1.
            GSMGame.SavedFiles.SavedGames = new[]
            {
                new StoredData.SavedGame(string.Empty, default(DateTime), null, 0, 0, 0),
                new StoredData.SavedGame("Volcano", new DateTime(2026, 1, 2), null, 120, 2, 1),
                new StoredData.SavedGame("Hole", new DateTime(2026, 1, 3), null, 300, 1, 4),
            };
            LoadGamesScreen loadGames = new LoadGamesScreen();
            fixture.ScreenManager.AddScreen(loadGames, PlayerIndex.One);
            fixture.Step(0.01);

            List<MenuEntry> entries = GameFixture.Field<List<MenuEntry>>(loadGames, "menuEntries");
            Assert.False(entries[0].Enabled);
            Assert.True(entries[1].IsSelected);
            Texture2D[] screenshots = GameFixture.Field<Texture2D[]>(loadGames, "screenshots");
            Assert.Equal(new[] { false, false, true }, screenshots.Select(t => t != null).ToArray());

            loadGames.HandleInput(GameFixture.Press(Keys.Down));
            fixture.Step(0.01);
            fixture.Step(0.01);
            // Y clears the selected slot 2: a message comes up, the entry is disabled, 2.png is
            // deleted and StoredData.xml is rewritten with an empty level name.
            loadGames.HandleInput(GameFixture.Press(Keys.Y));
            Assert.Equal("Save Deleted", Message(fixture.TopScreen));
            Assert.False(entries[2].Enabled);
            Assert.False(File.Exists("2.png"));
            Assert.Equal(string.Empty, StoredData.Load("StoredData.xml").SavedGames[2].LevelName);

            // Up passes the cleared slot to reach the first.
            fixture.ScreenManager.RemoveScreen(fixture.TopScreen);
            fixture.Step(0.01);
            loadGames.HandleInput(GameFixture.Press(Keys.Up, Keys.Enter));
            Assert.Equal(1, GSMGame.Settings.SelectedGame);

            // Enter on the screen the load opened, then up to five one-second steps until gameplay
            // is on top.
            fixture.TopScreen.HandleInput(GameFixture.Press(Keys.Enter));
            for (int i = 0; i < 5 && !(fixture.TopScreen is GameplayScreen); i++)
                fixture.Step(1);

            Assert.IsType<GameplayScreen>(fixture.TopScreen);
            Assert.Equal(new[] { 1, 120, 2 }, new[] { GSMGame.GameLevelIndex, GSMGame.GameScore, GameFixture.Field<int>(fixture.TopScreen, "lives") });
        }

        [Fact]
        public void EachOptionsEntryOpensItsScreen_AndBackReturnsToOptions()
        {
            OptionsMenuScreen options = new OptionsMenuScreen();
            fixture.ScreenManager.AddScreen(options, PlayerIndex.One);
            // Each row lists the screens expected above the options menu after picking that entry.
            Type[][] opened =
            {
                new[] { typeof(HelpScreen) },
                new[] { typeof(HighScoreScreen), typeof(HighScoreMenu) },
                new[] { typeof(CreditsScreen), typeof(CreditsMenu) },
            };

            for (int i = 0; i < opened.Length; i++)
            {
                fixture.Step(1);
                // Selection stays where the last pass left it, so one Down reaches the next entry;
                // the first pass needs only Enter.
                options.HandleInput(i == 0 ? GameFixture.Press(Keys.Enter) : GameFixture.Press(Keys.Down, Keys.Enter));
                Assert.Equal(new[] { typeof(OptionsMenuScreen) }.Concat(opened[i]), fixture.ScreenManager.GetScreens().Select(s => s.GetType()));

                if (i == 1)
                {
                    string[] rows = GameFixture.Field<string[]>(fixture.ScreenManager.GetScreens()[1], "lines");
                    // Row 1 of the high score lines begins with the best loaded score and a tab.
                    Assert.StartsWith(HighScoreUtils.LoadHighScores()[0].Score + "\t", rows[1]);
                }

                fixture.Step(1);
                // Enter on the top screen closes what the entry opened, and the step after lets it
                // leave.
                fixture.TopScreen.HandleInput(GameFixture.Press(Keys.Enter));
                fixture.Step(1);
                Assert.Same(options, fixture.TopScreen);
            }
        }
    }
}
