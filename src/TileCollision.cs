namespace PlatformerGSM
{
    /// <summary>
    /// How a tile stops a character.
    /// </summary>
    enum TileCollision
    {
        /// <summary>
        /// Nothing stops a character.
        /// </summary>
        Passable = 0,

        /// <summary>
        /// Solid from every side.
        /// </summary>
        Impassable = 1,

        /// <summary>
        /// Solid only to a character landing on it from above.
        /// </summary>
        Platform = 2,
    }
}
