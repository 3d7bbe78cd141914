using EasyStorage;

namespace PlatformerGSM
{
    /// <summary>
    /// The save device and the names of the files kept on it.
    /// </summary>
    static class Global
    {
        public static IAsyncSaveDevice SaveDevice;

        public const string containerName = "PlatformerGSM";
        public const string filenameForScores = "HighScores.txt";

        /// <summary>
        /// A saved game is this followed by the gamertag.
        /// </summary>
        public const string filenamePrefix = "Save_";
    }
}
