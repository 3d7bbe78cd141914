using System;
using Microsoft.Xna.Framework;

namespace PlatformerGSM
{
    /// <summary>
    /// Carries the controller that made a menu or popup choice, so follow-up screens go to that
    /// player.
    /// </summary>
    class PlayerIndexEventArgs : EventArgs
    {

        private PlayerIndex playerIndex;

        //Construct new PlayerIndexEventArgs
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        //Gets the controller associated with this event


        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }

    
    }
}
