/*
 * Drives the 2D particle effects: one shared smoke emitter plus the flame emitter of each player.
 * LoadContent must run first, since it creates the smoke emitter that every other method uses.
 * Gameplay and menu each have their own Update and Draw pair, reading players from MainGame or
 * MainMenuScreen respectively.
 */
#region Using Directives

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

using Avatar_Jetpack;
using ParticleEffects;
using Avatar_Jetpack.GameScreens.MenuScreens;
#endregion

namespace Left4Donut.Effects
{
    public class Particle2dManager
    {
        public SmokeEmitter smokeEmitter;
        public ContentManager content;

        public Particle2dManager ()
        {
        }

        public void LoadContent (ContentManager Content)
        {
            content = Content;
            smokeEmitter = new SmokeEmitter (Content);
        }

        /// <summary>
        /// Switches the smoke emitter on and passes it the position and direction, by reference, to
        /// emit from.
        /// </summary>
        public void Update (GameTime gameTime, ref Vector2 pos, ref Vector2 dir)
        {
            smokeEmitter.Active = true;
            smokeEmitter.Update (content, gameTime, ref pos, ref dir);
        }

        /// <summary>
        /// Advances existing particles without setting the smoke emitter active itself, unlike the
        /// overload above.
        /// </summary>
        public void Update (GameTime gameTime)
        {
            for (int i = 0; i < MainGame.Players.Count; i++) {
                MainGame.Players[i].FlameEmitter.Update (gameTime);
            }
            smokeEmitter.Update (gameTime);
        }

        public void UpdateMenu (GameTime gameTime)
        {
            for (int i = 0; i < MainMenuScreen.Players.Count; i++) {
                MainMenuScreen.Players[i].FlameEmitter.Update (gameTime);
            }
            smokeEmitter.Update (gameTime);
        }

        public void DrawMenu (SpriteBatch sprite, Camera cam)
        {
            for (int i = 0; i < MainMenuScreen.Players.Count; i++) {
                MainMenuScreen.Players[i].FlameEmitter.Draw (sprite, cam);
            }
            smokeEmitter.Draw (sprite, cam);
        }

        /// <summary>
        /// Every player's flames are drawn before the smoke, so the smoke is submitted last.
        /// </summary>
        public void Draw (SpriteBatch sprite, Camera cam)
        {
            for (int i = 0; i < MainGame.Players.Count; i++) {
                MainGame.Players[i].FlameEmitter.Draw (sprite, cam);
            }
            smokeEmitter.Draw (sprite, cam);
        }
    }
}
