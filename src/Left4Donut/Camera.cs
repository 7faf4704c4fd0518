/*
 * Camera whose position eases toward a target position by a fixed fraction on each update.
 */
using Microsoft.Xna.Framework;

namespace Left4Donut
{

    public class Camera
    {
        #region Variables
        public Vector2 Position = Vector2.Zero;
        public Vector2 DesiredPosition = Vector2.Zero;
        #endregion

        #region Update Function
        public void Update()
        {
            // Covers 10% of the remaining distance per call: from 0 toward 100 it goes 10, 19,
            // 27.1 and so on, approaching the target without landing on it.
            Position = Vector2.Lerp(Position, DesiredPosition, .1f);
        }
        #endregion
    }

}   // (End) namespace Left4Donut
