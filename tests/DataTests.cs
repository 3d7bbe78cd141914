/*
 * Checks that settings and stored games survive a save to disk and a load, and that loading a
 * missing file throws. Also checks that each edition picks its own content folder, levels and
 * hints, and which circles meet a small rectangle.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using PlatformerGSM;
using Xunit;

namespace PlatformerGSM.Tests
{
    public class DataTests
    {
        [Fact]
        public void SettingsAndStoredDataLoadWhatWasSaved_AndAMissingFileThrows()
        {
            // A new temporary folder is used each run, so files from earlier runs cannot satisfy
            // the loads.
            string folder = Directory.CreateTempSubdirectory().FullName;
            string settingsFile = Path.Combine(folder, "Settings.xml");
            string dataFile = Path.Combine(folder, "StoredData.xml");

            GSMGameSettings settings = new GSMGameSettings { PlayerLevel = 4, SelectedGame = 2, WindowTitle = "Title" };
            settings.Save(settingsFile);
            GSMGameSettings loadedSettings = GSMGameSettings.Load(settingsFile);
            // Comparing object arrays checks the three fields in one assertion, each element
            // compared with Equals.
            Assert.Equal(new object[] { 4, 2, "Title" }, new object[] { loadedSettings.PlayerLevel, loadedSettings.SelectedGame, loadedSettings.WindowTitle });

            StoredData data = new StoredData();
            data.SavedGames = new[] { new StoredData.SavedGame("Volcano", new DateTime(2026, 1, 2), null, 120, 2, 1) };
            data.Save(dataFile);
            StoredData.SavedGame loadedGame = StoredData.Load(dataFile).SavedGames[0];
            Assert.Equal(new object[] { "Volcano", 120, 2, 1 }, new object[] { loadedGame.LevelName, loadedGame.PlayerScore, loadedGame.PlayerLives, loadedGame.PlayerLevel });

            Assert.Throws<FileNotFoundException>(() => GSMGameSettings.Load(Path.Combine(folder, "none.xml")));
            Assert.Throws<FileNotFoundException>(() => StoredData.Load(Path.Combine(folder, "none.xml")));
        }

        [Theory]
        [InlineData(GameVersion.GameTitle.AZNinjaCats, "Content", false, 17, "EnemyAI")]
        [InlineData(GameVersion.GameTitle.NinjaCatsX, "XContent", true, 6, "LadderXing")]
        public void EachEditionHasItsContentSnowLevelsAndHints(GameVersion.GameTitle title, string content, bool snow, int levels, string firstLevel)
        {
            GameVersion.GameTitle before = GameVersion.gameTitle;
            // gameTitle is static and shared by every test, so the finally block restores it
            // whatever the assertions do.
            GameVersion.gameTitle = title;
            try
            {
                Assert.Equal(content, GameVersion.GameContent);
                Assert.Equal(snow, GameVersion.IsSnowing);
                Assert.Equal(levels, GameVersion.GetLevelFiles().Length);
                Assert.Equal(firstLevel, GameVersion.GetLevelFiles()[0]);
                // The right-stick hint is hint 1 in the first edition and hint 0 in the second.
                // Hint 4 is expected to give the bare prefix.
                Assert.Equal("Hint: Use right-stick to look up/down", GameVersion.GetHintMessage(title == GameVersion.GameTitle.AZNinjaCats ? 1 : 0, 0));
                Assert.Equal("Hint: ", GameVersion.GetHintMessage(4, 0));
            }
            finally
            {
                GameVersion.gameTitle = before;
            }
        }

        [Theory]
        [InlineData(10, 10, true)]      // Near a corner
        [InlineData(30, 30, false)]     // Far
        [InlineData(2, 2, true)]        // Centre inside the rectangle
        public void CircleIntersectsARectangleItReachesOrCovers(float x, float y, bool expected)
        {
            // The rectangle spans 0 to 5 on each axis and the radius is 8. From (10, 10) the
            // nearest point, (5, 5), is about 7.07 away, inside the radius. From (30, 30) it is
            // about 35.4 away.
            Assert.Equal(expected, new Circle(new Vector2(x, y), 8).Intersects(new Rectangle(0, 0, 5, 5)));
        }
    }
}
