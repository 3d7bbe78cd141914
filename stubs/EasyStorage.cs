// Stand-in for the EasyStorage library, which no package registry serves: just the members the
// game calls, on a save device that writes plain files under a root folder, one sub-folder a
// container.
using System;
using System.IO;

namespace EasyStorage
{
    /// <summary>
    /// A save device: files in named containers, written and read through a stream callback.
    /// </summary>
    public interface IAsyncSaveDevice
    {
        bool IsReady { get; }
        void SaveAsync(string containerName, string fileName, Action<Stream> saveAction);
        bool FileExists(string containerName, string fileName);
        void Load(string containerName, string fileName, Action<Stream> loadAction);
    }

    /// <summary>
    /// Keeps each container as a folder under the root folder. A save is written before SaveAsync
    /// returns, and Load calls back before it returns.
    /// </summary>
    public class FolderSaveDevice : IAsyncSaveDevice
    {
        string rootFolder;

        public FolderSaveDevice(string rootFolder)
        {
            this.rootFolder = rootFolder;
        }

        public bool IsReady { get { return true; } }

        public void SaveAsync(string containerName, string fileName, Action<Stream> saveAction)
        {
            Directory.CreateDirectory(Path.Combine(rootFolder, containerName));
            using (Stream stream = File.Create(GetPath(containerName, fileName)))
            {
                saveAction(stream);
            }
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(GetPath(containerName, fileName));
        }

        public void Load(string containerName, string fileName, Action<Stream> loadAction)
        {
            using (Stream stream = File.OpenRead(GetPath(containerName, fileName)))
            {
                loadAction(stream);
            }
        }

        string GetPath(string containerName, string fileName)
        {
            return Path.Combine(rootFolder, containerName, fileName);
        }
    }
}
