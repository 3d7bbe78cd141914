using Microsoft.Xna.Framework.Graphics;

namespace PlatformerGSM
{
    /// <summary>
    /// A strip of square frames side by side in one texture: each frame is as wide as the
    /// texture is high.
    /// </summary>
    class Animation
    {
        public Texture2D Texture { get; private set; }

        /// <summary>
        /// Seconds each frame is shown.
        /// </summary>
        public float FrameTime { get; private set; }

        /// <summary>
        /// A looping animation starts again after its last frame; another stays on it.
        /// </summary>
        public bool IsLooping { get; private set; }

        public int FrameCount { get { return Texture.Width / FrameWidth; } }
        public int FrameWidth { get { return Texture.Height; } }
        public int FrameHeight { get { return Texture.Height; } }

        public Animation(Texture2D texture, float frameTime, bool isLooping)
        {
            Texture = texture;
            FrameTime = frameTime;
            IsLooping = isLooping;
        }
    }
}
