using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DynamicShadows;
using Left4Donut.Shadow;

namespace Left4Donut
{
    /// <summary>
    /// Base of the objects placed by the map (safe house, turret, climax activator, street light).
    /// On its own it does nothing, which is all BackgroundManager's Wall placeholder needs.
    /// </summary>
    public class InteractiveObject
    {
        #region Vars
        public Vector2 Position;
        public LightSource light;
        public bool done = false;
        public bool turret = false;
        public bool SomeOneInTurret = false;
        #endregion

        /// <summary>
        /// HasLight gives the object a plain white light; the subclasses move it each draw.
        /// </summary>
        public InteractiveObject(Vector2 Position, bool HasLight)
        {
            this.Position = Position;
            if (HasLight)
            {
                light = new LightSource(ShadowManager.lightTexture, Color.White, 300, Position);
            }
        }

        public virtual void Update(List<Player> playList)
        {
        }

        public virtual void Draw(SpriteBatch sprite, Camera cam)
        {
        }
    }
}
