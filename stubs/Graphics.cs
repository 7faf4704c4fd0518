// Stand-in for the XNA 3.1 graphics members that MonoGame (XNA 4.0's API) no longer has:
// the 3.1 SpriteBatch.Begin, Color.TransparentWhite, indexed render targets and GetTexture.
namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// XNA 3.1 blending; AlphaBlend is the non-premultiplied blend of that version.
    /// </summary>
    public enum SpriteBlendMode
    {
        None,
        AlphaBlend,
        Additive
    }

    /// <summary>
    /// XNA 3.1 render state saving; MonoGame keeps no state to save, so it changes nothing.
    /// </summary>
    public enum SaveStateMode
    {
        None,
        SaveState
    }

    public static class Xna31GraphicsExtensions
    {
        public static void Begin(this SpriteBatch batch, SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            BlendState blend = BlendState.Opaque;
            if (blendMode == SpriteBlendMode.AlphaBlend)
                blend = BlendState.NonPremultiplied;
            else if (blendMode == SpriteBlendMode.Additive)
                blend = BlendState.Additive;
            batch.Begin(sortMode, blend);
        }

        /// <summary>
        /// Binds the target to the one render target slot; null binds the back buffer.
        /// </summary>
        public static void SetRenderTarget(this GraphicsDevice device, int index, RenderTarget2D target)
        {
            device.SetRenderTarget(target);
        }

        /// <summary>
        /// A MonoGame render target is its own texture.
        /// </summary>
        public static Texture2D GetTexture(this RenderTarget2D target)
        {
            return target;
        }
    }
}

namespace Microsoft.Xna.Framework
{
    public static class Xna31ColorExtensions
    {
        extension(Color)
        {
            /// <summary>
            /// XNA 3.1's transparent white: (255, 255, 255, 0).
            /// </summary>
            public static Color TransparentWhite => new Color(255, 255, 255, 0);
        }
    }
}
