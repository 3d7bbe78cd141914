using System;
using Microsoft.Xna.Framework;

namespace PlatformerGSM
{
    /// <summary>
    /// One line of a MenuScreen. Selected is raised when the player picks it.
    /// </summary>
    class MenuEntry
    {
        public string Text { get; set; }

        /// <summary>
        /// A disabled entry is drawn dimmed and the selection passes over it.
        /// </summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Set by the menu each frame for the entry the selection is on.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// A value the menu's owner keeps with the entry; it is what ToString gives.
        /// </summary>
        public string SelectedText { get; set; }

        public event EventHandler<PlayerIndexEventArgs> Selected;

        public MenuEntry(string text)
        {
            Text = text;
        }

        internal void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        public override string ToString()
        {
            return SelectedText;
        }
    }
}
