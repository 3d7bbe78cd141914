using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PlatformerGSM;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PlatformerGSM.Tests
{
    /// <summary>
    /// One GSMGame for all tests, started in a temporary working folder so that StoredData.xml
    /// and the save device's files are the tests' own.
    /// </summary>
    public class GameFixture : IDisposable
    {
        /// <summary>
        /// A frame at 60 frames a second.
        /// </summary>
        internal static readonly GameTime Frame = new GameTime(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1.0 / 60));

        internal GSMGame Game;
        internal ScreenManager ScreenManager;

        public GameFixture()
        {
            string folder = Path.Combine(Path.GetTempPath(), "PlatformerGSM.Tests." + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);

            Game = new GSMGame();
            Game.RunOneFrame();
            ScreenManager = Game.Components.OfType<ScreenManager>().Single();
        }

        public void Dispose()
        {
            Game.Dispose();
        }

        /// <summary>
        /// Takes every screen off, as if the game had just started with nothing on the stack.
        /// </summary>
        internal void ClearScreens()
        {
            foreach (GameScreen screen in ScreenManager.GetScreens())
                ScreenManager.RemoveScreen(screen);
        }

        /// <summary>
        /// One frame of the screen manager, as the game runs it.
        /// </summary>
        internal void Step(double seconds)
        {
            GameTime gameTime = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
            ScreenManager.Update(gameTime);
            ScreenManager.Draw(gameTime);
        }

        internal GameScreen TopScreen { get { return ScreenManager.GetScreens().Last(); } }

        internal Level LoadLevel(params string[] rows)
        {
            return new Level(Game.Services, new MemoryStream(Encoding.UTF8.GetBytes(string.Join("\n", rows))));
        }

        /// <summary>
        /// Keys pressed this frame and not the last, for player one.
        /// </summary>
        internal static InputState Press(params Keys[] keys)
        {
            InputState input = new InputState();
            input.CurrentKeyboardStates[0] = new KeyboardState(keys);
            return input;
        }

        /// <summary>
        /// A private field, of the object's class or one it derives from.
        /// </summary>
        internal static T Field<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                    return (T)field.GetValue(target);
            }

            throw new MissingFieldException(target.GetType().Name, name);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
