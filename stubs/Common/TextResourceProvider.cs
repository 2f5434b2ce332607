// Stand-in for the text resource database: the resources are text files in a local folder.
using System;
using System.IO;

namespace Privovio.Common
{
    public static class TextResourceProvider
    {
        /// <summary>
        /// The folder of the resources, one file "name.txt" a resource; by default
        /// "Privovio/TextResources" under the common application data folder.
        /// </summary>
        public static string StoreFolder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Privovio", "TextResources");

        public static TextResourceService Get()
        {
            return new TextResourceService(StoreFolder);
        }
    }
}
