using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using EasyStorage;

namespace PlatformerGSM
{
    /// <summary>
    /// XML list of saved-game snapshots, read and written with System.IO directly rather than
    /// through the save device.
    /// </summary>
    public class StoredData
    {
        /// <summary>
        /// Snapshot of a SavedGame's save data.
        /// </summary>
        public struct SavedGame
        {
            public String LevelName;
            public DateTime CurrentTime;
            /// <summary>
            /// Stored as a uint array so the image serializes as plain XML numbers.
            /// </summary>
            public uint[] LevelImage;
            public int PlayerScore;
            public int PlayerLives;
            public int PlayerLevel;

            /// <summary>
            /// Constructs a new SavedGame.
            /// </summary>
            /// <param name="levelName">The name of the level.</param>
            /// <param name="currentTime">The current DateTime of the save.</param>
            /// <param name="levelImage">The image for the saved game.</param>
            /// <param name="playerScore">The player's score.</param>
            /// <param name="playerLives">The number of lives the player had.</param>
            /// <param name="playerLevel">The level the player reached.</param>
            public SavedGame(String levelName,
                DateTime currentTime, uint[] levelImage, int playerScore, int playerLives, int playerLevel)
            {
                this.LevelName = levelName;
                this.CurrentTime = currentTime;
                this.LevelImage = levelImage;
                this.PlayerScore = playerScore;
                this.PlayerLives = playerLives;
                this.PlayerLevel = playerLevel;
            }
        }

        /// <summary>
        /// Starts empty rather than null, so a new StoredData saves and loads as an empty list.
        /// </summary>
        public SavedGame[] SavedGames = new SavedGame[0];
        public void Save(string filename)
        {
            // Overwrites the whole file, replacing every earlier snapshot.
            using (Stream stream = File.Create(filename))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(StoredData));
                serializer.Serialize(stream, this);
            }
        }

        public static StoredData Load(string filename)
        {
            // Throws on a missing file or malformed XML; nothing here supplies a default.
            using (Stream stream = File.OpenRead(filename))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(StoredData));
                return (StoredData)serializer.Deserialize(stream);
            }
        }
    }
}
