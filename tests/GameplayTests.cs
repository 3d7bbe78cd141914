/*
 * Plays a GameplayScreen directly, feeding it one InputState of held keys and fixed 1/60-second
 * updates, then checks the level index, the recorded high score and the screens that follow. Both
 * tests share the fixture's single game and the static GSMGame fields they set or read, such as
 * GameLevelIndex, SavedFiles and Settings.SelectedGame. The game-over test ends by stepping the
 * whole ScreenManager until the main menu is on top.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PlatformerGSM;
using Xunit;

namespace PlatformerGSM.Tests
{
    [Collection("Game")]
    public class GameplayTests
    {
        GameFixture fixture;

        public GameplayTests(GameFixture fixture)
        {
            this.fixture = fixture;
            // Clearing the stack keeps screens left by an earlier test from sitting around this
            // test's own.
            fixture.ClearScreens();
        }

        /// <summary>
        /// Frames of play with the keys held, the screen reading them as the game gives them.
        /// </summary>
        static void Play(GameplayScreen gameplay, double seconds, params Keys[] keys)
        {
            InputState input = GameFixture.Press(keys);

            // The frame count is seconds times 60: 3.5 gives 210 frames and 1.0 / 60 gives one.
            for (int i = 0; i < seconds * 60; i++)
            {
                gameplay.HandleInput(input);
                gameplay.Update(GameFixture.Frame, false, false);
            }
        }

        [Fact]
        public void TheGameGoesOnAtTheLevelAfterTheOneGiven_AndTheExitLeadsToTheNext()
        {
            GameplayScreen gameplay = new GameplayScreen(0);
            fixture.ScreenManager.AddScreen(gameplay, PlayerIndex.One);
            Assert.Equal(1, GSMGame.GameLevelIndex);

            // Walking right for 3.5 seconds is expected to reach the exit, and one Space frame
            // there moves on from level 1 to 2.
            Play(gameplay, 3.5, Keys.Right);
            Play(gameplay, 1.0 / 60, Keys.Space);

            Assert.Equal(2, GSMGame.GameLevelIndex);
        }

        [Fact]
        public void LosingTheLastLifeRecordsTheHighScore_AndReturnsToTheMainMenu()
        {
            File.Delete(Path.Combine("SaveData", Global.containerName, Global.filenameForScores));
            GSMGame.MyGamertag = null;
            GSMGame.SavedFiles = new StoredData();
            GSMGame.SavedFiles.SavedGames = new[] { new StoredData.SavedGame("Hole", DateTime.Now, null, 5000, 1, 4) };
            GSMGame.Settings.SelectedGame = 0;

            GameplayScreen gameplay = new GameplayScreen();
            fixture.ScreenManager.AddScreen(gameplay, PlayerIndex.One);
            Assert.Equal(4, GSMGame.GameLevelIndex);

            // The clock runs out, then continue.
            gameplay.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMinutes(3)), false, false);
            Play(gameplay, 1.0 / 60, Keys.Space);

            for (int i = 0; i < 5 && !(fixture.TopScreen is MainMenuScreen); i++)
                fixture.Step(1);

            Assert.IsType<MainMenuScreen>(fixture.TopScreen);
            // With the scores file deleted the samples are 18600, 9600, 7300, 1200 and 1000, so
            // 5000 lands at index 3. The saved level index 4 is recorded as level 5, and the null
            // gamertag records the name Guest.
            PlayerHighScore recorded = HighScoreUtils.LoadHighScores()[3];
            Assert.Equal(new object[] { 5000, "Guest", 5 }, new object[] { recorded.Score, recorded.PlayerName, recorded.Level });
        }
    }
}
