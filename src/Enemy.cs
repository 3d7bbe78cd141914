#region Using

using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

#endregion
namespace PlatformerGSM
{
    /// <summary>
    /// Walks left or right, pauses and turns at walls or ledges, moves faster while alert, and
    /// after death counts deathTime down from deathTimeMax.
    /// </summary>
    class Enemy
    {
        // Constants
        private const int VisionWidth = 100;
        private const float deathTimeMax = 1.0f;        //Time before disappears after death
        private const float MaxWaitTime = 0.5f;
        private const float DefaultMoveSpeed = 64.0f;   // Default Movespeed
        private const float DefaultAlertSpeed = 180.0f; // Aggressive MoveSpeed

        //changed for SuperNinja , 30
        public readonly int PointValue;

        /// <summary>
        /// CurrentColor tints both the body and the points overlay, so an alert enemy that dies
        /// shows its points in red.
        /// </summary>
        Color AlertColor = Color.Red;
        Color NormalColor = Color.White;
        public float deathTime = deathTimeMax;          // Keeps track of DeathTime

        bool IsGroaning;                                // Alerted Enemies Groan longer
        bool IsCliffJumper;                             // Jump Down from Cliffs, if a player is near
        FaceDirection direction = FaceDirection.Left;   // Left or Right

        // Gets and Sets
        public bool IsAlert { get; set; }               // True when we see a player
        public Color CurrentColor { get { return (IsAlert ? AlertColor : NormalColor); } }

        // Animations
        private Level level;
        Vector2 position;
        Rectangle localBounds;
        Animation runAnimation;
        Animation idleAnimation;
        Animation dieAnimation;
        Animation pointsAnimation;
        SoundEffect killedSound;
        AnimationPlayer sprite;
        AnimationPlayer plusPoints;

        // Camera Getters
        public Level Level { get { return level; } }
        public Vector2 Position { get { return position; } }
        private float waitTime;


