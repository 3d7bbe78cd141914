using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PlatformerGSM
{
    /// <summary>
    /// A level read from a text file, one character a tile: its tiles, gems, enemies, the player,
    /// the exit and the clock.
    /// </summary>
    class Level : IDisposable
    {
        #region Fields

        Tile[,] tiles;
        List<Gem> gems = new List<Gem>();
        List<Enemy> enemies = new List<Enemy>();
        Rectangle exit;

        #endregion

        #region Properties

        /// <summary>
        /// Rooted at the edition's content folder, and unloaded with the level.
        /// </summary>
        public ContentManager Content { get; private set; }

        public Player Player { get; private set; }
        public bool ReachedExit { get; private set; }
        public TimeSpan TimeRemaining { get; private set; }

        /// <summary>
        /// In tiles.
        /// </summary>
        public int Width { get { return tiles.GetLength(0); } }
        public int Height { get { return tiles.GetLength(1); } }

        #endregion

        #region Loading

        public Level(IServiceProvider serviceProvider, Stream fileStream)
        {
            Content = new ContentManager(serviceProvider, GameVersion.GameContent);
            TimeRemaining = TimeSpan.FromMinutes(2.0);

            List<string> lines = new List<string>();
            using (StreamReader reader = new StreamReader(fileStream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    lines.Add(line);
            }

            tiles = new Tile[lines[0].Length, lines.Count];

            for (int y = 0; y < Height; ++y)
            {
                for (int x = 0; x < Width; ++x)
                {
                    tiles[x, y] = LoadTile(lines[y][x], x, y);
                }
            }
        }

        /// <summary>
        /// '.' air, '#' block, '-' platform, '^' super-jump block, 'X' exit, 'G' gem, 'P' power-up
        /// gem, 'A' walker, 'B' cliff jumper, '1' the player's start.
        /// </summary>
        Tile LoadTile(char tileType, int x, int y)
        {
            Rectangle bounds = new Rectangle(x * Tile.Width, y * Tile.Height, Tile.Width, Tile.Height);
            Vector2 bottomCentre = new Vector2(bounds.Center.X, bounds.Bottom);
            Vector2 centre = new Vector2(bounds.Center.X, bounds.Center.Y);

            switch (tileType)
            {
                case '.':
                    break;
                case '#':
                    return new Tile(Content.Load<Texture2D>("Tiles/Block"), TileCollision.Impassable);
                case '-':
                    return new Tile(Content.Load<Texture2D>("Tiles/Platform"), TileCollision.Platform);
                case '^':
                    return new Tile(Content.Load<Texture2D>("Tiles/SuperJump"), TileCollision.Impassable, "Superjump");
                case 'X':
                    exit = bounds;
                    return new Tile(Content.Load<Texture2D>("Tiles/Exit"), TileCollision.Passable);
                case 'G':
                case 'P':
                    gems.Add(new Gem(this, centre, tileType == 'P'));
                    break;
                case 'A':
                case 'B':
                    enemies.Add(new Enemy(this, bottomCentre, tileType == 'A' ? "MonsterA" : "MonsterB", tileType == 'B'));
                    break;
                case '1':
                    Player = new Player(this, bottomCentre);
                    break;
                default:
                    throw new NotSupportedException(String.Format("Unsupported tile type character '{0}' at {1}, {2}.", tileType, x, y));
            }

            return new Tile(null, TileCollision.Passable);
        }

        public void Dispose()
        {
            Content.Unload();
        }

        #endregion

        #region Collision

        /// <summary>
        /// Impassable beyond the left and right edges, so nothing leaves the level sideways;
        /// Passable above and below it, so a character can jump out of the top or fall out of the
        /// bottom.
        /// </summary>
        public TileCollision GetCollision(int x, int y)
        {
            if (x < 0 || x >= Width)
                return TileCollision.Impassable;

            if (y < 0 || y >= Height)
                return TileCollision.Passable;

            return tiles[x, y].Collision;
        }

        /// <summary>
        /// What a cliff jumper sees on the floor ahead: Passable over a gap, Impassable on a
        /// super-jump tile, Platform on any other ground.
        /// </summary>
        public TileCollision GetSuperCollision(int x, int y)
        {
            TileCollision collision = GetCollision(x, y);

            if (collision == TileCollision.Passable || x < 0 || x >= Width)
                return collision;

            return tiles[x, y].TileInfo == "Superjump" ? TileCollision.Impassable : TileCollision.Platform;
        }

        #endregion

        #region Update

        /// <summary>
        /// Nothing moves once the player is dead or at the exit.
        /// </summary>
        public void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState)
        {
            if (!Player.IsAlive || ReachedExit)
                return;

            TimeRemaining -= gameTime.ElapsedGameTime;
            if (TimeRemaining <= TimeSpan.Zero)
            {
                TimeRemaining = TimeSpan.Zero;
                Player.OnKilled();
                return;
            }

            Player.Update(gameTime, keyboardState, gamePadState);

            if (Player.BoundingRectangle.Top >= Height * Tile.Height)
                Player.OnKilled();

            UpdateGems(gameTime);
            UpdateEnemies(gameTime);

            if (Player.IsAlive && Player.BoundingRectangle.Intersects(exit))
                ReachedExit = true;
        }

        void UpdateGems(GameTime gameTime)
        {
            for (int i = gems.Count - 1; i >= 0; --i)
            {
                Gem gem = gems[i];
                gem.Update(gameTime);

                if (gem.BoundingCircle.Intersects(Player.BoundingRectangle))
                {
                    gems.RemoveAt(i);
                    GSMGame.GameScore += gem.PointValue;
                    gem.OnCollected(Player);
                }
            }
        }

        /// <summary>
        /// An enemy is alert while it sees the player. Touching a live one kills the player,
        /// unless the player comes down on it from above, which kills the enemy instead.
        /// </summary>
        void UpdateEnemies(GameTime gameTime)
        {
            for (int i = enemies.Count - 1; i >= 0; --i)
            {
                Enemy enemy = enemies[i];
                enemy.Update(gameTime);

                if (!enemy.IsAlive)
                {
                    if (enemy.deathTime <= 0)
                        enemies.RemoveAt(i);
                    continue;
                }

                enemy.IsAlert = enemy.VisionRectangle.Intersects(Player.BoundingRectangle);

                if (Player.IsAlive && enemy.BoundingRectangle.Intersects(Player.BoundingRectangle))
                {
                    if (Player.Velocity.Y > 0 && Player.BoundingRectangle.Bottom < enemy.BoundingRectangle.Center.Y)
                    {
                        enemy.OnKilled(Player);
                        GSMGame.GameScore += enemy.PointValue;
                    }
                    else
                    {
                        Player.OnKilled();
                    }
                }
            }
        }

        #endregion

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int y = 0; y < Height; ++y)
            {
                for (int x = 0; x < Width; ++x)
                {
                    if (tiles[x, y].Texture != null)
                        spriteBatch.Draw(tiles[x, y].Texture, new Vector2(x, y) * Tile.Size, Color.White);
                }
            }

            foreach (Gem gem in gems)
                gem.Draw(gameTime, spriteBatch);

            Player.Draw(gameTime, spriteBatch);

            foreach (Enemy enemy in enemies)
                enemy.Draw(gameTime, spriteBatch);
        }
    }
}
