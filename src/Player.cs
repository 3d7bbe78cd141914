using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PlatformerGSM
{
    /// <summary>
    /// The player's character: runs, jumps, falls, stands on the level's tiles, and dies on an
    /// enemy, off the bottom of the level or when the time runs out.
    /// </summary>
    class Player
    {
        #region Fields

        // Pixels and seconds.
        private const float MoveSpeed = 300.0f;
        private const float JumpSpeed = 620.0f;
        private const float Gravity = 1800.0f;
        private const float MaxFallSpeed = 540.0f;

        // The box that collides, with the feet at its bottom centre.
        private const int BoundsWidth = 22;
        private const int BoundsHeight = 44;

        Level level;
        Vector2 position;
        Vector2 velocity;
        bool wasJumpPressed;
        bool canDoubleJump;                 // Given by a power-up gem
        bool hasDoubleJumped;               // Used up until the next landing

        Animation idleAnimation;
        Animation runAnimation;
        Animation jumpAnimation;
        Animation dieAnimation;
        AnimationPlayer sprite;
        SpriteEffects flip = SpriteEffects.None;

        #endregion

        #region Properties

        public bool IsAlive { get; private set; }
        public bool IsOnGround { get; private set; }

        /// <summary>
        /// The feet: the bottom centre of the bounding box.
        /// </summary>
        public Vector2 Position { get { return position; } }
        public Vector2 Velocity { get { return velocity; } }

        public Rectangle BoundingRectangle
        {
            get
            {
                return new Rectangle((int)Math.Round(position.X) - BoundsWidth / 2, (int)Math.Round(position.Y) - BoundsHeight, BoundsWidth, BoundsHeight);
            }
        }

        #endregion

        public Player(Level level, Vector2 position)
        {
            this.level = level;
            this.position = position;
            IsAlive = true;

            idleAnimation = new Animation(level.Content.Load<Texture2D>("Sprites/Player/Idle"), 0.1f, true);
            runAnimation = new Animation(level.Content.Load<Texture2D>("Sprites/Player/Run"), 0.1f, true);
            jumpAnimation = new Animation(level.Content.Load<Texture2D>("Sprites/Player/Jump"), 0.1f, false);
            dieAnimation = new Animation(level.Content.Load<Texture2D>("Sprites/Player/Die"), 0.1f, false);
        }

        #region Update

        /// <summary>
        /// Reads the controls the menus read: left and right on the arrows, A and D, the d-pad or
        /// the left stick; jump on Space, Up, W or the A button.
        /// </summary>
        public void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            float movement = gamePadState.ThumbSticks.Left.X;

            if (keyboardState.IsKeyDown(Keys.Left) || keyboardState.IsKeyDown(Keys.A) || gamePadState.IsButtonDown(Buttons.DPadLeft))
                movement = -1.0f;
            else if (keyboardState.IsKeyDown(Keys.Right) || keyboardState.IsKeyDown(Keys.D) || gamePadState.IsButtonDown(Buttons.DPadRight))
                movement = 1.0f;

            bool jumpPressed = keyboardState.IsKeyDown(Keys.Space) || keyboardState.IsKeyDown(Keys.Up) ||
                               keyboardState.IsKeyDown(Keys.W) || gamePadState.IsButtonDown(Buttons.A);

            // A jump from the ground, or one more in the air after a power-up.
            if (jumpPressed && !wasJumpPressed && (IsOnGround || (canDoubleJump && !hasDoubleJumped)))
            {
                hasDoubleJumped = !IsOnGround;
                velocity.Y = -JumpSpeed;
            }
            wasJumpPressed = jumpPressed;

            // Sprites face left, as the enemies' do.
            if (movement != 0.0f)
                flip = movement > 0 ? SpriteEffects.FlipHorizontally : SpriteEffects.None;

            velocity.X = movement * MoveSpeed;
            velocity.Y = Math.Min(velocity.Y + Gravity * elapsed, MaxFallSpeed);

            float previousBottom = position.Y;

            position.X += velocity.X * elapsed;
            HandleCollisions(true, previousBottom);

            position.Y += velocity.Y * elapsed;
            IsOnGround = false;
            HandleCollisions(false, previousBottom);
        }

        /// <summary>
        /// Pushes the player back out of the tiles it has stepped into along one axis. Impassable
        /// tiles stop it from every side; a Platform only holds it when it comes down from above.
        /// </summary>
        void HandleCollisions(bool horizontal, float previousBottom)
        {
            // Unrounded, so that gravity's half pixel a frame still meets the ground.
            int leftTile = (int)Math.Floor((position.X - BoundsWidth / 2) / Tile.Width);
            int rightTile = (int)Math.Ceiling((position.X + BoundsWidth / 2) / Tile.Width) - 1;
            int topTile = (int)Math.Floor((position.Y - BoundsHeight) / Tile.Height);
            int bottomTile = (int)Math.Ceiling(position.Y / Tile.Height) - 1;

            for (int y = topTile; y <= bottomTile; ++y)
            {
                for (int x = leftTile; x <= rightTile; ++x)
                {
                    TileCollision collision = level.GetCollision(x, y);
                    Rectangle tileBounds = new Rectangle(x * Tile.Width, y * Tile.Height, Tile.Width, Tile.Height);

                    if (horizontal && collision == TileCollision.Impassable)
                    {
                        position.X = velocity.X > 0 ? tileBounds.Left - BoundsWidth / 2 : tileBounds.Right + BoundsWidth / 2;
                    }
                    else if (!horizontal && velocity.Y > 0 &&
                        (collision == TileCollision.Impassable || (collision == TileCollision.Platform && previousBottom <= tileBounds.Top)))
                    {
                        position.Y = tileBounds.Top;
                        velocity.Y = 0;
                        IsOnGround = true;
                        hasDoubleJumped = false;
                    }
                    else if (!horizontal && velocity.Y < 0 && collision == TileCollision.Impassable)
                    {
                        position.Y = tileBounds.Bottom + BoundsHeight;
                        velocity.Y = 0;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// A power-up gem gives a second jump in the air.
        /// </summary>
        public void PowerUp()
        {
            canDoubleJump = true;
        }

        public void OnKilled()
        {
            IsAlive = false;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!IsAlive)
                sprite.PlayAnimation(dieAnimation);
            else if (!IsOnGround)
                sprite.PlayAnimation(jumpAnimation);
            else if (velocity.X != 0)
                sprite.PlayAnimation(runAnimation);
            else
                sprite.PlayAnimation(idleAnimation);

            sprite.Draw(gameTime, spriteBatch, position, flip, Color.White);
        }
    }
}
