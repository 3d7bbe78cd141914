using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformerGSM
{
    /// <summary>
    /// Plays an Animation, drawn with its bottom centre at the given position.
    /// </summary>
    struct AnimationPlayer
    {
        Animation animation;
        int frameIndex;
        float time;

        /// <summary>
        /// The bottom centre of a frame, where a character's feet are.
        /// </summary>
        public Vector2 Origin { get { return new Vector2(animation.FrameWidth / 2.0f, animation.FrameHeight); } }

        /// <summary>
        /// Starts an animation from its first frame, unless it is already playing.
        /// </summary>
        public void PlayAnimation(Animation animation)
        {
            if (this.animation == animation)
                return;

            this.animation = animation;
            frameIndex = 0;
            time = 0.0f;
        }

        /// <summary>
        /// Moves on by the frame time and draws the current frame.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, SpriteEffects spriteEffects, Color color)
        {
            time += (float)gameTime.ElapsedGameTime.TotalSeconds;

            while (time > animation.FrameTime)
            {
                time -= animation.FrameTime;

                if (animation.IsLooping)
                    frameIndex = (frameIndex + 1) % animation.FrameCount;
                else
                    frameIndex = Math.Min(frameIndex + 1, animation.FrameCount - 1);
            }

            Rectangle source = new Rectangle(frameIndex * animation.FrameWidth, 0, animation.FrameWidth, animation.FrameHeight);

            spriteBatch.Draw(animation.Texture, position, source, color, 0.0f, Origin, 1.0f, spriteEffects, 0.0f);
        }
    }
}
