using System.Collections.Generic;
using System.IO;

namespace IXRANEX.Lab
{
    /// <summary>
    /// Gives the folder of each name, creating it on the way when asked to.
    /// </summary>
    public class FoldernameProvider<TEnum>
    {
        private readonly Dictionary<TEnum, string> folders;
        private readonly bool createFolders;

        public FoldernameProvider(Dictionary<TEnum, string> folders, bool createFolders)
        {
            this.folders = folders;
            this.createFolders = createFolders;
        }

        public string GetDefaultFolder(TEnum name)
        {
            var folder = folders[name];
            if (createFolders)
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }
    }
}
