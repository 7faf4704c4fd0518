/*
 * Draw keeps its red light in screen space and swaps to the activated sprite after firing; Update
 * scans the players only until then. The constructor also registers the object as the background's
 * wall.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DynamicShadows;
using Avatar_Jetpack;

namespace Left4Donut
{
    /// <summary>
    /// The level's wall: the first player to reach its X starts the hold-out, once. The fat
    /// manager removes it from the live objects when the hold-out ends.
    /// </summary>
    class ClimaxActivator : InteractiveObject
    {
        bool Activated = false;

        public ClimaxActivator(Vector2 Position)
            : base(Position, false)
        {
            // The base gets false, so no white light is made; this red light with range 300 is
            // used instead.
            light = new LightSource(GlobalResourceLibrary.climaxLight, Color.Red, 300, Position);
            MainGame.background.Wall = this;
        }

        public override void Update(List<Player> playList)
        {
            if (!Activated)
            {
                for (int i = 0; i < playList.Count; i++)
                {
                    if (playList[i].Position.X > Position.X)
                    {
                        // Setting the flag before the call means later frames skip the scan, so
                        // ActivateClimax runs at most once.
                        Activated = true;
                        MainGame.FatManager.ActivateClimax();
                        break;
                    }
                }
            }
        }

        public override void Draw(SpriteBatch sprite, Camera cam)
        {
            // Lights and hulls work in screen space, so the light is moved by the camera every
            // draw.
            light.Position = Position - cam.Position;
            if (!Activated)
            {
                sprite.Draw(GlobalResourceLibrary.Climax, Position - cam.Position, Color.White);
            }
            else
            {
                sprite.Draw(GlobalResourceLibrary.ActivatedClimax, Position - cam.Position, Color.White);
            }
        }
    }
}
