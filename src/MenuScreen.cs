/*
 * Draws a title over a vertical list of entries and turns menu input into moves of one selected
 * index. HandleInput moves the index or fires the chosen entry. Update then repairs the index if
 * the entries have changed and copies it into each entry's IsSelected flag, which Draw reads for
 * the colour and the markers. Subclasses fill the list through MenuEntries and may override
 * OnCancel.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformerGSM
{
    /// <summary>
    /// A title over a list of entries: up and down move between the enabled entries, select
    /// raises the chosen entry's Selected, cancel calls OnCancel.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields

        List<MenuEntry> menuEntries = new List<MenuEntry>();
        int selectedEntry = 0;
        string menuTitle;

        #endregion

        protected IList<MenuEntry> MenuEntries { get { return menuEntries; } }

        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        #region Handle Input

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuUp(ControllingPlayer))
                MoveSelection(-1);

            if (input.IsMenuDown(ControllingPlayer))
                MoveSelection(1);

            // Select is checked first, so a frame with both select and cancel only selects. The
            // out index tells the handlers which player pressed.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                menuEntries[selectedEntry].OnSelectEntry(playerIndex);
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
                OnCancel(playerIndex);
        }

        /// <summary>
        /// Steps to the next enabled entry, wrapping round the list.
        /// </summary>
        void MoveSelection(int step)
        {
            // The loop takes at most Count steps. If every entry is disabled, it stops back at the
            // starting index instead of looping forever. An empty list leaves the index alone.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // C#'s remainder keeps the sign of the left side, so Count is added before a
                // second remainder. With four entries, stepping -1 from 0 gives -1 % 4 = -1, then
                // (-1 + 4) % 4 = 3, the last entry.
                selectedEntry = ((selectedEntry + step) % menuEntries.Count + menuEntries.Count) % menuEntries.Count;

                if (menuEntries[selectedEntry].Enabled)
                    break;
            }
        }

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Lets an entry's Selected event cancel the menu.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Entries may have been removed or disabled since the last frame.
            if (selectedEntry >= menuEntries.Count || !menuEntries[selectedEntry].Enabled)
                MoveSelection(1);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                // No entry is marked while another screen has the focus, so a popup over this menu
                // leaves nothing highlighted.
                menuEntries[i].IsSelected = !otherScreenHasFocus && i == selectedEntry;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            float alpha = TransitionAlpha / 255f;
            float centre = ScreenManager.GraphicsDevice.Viewport.Width / 2;

            spriteBatch.Begin();

            Vector2 titleSize = font.MeasureString(menuTitle);
            spriteBatch.DrawString(font, menuTitle, new Vector2(centre - titleSize.X / 2, 80), Color.White * alpha);

            Vector2 position = new Vector2(0, 150);

            foreach (MenuEntry entry in menuEntries)
            {
                Color color = !entry.Enabled ? Color.Gray : entry.IsSelected ? Color.Yellow : Color.White;
                string text = entry.IsSelected ? "> " + entry.Text + " <" : entry.Text;

                // The width is measured after the markers are added, so a selected entry stays
                // centred with its markers.
                position.X = centre - font.MeasureString(text).X / 2;
                spriteBatch.DrawString(font, text, position, color * alpha);
                position.Y += font.LineSpacing;
            }

            spriteBatch.End();
        }

        #endregion
    }
}
