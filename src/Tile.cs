#region Using

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion
namespace PlatformerGSM
{
    /// <summary>
    /// A composition of surface-specific ambient spritebatch data and a string that is used 
    /// to determine the behavior of the player's movement. 
    /// </summary>
    struct Tile
    {
        // Added Special Attributes
        public Texture2D Texture;       //Loaded in LoadTiles Metadata
        public TileCollision Collision; //TileCollisions (ie. Platform, Imp)
        public string TileInfo;        //Tile Info (ie. Superjump, Passable)
        
        // Changed for Split-Screen
        // Width and Height Stats
        public const int Width = 40;
        public const int Height = 32;
        // Center Offset, locates the correct middle
        public const int Center = 20;

        // A readonly for greater efficiency
        public static readonly Vector2 Size = new Vector2(Width, Height);


        // Constructor 1
        public Tile(Texture2D texture, TileCollision collision)
        {
            Texture = texture;
            Collision = collision;
            TileInfo = string.Empty;
        }

        // Constructor 2 with TileInfo
        public Tile(Texture2D texture, TileCollision collision, string tileInfo)
        {
            Texture = texture;
            Collision = collision;
            TileInfo = tileInfo;
        }
    }
}
