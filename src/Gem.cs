#region Using

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

#endregion
namespace PlatformerGSM
{
    class Gem
    {
        Level level;
        Texture2D texture;
        Vector2 origin;
        SoundEffect collectedSound;

        //Powering , Colors, Bounce 
        public bool IsPowerUp { get; private set; }      // Gives Double Jump if Power
        public readonly int PointValue;
        public Color GemColor;
        Vector2 basePosition;
        float bounce;

        // Camera Getters
        public Level Level { get { return level; } }
        public Vector2 Position { get { return basePosition + new Vector2(0.0f, bounce); } }
        /// <summary>
        /// The hit radius is fixed at 13.33 px whatever the texture size.
        /// </summary>
        public Circle BoundingCircle { get { return new Circle(Position, 13.333333f); } }

        // Desc: Gem is Created by level-> created by LoadTiles, i.e at beginning
        public Gem(Level level, Vector2 position, bool isPowerUp)
        {
            this.level = level;
            this.basePosition = position;
            this.IsPowerUp = isPowerUp;

            //power-up gems are worth 20 points, normal gems 10
            //Changed for SuperNinja!
            if (IsPowerUp)
            {
                PointValue = 20;
                GemColor = Color.DarkBlue;
            }
            else
            {
                PointValue = 10;
                GemColor = Color.White;
            }

           LoadContent();
        }

        //Locate Resources
        public void LoadContent()
        {
            texture = Level.Content.Load<Texture2D>("Sprites/Gem");
            origin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f); // center it!

            collectedSound = Level.Content.Load<SoundEffect>("Sounds/GemCollected");
        }

        // Changed for SuperNinja! Update Gem Color when IsPower
        public void Update(GameTime gameTime)
        {
            //start the bounce
            //double to get maximum precision
            double t = gameTime.TotalGameTime.TotalSeconds * 3 + Position.X * -0.75f;
            //get our bounce 
            bounce = (float)Math.Sin(t) * 0.18f * texture.Height;

            if(IsPowerUp)
            {   // Desc: Randomizes Gem Color [WhiteSmoke or Blue or DarkBlue]
                int colorGenerator = 0;

                Random rand = new Random();
                // Next(1, 10) returns 1 to 9. A 1 gives WhiteSmoke, a 2 gives Blue, and 3 to 9
                // give DarkBlue, so DarkBlue comes up 7 times in 9.
                colorGenerator = rand.Next(1, 10);

                if (colorGenerator <= 1)
                    GemColor = Color.WhiteSmoke;
                else if (colorGenerator > 1 && colorGenerator <= 2)
                    GemColor = Color.Blue;
                else
                    GemColor = Color.DarkBlue;
            }
        }

        public void OnCollected(Player collectedBy)
        {
            collectedSound.Play();

            // Only power-up gems call PowerUp. Scoring from PointValue happens outside this class.
            if (IsPowerUp)
                collectedBy.PowerUp();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, null, GemColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
