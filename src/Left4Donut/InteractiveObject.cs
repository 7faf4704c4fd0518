// PLACEHOLDER: to be written (issue 4)
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DynamicShadows;

namespace Left4Donut
{
    public class InteractiveObject
    {
        public Vector2 Position;
        public LightSource light;
        public bool done, turret, SomeOneInTurret;
        public InteractiveObject(Vector2 Position, bool hasLight)
        {
            this.Position = Position;
            if (hasLight) light = new LightSource(Shadow.ShadowManager.lightTexture, Color.White, 300, Position);
        }
        public virtual void Update(List<Player> playList) { }
        public virtual void Draw(SpriteBatch sprite, Camera cam) { }
    }
}
