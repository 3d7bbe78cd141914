/*
 * Holds game configuration and progress values as public fields and round-trips the whole object
 * through XML files with XmlSerializer. Every public field, including the nested award records, is
 * written and read back by name. Save and Load are independent: Save overwrites the target file,
 * and Load builds a new instance rather than filling an existing one.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using EasyStorage;

namespace PlatformerGSM
{
    public class GSMGameSettings
    {
        /// <summary>
        /// Plain value record for one award; its public fields and implicit parameterless
        /// constructor let XmlSerializer rebuild it.
        /// </summary>
        public struct AwardInfo
        {
            public String Name;
            public String Texture;
            public String Info;
            public bool Unlocked;

            /// <summary>
            /// Constructs a new awards object.
            /// </summary>
            /// <param name="name">The name of the award.</param>
            /// <param name="texture">The texture of the award.</param>
            /// <param name="info">Information about the award.</param>
            /// <param name="unlocked">If the award is unlocked.</param>
            public AwardInfo(String name, String texture, String info, bool unlocked)
            {
                this.Name = name;
                this.Texture = texture;
                this.Info = info;
                this.Unlocked = unlocked;
            }
        }

        public string WindowTitle;
        public bool LoadSavedGame;
        /// <summary>
        /// Starts as an empty array rather than null, so code that iterates the awards works before
        /// any are added.
        /// </summary>
        public AwardInfo[] Awards = new AwardInfo[0];
        public string ScreenPath = "";
        public int PlayerLives;
        public int PlayerLevel;
        public float LevelTime;
        public bool ForceGemCollection;
        public int CurrentScore;
        public int CurrentLives;
        public int CurrentLevel;
        public uint[] SavedImage;
        public int SelectedGame;

        public void Save(string filename)
        {
            using (Stream stream = File.Create(filename))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(GSMGameSettings));
                serializer.Serialize(stream, this);
            }
        }

        public static GSMGameSettings Load(string filename)
        {
            using (Stream stream = File.OpenRead(filename))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(GSMGameSettings));
                return (GSMGameSettings)serializer.Deserialize(stream);
            }
        }
    }
}
