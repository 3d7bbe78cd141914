#region Using

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion
namespace PlatformerGSM
{
    struct Circle
    {
        //Idea is that instead of rect, circle condensed area is used for improved speed/precision
        //Top left is (0,0)
        public Vector2 Center;
        public float Radius;

        public Circle(Vector2 position, float radius)
        {
            this.Center = position;
            this.Radius = radius;
        }

        public bool Intersects(Rectangle rectangle)
        {
            // Clamping gives the point of the rectangle nearest the centre, and the squared
            // distance avoids a square root. Centre (10,10), rect 0..5, radius 8: closestPoint =
            // (5,5), 50 < 64, so true.
            Vector2 closestPoint = new Vector2(MathHelper.Clamp(Center.X, rectangle.Left, rectangle.Right),
                                               MathHelper.Clamp(Center.Y, rectangle.Top, rectangle.Bottom));

            Vector2 direction = Center - closestPoint;     //calculate direction vector
            float distanceSquared = direction.LengthSquared();      // our length to check if there is an intersection

            // A centre inside or on the rectangle gives zero distance, which also intersects.
            if (distanceSquared < Radius * Radius)
            {
                return true;
            }
            else return false;
        }
    }
}
