/*
 * Builds small levels from row strings through the fixture's LoadLevel, then checks positions,
 * alive states and GSMGame.GameScore. Whole levels are advanced with Level.Update at 60 frames a
 * second, or a single enemy with Enemy.Update. Positions are the feet, and Y grows downward: a
 * standing enemy's feet are at 64, the top of the floor in row 2, and the wall in column 2 ends at
 * 120, so tiles are 40 wide and 32 high. GameScore is static, so the constructor zeroes it for
 * each test.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PlatformerGSM;
using Xunit;

namespace PlatformerGSM.Tests
{
    /// <summary>
    /// Enemies and gems on real levels, a frame at a time.
    /// </summary>
    [Collection("Game")]
    public class LevelTests
    {
        GameFixture fixture;

        public LevelTests(GameFixture fixture)
        {
            this.fixture = fixture;
            GSMGame.GameScore = 0;
        }

        static void Run(Level level, double seconds, params Keys[] keys)
        {
            // Each frame gets a new KeyboardState of the held keys and an empty gamepad, for
            // seconds times 60 frames, so 1.0 / 60 runs one frame.
            for (int i = 0; i < seconds * 60; i++)
                level.Update(GameFixture.Frame, new KeyboardState(keys), new GamePadState());
        }

        static Enemy TheEnemy(Level level)
        {
            // Each level here holds one enemy, read from the level's private list.
            return GameFixture.Field<List<Enemy>>(level, "enemies")[0];
        }

        [Fact]
        public void ThePlayerStands_IsStoppedByWalls_AndJumpsUpThroughAPlatformOntoIt()
        {
            Level level = fixture.LoadLevel(
                "......",
                "......",
                "--....",
                "......",
                "1...#.",
                "######");

            for (int i = 0; i < 10; i++)
            {
                Run(level, 1.0 / 60);
                Assert.True(level.Player.IsOnGround);
            }

            Run(level, 1, Keys.Right);
            // The wall in column 4 starts at 4 × 40 = 160 and the level's left edge at 0; stopping
            // at 149 and at 11 keeps Position.X 11 from either side.
            Assert.Equal(4 * Tile.Width - 11, level.Player.Position.X);
            Run(level, 1, Keys.Left);
            Assert.Equal(11, level.Player.Position.X);

            Run(level, 1.0 / 60, Keys.Space);
            Run(level, 1);
            // The feet end on the top of the platform row, 2 × Tile.Height, after passing up
            // through it from below.
            Assert.Equal(2 * Tile.Height, level.Player.Position.Y);
            Assert.True(level.Player.IsOnGround);
        }

        [Fact]
        public void AWalkerTurnsAtAWallAndAtALedge()
        {
            Level level = fixture.LoadLevel(
                "..........",
                "1.#....A..",
                "#########.");
            Enemy enemy = TheEnemy(level);
            float minX = float.MaxValue, maxX = 0;

            for (int i = 0; i < 60 * 10; i++)
            {
                enemy.Update(GameFixture.Frame);
                minX = Math.Min(minX, enemy.Position.X);
                maxX = Math.Max(maxX, enemy.Position.X);
            }

            // It stops with its front at the wall's right side (120) and at the ledge (360).
            Assert.InRange(minX, 125, 135);
            // The floor ends with column 8, so the ledge is at 9 × 40 = 360.
            Assert.InRange(maxX, 345, 355);
            Assert.Equal(64, enemy.Position.Y);
        }

        [Fact]
        public void ACliffJumperKeepsToTheFloor_DropsAtAGap_AndJumpsAtASuperJumpTile()
        {
            Level gap = fixture.LoadLevel(
                "..........",
                "1......B..",
                "####..####",
                "##########");
            Enemy enemy = TheEnemy(gap);

            // Half a second along the floor keeps the feet at 64; in the 90 frames after, the
            // enemy reaches the gap in columns 4 and 5 and falls.
            for (int i = 0; i < 30; i++)
                enemy.Update(GameFixture.Frame);
            Assert.Equal(64, enemy.Position.Y);

            for (int i = 0; i < 90; i++)
                enemy.Update(GameFixture.Frame);
            Assert.True(enemy.Position.Y > 64);

            Level superJump = fixture.LoadLevel(
                "..........",
                "1.......B.",
                "######^###");
            enemy = TheEnemy(superJump);
            float minY = enemy.Position.Y;

            for (int i = 0; i < 60; i++)
            {
                enemy.Update(GameFixture.Frame);
                minY = Math.Min(minY, enemy.Position.Y);
            }
            // The super-jump tile in column 6 lifts the feet at least one tile above the floor
            // top.
            Assert.True(minY <= 64 - Tile.Height);
        }

        [Fact]
        public void AnEnemyIsAlertWhileItSeesThePlayer_AndKillsItOnTouch()
        {
            Level level = fixture.LoadLevel(
                "......",
                "1...A.",
                "######");
            Enemy enemy = TheEnemy(level);

            // One frame is too soon to be alert, and up to two seconds are allowed for it to turn.
            Run(level, 1.0 / 60);
            Assert.False(enemy.IsAlert);

            for (int i = 0; i < 120 && !enemy.IsAlert; i++)
                Run(level, 1.0 / 60);
            Assert.True(enemy.IsAlert);
            Assert.True(level.Player.IsAlive);

            Run(level, 3);
            Assert.False(level.Player.IsAlive);
            Assert.True(enemy.IsAlive);
            // A kill by touch gives no score.
            Assert.Equal(0, GSMGame.GameScore);
        }

        [Fact]
        public void AStompedEnemyScores30_AndIsGoneAfterItsDeathTime()
        {
            Level level = fixture.LoadLevel(
                "1.....",
                "......",
                "A.....",
                "######");
            Enemy enemy = TheEnemy(level);

            // The player starts two rows above the walker and falls onto it within half a second.
            // That kills the enemy for 30 points, and 1.1 seconds more lets its death time run out
            // so the level drops it.
            Run(level, 0.5);
            Assert.False(enemy.IsAlive);
            Assert.True(level.Player.IsAlive);
            Assert.Equal(30, GSMGame.GameScore);

            Run(level, 1.1);
            Assert.Empty(GameFixture.Field<List<Enemy>>(level, "enemies"));
        }

        /// <summary>
        /// Jumps, then presses jump again at the top; gives how high the feet rose.
        /// </summary>
        static float JumpTwice(Level level)
        {
            float startY = level.Player.Position.Y, minY = startY;

            Run(level, 1.0 / 60, Keys.Space);
            Run(level, 0.3);
            Run(level, 1.0 / 60, Keys.Space);

            for (int i = 0; i < 90; i++)
            {
                Run(level, 1.0 / 60);
                minY = Math.Min(minY, level.Player.Position.Y);
            }

            // Y grows downward, so the start minus the smallest Y is the rise.
            return startY - minY;
        }

        [Fact]
        public void AGemAdds10_APowerUpGemAdds20AndGivesADoubleJump()
        {
            Level level = fixture.LoadLevel(
                "..........",
                "..........",
                "..........",
                "..........",
                "..........",
                "..........",
                "..........",
                "..........",
                "1.G.P.....",
                "##########");

            float singleJump = JumpTwice(level);

            // 0.3 seconds right reaches the gem in column 2 for 10, and the next 0.3 seconds
            // reaches the power-up gem in column 4 for 20 more.
            Run(level, 0.3, Keys.Right);
            Assert.Equal(10, GSMGame.GameScore);
            Run(level, 0.3, Keys.Right);
            Assert.Equal(30, GSMGame.GameScore);

            // With the power-up, the second press adds a jump, so the rise is over one and a half
            // times the first.
            Assert.True(JumpTwice(level) > singleJump * 1.5f);
        }
    }
}
