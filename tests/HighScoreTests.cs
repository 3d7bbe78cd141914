/*
 * Checks HighScoreUtils against its scores file in the fixture's working folder. Each test starts
 * with the file deleted, so LoadHighScores gives the five sample scores. SaveHighScore merges a
 * new entry into a loaded list, returns the list it kept and writes it as score,name,level lines.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PlatformerGSM;
using Xunit;

namespace PlatformerGSM.Tests
{
    [Collection("Game")]
    public class HighScoreTests
    {
        static readonly string ScoresFile = Path.Combine("SaveData", Global.containerName, Global.filenameForScores);

        public HighScoreTests(GameFixture fixture)
        {
            // The unused fixture argument makes xUnit create the game, and with it the temporary
            // working folder, before the relative path is used.
            File.Delete(ScoresFile);
        }

        static int[] Scores(List<PlayerHighScore> highScores)
        {
            return highScores.Select(h => h.Score).ToArray();
        }

        [Fact]
        public void ABetterScoreGoesInOrder_TheLowestDrops_AndTheFileReadsBack()
        {
            // 1500 falls between 7300 and 1200, so it takes index 3 and 1000, the lowest, drops.
            List<PlayerHighScore> saved = HighScoreUtils.SaveHighScore(new PlayerHighScore(1500, "Tester", 3), HighScoreUtils.LoadHighScores());

            Assert.Equal(new[] { 18600, 9600, 7300, 1500, 1200 }, Scores(saved));
            Assert.Equal("1500,Tester,3", File.ReadAllLines(ScoresFile)[3]);

            PlayerHighScore loaded = HighScoreUtils.LoadHighScores()[3];
            Assert.Equal(new object[] { 1500, "Tester", 3 }, new object[] { loaded.Score, loaded.PlayerName, loaded.Level });
        }

        [Fact]
        public void ATieWithTheLowestLeavesTheList()
        {
            List<PlayerHighScore> saved = HighScoreUtils.SaveHighScore(new PlayerHighScore(1000, "Tester", 1), HighScoreUtils.LoadHighScores());

            Assert.Equal(new[] { 18600, 9600, 7300, 1200, 1000 }, Scores(saved));
            Assert.DoesNotContain(saved, h => h.PlayerName == "Tester");
        }

        [Fact]
        public void AMissingFileOrABadLineGivesTheSampleRows()
        {
            int[] samples = { 18600, 9600, 7300, 1200, 1000 };
            Assert.Equal(samples, Scores(HighScoreUtils.LoadHighScores()));

            // The first line is valid, yet the bad second line makes the whole file read as the
            // samples.
            File.WriteAllText(ScoresFile, "500,Tester,2\nnot a score\n");
            Assert.Equal(samples, Scores(HighScoreUtils.LoadHighScores()));
        }
    }
}
