// Stand-in for XNA's Microsoft.Xna.Framework.Storage: a storage device backed by a real folder.
// Its root is the folder named by GAME_STORAGE_ROOT, else the user's local data folder; each
// title's container is a folder under it.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// The one device here. On the console the guide's selector handed one out; here it is made
    /// with new.
    /// </summary>
    public class StorageDevice
    {
        /// <summary>
        /// Opens the title's folder, creating it if it is not there. The root is read on every
        /// open.
        /// </summary>
        public StorageContainer OpenContainer(string titleName)
        {
            string root = Environment.GetEnvironmentVariable("GAME_STORAGE_ROOT");
            if (string.IsNullOrEmpty(root))
                root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return new StorageContainer(System.IO.Path.Combine(root, titleName));
        }
    }

    /// <summary>
    /// A title's folder: its files are read and written with System.IO under Path.
    /// </summary>
    public class StorageContainer : IDisposable
    {
        internal StorageContainer(string path)
        {
            Directory.CreateDirectory(path);
            Path = path;
        }

        public string Path { get; }

        /// <summary>
        /// Files are written through at once, so there is nothing to commit.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
