/*
 * Keeps a fixed-size high-score table: a new score is merged in and stored through the shared
 * EasyStorage save device as comma-separated lines, and the table is read back by parsing those
 * lines. Saving runs SaveHighScore, SaveScoresToFile, SaveDataSafely; loading runs LoadHighScores,
 * LoadDataSafely. Both paths use the same Global device, container and file name. A missing file
 * or any load failure yields a built-in set of demo scores.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace PlatformerGSM
{
    public static class HighScoreUtils
    {
        /// <summary>
        /// Inserts the new score only if it beats an existing entry, then sorts descending and
        /// drops the lowest, so the count never grows. For [500,300,100] and 400: 300 is beaten,
        /// giving [500,400,300]. The passed-in list itself gains the new entry; the result is a
        /// sorted copy. An empty list, or a score that beats nothing, is saved unchanged.
        /// </summary>
        public static List<PlayerHighScore> SaveHighScore(PlayerHighScore playerHighScore, List<PlayerHighScore> currentHighScores)
        {
            List<PlayerHighScore> currentScores = currentHighScores;

            foreach (PlayerHighScore currentHighScore in currentHighScores)
            {
                if (playerHighScore.Score > currentHighScore.Score)
                {
                    currentHighScores.Add(new PlayerHighScore(playerHighScore.Score, playerHighScore.PlayerName, playerHighScore.Level));
                    currentScores = currentHighScores.OrderByDescending(e => e.Score).ToList();
                    currentScores.RemoveAt(currentScores.Count - 1);

                    // Stops after the first insertion; continuing the foreach after Add would
                    // throw because the list changed.
                    break;
                }
            }

            SaveScoresToFile(currentScores);
            return currentScores;
        }

        private static bool SaveScoresToFile(List<PlayerHighScore> highScoreData)
        {
            bool saved = false;

            // Any save error is caught here, so callers see only the bool result.
            try
            {
                SaveDataSafely(highScoreData);
                saved = true;
            }
            catch (Exception e)
            {
                String err = "An error occured during data save: " + e.Message;
            }

            return saved;
        }

        private static void SaveDataSafely(List<PlayerHighScore> highScoreData)
        {
            // save data
            if (Global.SaveDevice.IsReady)
            {
                // Runs only when the device is ready; otherwise nothing is written. Each entry
                // becomes one line such as 18600,GuestHero2,12, in the score, name, level order
                // that LoadDataSafely parses.
                Global.SaveDevice.SaveAsync(Global.containerName,
                                         Global.filenameForScores,
                                         delegate(Stream stream)
                                         {
                                             using (StreamWriter writer = new StreamWriter(stream))
                                             {
                                                 foreach (PlayerHighScore playerHighScore in highScoreData)
                                                 {
                                                     writer.WriteLine(playerHighScore.Score + "," + playerHighScore.PlayerName + "," + playerHighScore.Level);
                                                 }
                                             }
                                         }
                );
            }


            
        }

        public static List<PlayerHighScore> LoadHighScores()
        {
            List<PlayerHighScore> highScoreData = new List<PlayerHighScore>();

            // The demo list is used only when LoadDataSafely throws, including its
            // FileNotFoundException for a missing file; the assignment never happens then, so the
            // list is still empty.
            try
            {
                highScoreData = LoadDataSafely();
            }
            catch (Exception e)
            {
                string err = "An error occured during data load: " + e.Message;

                // put in demo scrores if it can't load the data
                highScoreData.Add(new PlayerHighScore(18600, "GuestHero2", 12));
                highScoreData.Add(new PlayerHighScore(9600, "GuestHero3000", 10));
                highScoreData.Add(new PlayerHighScore(7300, "GuestHero2", 8));
                highScoreData.Add(new PlayerHighScore(1200, "GuestHero", 2));
                highScoreData.Add(new PlayerHighScore(1000, "GuestHero3000", 1));
            }

            return highScoreData;
        }

        /// <summary>
        /// Column positions within one comma-separated score line, matching the order
        /// SaveDataSafely writes.
        /// </summary>
        private static int DataFinalScore = 0;
        private static int DataUsername = 1;
        private static int DataLevelReached = 2;

        public static List<PlayerHighScore> LoadDataSafely()
        {
            List<PlayerHighScore> highScoreData = new List<PlayerHighScore>();

            if (Global.SaveDevice.FileExists(Global.containerName, Global.filenameForScores))
            {
                Global.SaveDevice.Load(Global.containerName,
                                         Global.filenameForScores,
                                         delegate(Stream stream)
                                         {
                                             using (StreamReader reader = new StreamReader(stream))
                                             {
                                                 string[] readText = reader.ReadToEnd().Split('\n');

                                                 foreach (string line in readText)
                                                 {
                                                     // Reading ends at the first blank line, which
                                                     // includes the empty piece after the final newline.
                                                     if (line.Trim() == string.Empty)
                                                     {
                                                         break;
                                                     }

                                                     string[] lineData = line.Split(',');
                                                     // A piece may keep a trailing carriage return from
                                                     // the line ending; it sits on the level field, and
                                                     // Convert.ToInt32 accepts trailing whitespace.
                                                     highScoreData.Add(new PlayerHighScore(Convert.ToInt32(lineData[DataFinalScore]), lineData[DataUsername], Convert.ToInt32(lineData[DataLevelReached])));
                                                 }
                                             }

                                         }
                                         );
                return highScoreData;
            }

            else
            {
                throw new FileNotFoundException("High Scores not found");
                
            }
        }
    }
}
