/*
 * Draws a fixed list of lines from y = 260 downward, one font line apart, each faded with the
 * screen's transition. Each line is split at tabs, and its fields are drawn centred in columns
 * ColumnWidth apart around the middle of the viewport.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformerGSM
{
    /// <summary>
    /// Lines of text shown under an InfoMenuScreen's title and Back entry. Fields of a line
    /// separated by tabs are drawn as columns.
    /// </summary>
    abstract class InfoScreen : GameScreen
    {
        const float ColumnWidth = 300.0f;

        string[] lines;

        protected InfoScreen(string[] lines)
        {
            this.lines = lines;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            float centre = ScreenManager.GraphicsDevice.Viewport.Width / 2;
            float y = 260;

            spriteBatch.Begin();

            foreach (string line in lines)
            {
                string[] columns = line.Split('\t');

                for (int i = 0; i < columns.Length; i++)
                {
                    // Column slots are offset from the centre by (i - (n - 1) / 2) widths, and
                    // each field is centred in its slot. With three fields, the offsets are -300,
                    // 0 and +300 pixels, while a single field sits at the centre.
                    float x = centre + (i - (columns.Length - 1) / 2.0f) * ColumnWidth - font.MeasureString(columns[i]).X / 2;
                    spriteBatch.DrawString(font, columns[i], new Vector2(x, y), Color.White * (TransitionAlpha / 255f));
                }

                y += font.LineSpacing;
            }

            spriteBatch.End();
        }
    }
}
