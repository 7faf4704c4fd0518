// PLACEHOLDER: to be written (issue 3)
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Left4Donut
{
    public class WeaponManager
    {
        public enum WeaponType { machineGun, flamethrower, laser, shotgun, rocket, turret }
        public static Rectangle MGRectangle, FTRectangle, LZRectangle, SGRectangle, RLRectangle, TurretRectangle, PBRectangle;
        public static Vector2 RingOrigin, PBOrigin;
        public List<PipeBomb> PipeBombs = new List<PipeBomb>();
        public void Update(GameTime gameTime, Camera camera) { }
        public void UpdateSurvival(GameTime gameTime, Camera camera) { }
        public void UpdateWeapons(GameTime gameTime, Player player) { }
        public void UpdateWeapons(GameTime gameTime, MenuPlayer player) { }
        public void Draw(SpriteBatch sprite, Camera camera) { }
        public void Reset() { }
        public void CheckCollision(Unit unit) { }
        public void FirePipeBomb(Player player) { }
    }
}
