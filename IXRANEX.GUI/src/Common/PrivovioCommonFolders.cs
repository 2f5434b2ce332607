using System;
using System.IO;

namespace IXRANEX
{
    /// <summary>
    /// The folders shared by the maker's programs.
    /// </summary>
    public static class PrivovioCommonFolders
    {
        /// <summary>
        /// The application data folder: "Privovio" under the common application data folder.
        /// </summary>
        public static string AppFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Privovio"); }
        }

        /// <summary>
        /// The user's folder: "Privovio" under the user's documents.
        /// </summary>
        public static string UserFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Privovio"); }
        }
    }
}
