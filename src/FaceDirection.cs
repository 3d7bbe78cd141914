namespace PlatformerGSM
{
    /// <summary>
    /// The way a character faces; the value is the sign of its step along X.
    /// </summary>
    enum FaceDirection
    {
        Left = -1,
        Right = 1,
    }
}
