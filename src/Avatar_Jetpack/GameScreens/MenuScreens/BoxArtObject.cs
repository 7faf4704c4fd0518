// PLACEHOLDER: to be written (issue 6)
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avatar_Jetpack.GameScreens.MenuScreens
{
    public class BoxArtObject
    {
        public int screenShotIndex;
        public BoxArtObject(Texture2D box, Texture2D ss1, Texture2D ss2, Texture2D ss3, Texture2D d) { }
        public void SetDesired(Vector2 position, Color color, float scale) { }
        public void Update() { }
        public void Draw(SpriteBatch sprite) { }
        public void DrawSelected(SpriteBatch sprite) { }
        public void NextScreenShot() { }
        public void PreviousScreenShot() { }
    }
}
