using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using IXRANEX.Lab;

namespace IXRANEX.Tests
{
    /// <summary>
    /// Lets a test use the application's folders in the machine's profile: what is there is moved
    /// aside for the test and put back after it, and what the test made is removed.
    /// </summary>
    internal sealed class LabSandbox : IDisposable
    {
        private readonly List<KeyValuePair<string, string>> moved = new List<KeyValuePair<string, string>>();
        private readonly List<string> newParents = new List<string>();

        public LabSandbox()
        {
            foreach (var folder in new[] { PrivovioLabFolders.DefaultUserFolder, PrivovioLabFolders.AppFolder })
            {
                var aside = folder + ".test-" + Guid.NewGuid().ToString("N");
                if (!Directory.Exists(Path.GetDirectoryName(folder)))
                    newParents.Add(Path.GetDirectoryName(folder));
                if (Directory.Exists(folder))
                    Directory.Move(folder, aside);
                moved.Add(new KeyValuePair<string, string>(folder, aside));
            }
            ResetFolders();
        }

        /// <summary>
        /// Makes the next folder lookup set the folders up again.
        /// </summary>
        public static void ResetFolders()
        {
            typeof(PrivovioLabFolders).GetField("_foldernameProvider", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public void Dispose()
        {
            foreach (var pair in moved)
            {
                if (Directory.Exists(pair.Key))
                    Directory.Delete(pair.Key, true);
                if (Directory.Exists(pair.Value))
                    Directory.Move(pair.Value, pair.Key);
            }
            foreach (var parent in newParents)
            {
                if (Directory.Exists(parent) && Directory.GetFileSystemEntries(parent).Length == 0)
                    Directory.Delete(parent);
            }
            ResetFolders();
        }
    }
}
