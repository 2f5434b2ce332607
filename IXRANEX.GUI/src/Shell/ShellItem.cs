using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace IXRANEX.GUI
{
    /// <summary>
    /// An item of the folder tree, over System.IO: the "Desktop" root holds a computer item, whose
    /// sub-folders are the drives, and a "Network" item, whose children are servers; drives,
    /// servers and folders hold their sub-directories.
    /// </summary>
    public class ShellItem
    {
        private enum Kind
        {
            Desktop,
            Computer,
            Network,
            Drive,
            Server,
            Folder
        }

        private readonly Kind kind;

        private ShellItem(Kind kind, string path, string displayName)
        {
            this.kind = kind;
            Path = path;
            DisplayName = displayName;
        }

        /// <summary>
        /// Unique for each item: the file system path, or a name for the virtual items.
        /// </summary>
        public string Path { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary>
        /// The item's index in the image list that SystemImageList gives a tree view.
        /// </summary>
        public int IconIndex
        {
            get { return (int)kind; }
        }

        public bool IsFolder
        {
            get { return true; }
        }

        public bool HasSubFolder
        {
            get
            {
                switch (kind)
                {
                    case Kind.Desktop:
                    case Kind.Computer:
                    case Kind.Network:
                        return true;
                    default:
                        try
                        {
                            return Directory.EnumerateDirectories(Path).Any();
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                }
            }
        }

        /// <summary>
        /// The root of the tree.
        /// </summary>
        public static ShellItem GetRootShellItem()
        {
            return new ShellItem(Kind.Desktop, "::Desktop", "Desktop");
        }

        /// <summary>
        /// The file system path; null for the desktop, computer and network items.
        /// </summary>
        public string GetPath()
        {
            switch (kind)
            {
                case Kind.Desktop:
                case Kind.Computer:
                case Kind.Network:
                    return null;
                default:
                    return Path;
            }
        }

        /// <summary>
        /// The items below this one. The network item lists no servers: there is no discovery
        /// here, servers are added by name with GetShellItemChild.
        /// </summary>
        public List<ShellItem> GetSubFolders()
        {
            switch (kind)
            {
                case Kind.Desktop:
                    return new List<ShellItem>
                    {
                        new ShellItem(Kind.Computer, "::Computer", "Computer"),
                        new ShellItem(Kind.Network, "::Network", "Network")
                    };
                case Kind.Computer:
                    return DriveInfo.GetDrives().Where(d => d.IsReady)
                        .Select(d => new ShellItem(Kind.Drive, d.RootDirectory.FullName, d.Name)).ToList();
                case Kind.Network:
                    return new List<ShellItem>();
                default:
                    try
                    {
                        return Directory.GetDirectories(Path).OrderBy(d => d, StringComparer.OrdinalIgnoreCase)
                            .Select(d => new ShellItem(Kind.Folder, d, System.IO.Path.GetFileName(d))).ToList();
                    }
                    catch (Exception)
                    {
                        return new List<ShellItem>();
                    }
            }
        }

        /// <summary>
        /// The item for <paramref name="path"/> below this one: a server (\\name) below the
        /// network item, a folder elsewhere. Throws FileNotFoundException where it can't be
        /// reached.
        /// </summary>
        public ShellItem GetShellItemChild(string path)
        {
            if (kind == Kind.Network)
            {
                string server = path.TrimStart('\\').Split('\\')[0];
                try
                {
                    Dns.GetHostAddresses(server);
                }
                catch (Exception ex)
                {
                    throw new FileNotFoundException("Server can't be reached: " + path, path, ex);
                }
                return new ShellItem(Kind.Server, @"\\" + server, server);
            }
            if (!Directory.Exists(path))
                throw new FileNotFoundException("Folder not found: " + path, path);
            return new ShellItem(Kind.Folder, path, System.IO.Path.GetFileName(path.TrimEnd('\\', '/')));
        }
    }
}
