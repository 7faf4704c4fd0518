// PLACEHOLDER: to be written (issue 6)
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Left4Donut.Screens
{
    public class TextManager
    {
        public bool Done;
        public TextManager(List<string> messages, Vector2 position) { }
        public void Update() { }
        public void Draw(SpriteBatch sprite) { }
    }
}
