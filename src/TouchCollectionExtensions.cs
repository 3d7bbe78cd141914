using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.GamerServices;



namespace PlatformerGSM
{
    /// <summary>
    /// Extension methods for the TouchCollection class.
    /// </summary>
    public static class TouchCollectionExtensions
    {
        #region Public Methods

        /// <summary>
        /// Determines if there is atleast one touch active in the current TouchCollection.
        /// </summary>
        /// <param name="touchState">Our TouchCollection for the given frame.</param>
        /// <returns>true/false</returns>
        public static bool AnyTouch(this TouchCollection touchState)
        {
            // Only Pressed and Moved count. A finger released this frame, or an empty collection,
            // gives false.
            foreach (TouchLocation tl in touchState)
            {
                if (tl.State == TouchLocationState.Pressed || tl.State == TouchLocationState.Moved)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion Public Methods

    }
}
