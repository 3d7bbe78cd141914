/*
 * Runs one level at a time, with lives, score and the clock kept across levels, and draws the
 * level, snow, status line, hints and messages above it. HandleInput reads this frame's keyboard
 * and gamepad for the controlling player and stores them for Update to pass to the level. A new
 * press of continue moves to the next level, reloads the same one after a death, or calls EndGame.
 * EndGame records a high score and loads a fresh background and main menu. LoadLevel disposes the
 * previous Level before it reads the next file.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PlatformerGSM
{
    /// <summary>
    /// Plays the edition's levels in turn, with the score, the clock, lives, hints, music and, in
    /// a snowy edition, snow. At the exit or after a death, continue goes on; the game ends with
    /// the last life or the last level.
    /// </summary>
    class GameplayScreen : GameScreen
    {
        #region Fields

        const int StartingLives = 3;
        const float HintTime = 4.0f;                    // Seconds each hint shows
        const string EmptyHint = "Hint: ";

        ContentManager content;
        Level level;
        int levelIndex;
        int lives = StartingLives;
        float levelTime;
        Song music;

        Texture2D snowTexture;
        Vector2[] snowflakes = new Vector2[150];
        Random random = new Random();

        KeyboardState keyboardState;
        GamePadState gamePadState;
        bool wasContinuePressed;

        #endregion

        #region Initialization

        /// <summary>
        /// The game goes on, with the current score, at the level after levelIndex.
        /// </summary>
        public GameplayScreen(int levelIndex)
        {
            // The stored index is one past the argument, so an argument of 0 loads level 1. The
            // saved-game constructor passes PlayerLevel - 1, which makes the saved PlayerLevel
            // itself the index.
            this.levelIndex = levelIndex + 1;

            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// The saved game in slot Settings.SelectedGame: its level, score and lives.
        /// </summary>
        public GameplayScreen()
            : this(GSMGame.SavedFiles.SavedGames[GSMGame.Settings.SelectedGame].PlayerLevel - 1)
        {
            // These run after the chained constructor and replace the shared score and the
            // StartingLives default with the slot's values.
            GSMGame.GameScore = GSMGame.SavedFiles.SavedGames[GSMGame.Settings.SelectedGame].PlayerScore;
            lives = GSMGame.SavedFiles.SavedGames[GSMGame.Settings.SelectedGame].PlayerLives;
        }

        public override void LoadContent()
        {
            // This screen's own content manager holds the music and snowflake texture and is
            // unloaded with the screen. The level loads its tiles through a separate one.
            content = new ContentManager(ScreenManager.Game.Services, GameVersion.GameContent);
            music = content.Load<Song>("Sounds/Music");
            snowTexture = content.Load<Texture2D>("Sprites/Snowflake");

            // Flakes are scattered over a fixed 1280x720 area, the game's back-buffer size, not
            // the current viewport.
            for (int i = 0; i < snowflakes.Length; ++i)
                snowflakes[i] = new Vector2(random.Next(1280), random.Next(720));

            LoadLevel();

            MediaPlayer.IsRepeating = true;
            MediaPlayer.Play(music);
        }

        public override void UnloadContent()
        {
            level.Dispose();
            content.Unload();
        }

        void LoadLevel()
        {
            // The old level's content is unloaded before the next file is read, so a reload after
            // a death or a move to the next level leaves only one level loaded.
            if (level != null)
                level.Dispose();

            GSMGame.GameLevelIndex = levelIndex;
            // Resetting levelTime restarts the hint sequence and the snow sway for the new level.
            levelTime = 0.0f;

            // An index beyond the edition's level list throws here.
            string levelPath = Path.Combine(GameVersion.GameContent, "Levels", GameVersion.GetLevelFiles()[levelIndex] + ".txt");
            using (Stream fileStream = TitleContainer.OpenStream(levelPath))
                level = new Level(ScreenManager.Game.Services, fileStream);
        }

        #endregion

        #region Update and Input

        /// <summary>
        /// The game stays drawn under the pause menu, but stands still while it has the focus.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // False for covered keeps this screen from fading out under the pause menu. The return
            // below still freezes play while another screen has the focus or while this one fades
            // off.
            base.Update(gameTime, otherScreenHasFocus, false);

            if (otherScreenHasFocus || ScreenState == ScreenState.TransitionOff)
                return;

            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            levelTime += elapsed;
            // The level moves with the input stored by the most recent HandleInput.
            level.Update(gameTime, keyboardState, gamePadState);

            if (GameVersion.IsSnowing)
            {
                for (int i = 0; i < snowflakes.Length; ++i)
                {
                    // Each flake sways sideways at up to 20 px/s, following a sine of the time
                    // offset by its index. It falls at one of five speeds picked by i % 5, from 60
                    // to 120 px/s: flake 7 falls at 90. A flake past the bottom comes back at the
                    // top at a random X.
                    snowflakes[i] += new Vector2((float)Math.Sin(levelTime + i) * 20.0f, 60.0f + i % 5 * 15.0f) * elapsed;
                    if (snowflakes[i].Y > 720)
                        snowflakes[i] = new Vector2(random.Next(1280), 0);
                }
            }
        }

        public override void HandleInput(InputState input)
        {
            // This needs a controlling player, because Value throws when ControllingPlayer is
            // null.
            int player = (int)ControllingPlayer.Value;
            keyboardState = input.CurrentKeyboardStates[player];
            gamePadState = input.CurrentGamePadStates[player];

            if (input.IsPauseGame(ControllingPlayer))
            {
                // Returning here keeps the pause press from also counting as continue.
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
                return;
            }

            bool continuePressed = keyboardState.IsKeyDown(Keys.Space) || gamePadState.IsButtonDown(Buttons.A) ||
                                   input.TouchState.AnyTouch();

            // Comparing with the last frame's state means holding Space, A or a touch acts only
            // once.
            if (continuePressed && !wasContinuePressed)
            {
                if (level.ReachedExit)
                {
                    // With three level files, finishing index 1 loads index 2, and finishing index
                    // 2 ends the game.
                    if (levelIndex + 1 < GameVersion.GetLevelFiles().Length)
                    {
                        levelIndex++;
                        LoadLevel();
                    }
                    else
                    {
                        EndGame();
                    }
                }
                else if (!level.Player.IsAlive)
                {
                    // A life is spent only when continue is pressed after a death. With one life
                    // left, lives drops to 0 and the game ends, matching the "Game over" message
                    // Draw shows when lives is 1.
                    lives--;
                    if (lives > 0)
                        LoadLevel();
                    else
                        EndGame();
                }
            }

            wasContinuePressed = continuePressed;
        }

        /// <summary>
        /// Records the score among the high scores and goes back to the main menu.
        /// </summary>
        void EndGame()
        {
            // The level is recorded counting from 1, and "Guest" stands in when no gamertag has
            // been set.
            HighScoreUtils.SaveHighScore(new PlayerHighScore(GSMGame.GameScore, GSMGame.MyGamertag ?? "Guest", levelIndex + 1),
                HighScoreUtils.LoadHighScores());

            MediaPlayer.Stop();
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
        }

        #endregion

        #region Draw

        /// <summary>
        /// The level sits at the bottom centre of the screen, under the status line and hint.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            ScreenManager.GraphicsDevice.Clear(Color.CornflowerBlue);

            // This centres the level horizontally and puts its bottom on the viewport's bottom. A
            // level 800 pixels wide in a 1280-pixel viewport is shifted (1280 - 800) / 2 = 240
            // pixels right.
            Matrix levelOffset = Matrix.CreateTranslation((viewport.Width - level.Width * Tile.Width) / 2, viewport.Height - level.Height * Tile.Height, 0);
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, levelOffset);
            level.Draw(gameTime, spriteBatch);
            spriteBatch.End();

            spriteBatch.Begin();

            if (GameVersion.IsSnowing)
            {
                foreach (Vector2 snowflake in snowflakes)
                    spriteBatch.Draw(snowTexture, snowflake, Color.White);
            }

            // The colon is escaped for the TimeSpan custom format, so 90 seconds remaining shows
            // "1:30".
            string status = "Score: " + GSMGame.GameScore + "    Time: " + level.TimeRemaining.ToString(@"m\:ss") + "    Lives: " + lives;
            spriteBatch.DrawString(font, status, new Vector2(20, 10), Color.Yellow);

            // The hint slot moves on every HintTime seconds: at 9 seconds it is 9 / 4, which
            // truncates to 2. A result equal to the bare prefix means there is nothing to show.
            string hint = GameVersion.GetHintMessage(levelIndex, (int)(levelTime / HintTime));
            if (hint != EmptyHint)
                spriteBatch.DrawString(font, hint, new Vector2(20, 10 + font.LineSpacing), Color.White);

            string message = null;
            if (level.ReachedExit)
                message = "Level complete! Press A or Space";
            else if (!level.Player.IsAlive)
                message = lives > 1 ? "You died. Press A or Space" : "Game over. Press A or Space";

            if (message != null)
                spriteBatch.DrawString(font, message, (new Vector2(viewport.Width, viewport.Height) - font.MeasureString(message)) / 2, Color.Yellow);

            spriteBatch.End();

            // The back buffer darkens by the inverse of TransitionAlpha, so it is black when the
            // screen is fully off and untouched when the screen is fully on.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        #endregion
    }
}
