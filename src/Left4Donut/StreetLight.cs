/*
 * Carries a yellow shadow-system light at a fixed world position. Update does nothing, and Draw
 * only moves the light to the object's position minus the camera position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using Left4Donut.Shadow;

namespace Left4Donut
{
    class StreetLight : InteractiveObject
    {
        public StreetLight(Vector2 Pos) : base(Pos, false)
        {
            light = new DynamicShadows.LightSource(ShadowManager.powerUpLightTexture, Color.Yellow, 300, Pos);
        }

        public override void Update(List<Player> playList)
        {
        }

        public override void Draw(SpriteBatch sprite, Camera cam)
        {
            light.Position = Position - cam.Position;
        }
    }
}
