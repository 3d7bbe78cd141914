using System.IO;
using EasyStorage;
using Microsoft.Xna.Framework;

namespace PlatformerGSM
{
    /// <summary>
    /// The game: a 1280x720 window whose ScreenManager starts on the main menu, and the state the
    /// screens share.
    /// </summary>
    class GSMGame : Game
    {
        #region Shared State

        public static GSMGameSettings Settings = new GSMGameSettings();

        /// <summary>
        /// The saved-game slots, kept in StoredData.xml in the working folder.
        /// </summary>
        public static StoredData SavedFiles;

        public static int GameScore;

        /// <summary>
        /// The index in GameVersion.GetLevelFiles() of the level being played.
        /// </summary>
        public static int GameLevelIndex;

        /// <summary>
        /// The signed-in gamer's tag, null while nobody has saved.
        /// </summary>
        public static string MyGamertag;

        #endregion

        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public GSMGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            Content.RootDirectory = GameVersion.GameContent;

            SavedFiles = File.Exists("StoredData.xml") ? StoredData.Load("StoredData.xml") : new StoredData();
            Global.SaveDevice = new FolderSaveDevice("SaveData");

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            screenManager.AddScreen(new BackgroundScreen(), null);
            screenManager.AddScreen(new MainMenuScreen(), null);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            base.Draw(gameTime);
        }
    }
}
