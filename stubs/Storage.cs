// Stand-in for XNA's Microsoft.Xna.Framework.Storage: a storage device backed by a real folder.
namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
    }
}