        public Rectangle BoundingRectangle
        {
            get
            {
                // Position is offset by the sprite origin and rounded so the box lands on whole
                // pixels. For example, X 200, origin 32 and localBounds.X 21 give a left edge of
                // 189.
                int left = (int)Math.Round(Position.X - sprite.Origin.X)+ localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;
                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        public Rectangle VisionRectangle
        {
            get
            {
                int visionX, visionY;

                // When facing left, the 110-wide box starts VisionWidth (100) left of the body and
                // so overlaps the body by 10 px. When facing right, it starts at the body's right
                // edge.
                visionX = BoundingRectangle.Left;

                if (direction == FaceDirection.Left)
                    visionX -= VisionWidth;
                else if(direction == FaceDirection.Right)
                    visionX = BoundingRectangle.Right;

                visionY = BoundingRectangle.Top;

                return new Rectangle(visionX, visionY, 110, localBounds.Height);
            }
        }

        public bool IsAlive
        {
            get; set;
        }


        public Enemy(Level level, Vector2 position, string spriteSet, bool isCliffJumper)
        {
            //Setting Constructors
            this.level = level;
            this.position = position;
            this.IsCliffJumper = isCliffJumper;
            this.IsAlive = true;            // enemy is alive after construction
            this.IsAlert = false;           // currently not alert
            // Fixed at 30 to match the "30points" animation loaded in LoadContent.
            PointValue = 30;                // "30 points" if killed

            LoadContent(spriteSet);         //Refer to LoadContent below
        }
        public void LoadContent(string spriteSet)
        {
            spriteSet = "Sprites/" + spriteSet + "/";

            runAnimation =  new Animation(Level.Content.Load<Texture2D>(spriteSet + "Run"), 0.1f, true);
            idleAnimation = new Animation(Level.Content.Load<Texture2D>(spriteSet + "Idle"), 0.15f, true);
            dieAnimation =  new Animation(Level.Content.Load<Texture2D>(spriteSet + "Die"), 0.07f, false);
            pointsAnimation = new Animation(Level.Content.Load<Texture2D>(spriteSet + "30points"), 0.07f, false);

            sprite.PlayAnimation(idleAnimation);

            killedSound = Level.Content.Load<SoundEffect>("Sounds/MonsterKilled");

            // Calculate bounds within texture size.
            int width = (int)(idleAnimation.FrameWidth * 0.35);
            int left = (idleAnimation.FrameWidth - width) / 2;
            int height = (int)(idleAnimation.FrameWidth * 0.7);
            int top = idleAnimation.FrameHeight - height;

            localBounds = new Rectangle(left, top, width, height);

        }
        
        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            //when the enemy is dead, keep reducing the remaining death time
            if (!IsAlive)
                deathTime -= elapsed;

            //Only play the groan sound once when the enemy becomes alert
            if (IsAlert)
            {
                // killedSound doubles as the groan. It plays once per alert spell, and the reset
                // below lets the next alert groan again.
                if (!IsGroaning)
                {
                    killedSound.Play();
                    IsGroaning = true;
                }
            }
            else
                IsGroaning = false;

            //Where is going to be the next possible position?
            float nextX = Position.X + (localBounds.Width / 2) * (int)direction;             //Lets get the very next x coordinate
            int tileX = (int)Math.Floor(nextX / Tile.Width) - (int)direction;                //We need to know the tile we are going to look (this is his foot)
            // tileY is treated as the floor row. tileY - 1 ahead is the wall check, and tileY
            // ahead is the ground check.
            int tileY = (int)Math.Floor(Position.Y / Tile.Height);                           //The tile he is directly above

            //If we are waiting, don't move
            if (waitTime > 0)
            {
                //Wait for some amount of time
                waitTime = Math.Max(0.0f, waitTime - elapsed);
                // The clamp to zero makes the turn happen on exactly one frame.
                if (waitTime <= 0.0f)        //after wait time, turn around
                {
                    //Then turn around
                    direction = (FaceDirection)((int)direction * -1);
                }
            }
            else	// otherwise, move the game along
            {
                // If were about to run into a wall or off a cliff position, start waiting
                if (Level.GetCollision(tileX + 1 * (int)direction, tileY - 1) == TileCollision.Impassable)
                {
                    // The lift of DefaultMoveSpeed (64 px) is not scaled by elapsed. The enemy
                    // rises the full amount on the frame it meets the wall, then still waits and
                    // turns.
                    if(IsCliffJumper)
                    {
                        Vector2 newPos = new Vector2((int)direction * (IsAlert ? DefaultAlertSpeed : DefaultMoveSpeed) * elapsed, 0);
                        newPos.Y -= DefaultMoveSpeed;
                        position += newPos;
                    }

                    waitTime = MaxWaitTime;  // Stop for a moment before turning around

                }
                else	// if no wall or cliff, enemy moves along
                {
                    Vector2 newPosition = new Vector2((int)direction * (IsAlert ? DefaultAlertSpeed : DefaultMoveSpeed) * elapsed, 0);


                    // The step is still applied this frame. Only the wait starts here, and the
                    // turn comes when it ends.
                    if (!IsCliffJumper)
                    {
                        if (Level.GetCollision(tileX + 1 * (int)direction, tileY) == TileCollision.Passable)
                        {
                            waitTime = MaxWaitTime;  // Stop for a moment before turning around
                        }
                    }
                    else       //they are cliff jumpers!
                    {
                        // Passable ahead sinks the enemy 1 px this frame. Impassable ahead lifts
                        // it Tile.Height * 1.5 = 48 px in a single frame.
                        if (Level.GetSuperCollision(tileX + 1 * (int)direction, tileY) == TileCollision.Passable)	// Fall off Cliffs
                        {
                            newPosition.Y += 1;
                        }
                        else if(Level.GetSuperCollision(tileX + 1 * (int)direction, tileY) == TileCollision.Impassable)     // Jump (Super) up
                            newPosition.Y -= Tile.Height * 1.5f;
                    }



                    position += newPosition;
                }
            }
        }

        //Handle death and Draw Animations
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Stop running when game is over or time expires
            bool showPoints = false;

            // Only true after death, since deathTime starts at deathTimeMax. The points overlay is
            // drawn only in this branch.
            if(deathTime < deathTimeMax)
            {
                sprite.PlayAnimation(dieAnimation);
                plusPoints.PlayAnimation(pointsAnimation);

                showPoints = true;
            }
            else if (!Level.Player.IsAlive ||       // if player dies OR
                Level.ReachedExit ||                // player reaches exit OR
                Level.TimeRemaining == TimeSpan.Zero || // time runs out OR
                waitTime > 0)   // enemy has wait
            {
                sprite.PlayAnimation(idleAnimation);
            }
            else     // running
            {
                sprite.PlayAnimation(runAnimation);
            }

            // Draw facing the way the enemy is moving
            SpriteEffects flip = (direction > 0) ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
            sprite.Draw(gameTime, spriteBatch, Position, flip, CurrentColor);

            if(showPoints)
                plusPoints.Draw(gameTime, spriteBatch, Position, SpriteEffects.None, CurrentColor);
        }


        //Fired when player has killed an enemy
        public void OnKilled(Player killedBy)
        {
            // Reuses the groan sound. The death countdown starts on the next Update.
            IsAlive = false;
            killedSound.Play();
        }

    }
}
