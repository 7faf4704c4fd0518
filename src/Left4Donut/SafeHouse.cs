/*
 * A safe-house marker object. Each update it counts the players whose desired X position lies past
 * its own X and stores the count in MainGame.numberInSafeZone; drawing places its sprite and its
 * light relative to the camera.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Left4Donut
{
    class SafeHouse:InteractiveObject
    {
        int NumberInSafeHouse = 0;

        public SafeHouse(Vector2 Position)
            : base(Position, true)
        {
        
        }

        public override void Update(List<Player> playList)
        {
            // The shared counter is reset before counting, so it holds only this update's total;
            // any code reading it sees the value from the latest SafeHouse update.
            Avatar_Jetpack.MainGame.numberInSafeZone = 0;
            for(int i = 0;i<playList.Count;i++)
            {
                if (playList[i].DesiredPosition.X > Position.X)
                    Avatar_Jetpack.MainGame.numberInSafeZone++;
            }
        }

        public override void Draw(SpriteBatch sprite,Camera cam)
        {
            light.Position = Position - cam.Position;
            sprite.Draw(GlobalResourceLibrary.SafeHouse, Position - cam.Position, Color.White);
        }
    }
}
