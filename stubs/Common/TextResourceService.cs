// Stand-in for the text resource database: the resources are text files in a local folder.
using System.IO;

namespace Privovio.Common
{
    public class TextResourceService
    {
        private readonly string storeFolder;

        public TextResourceService(string storeFolder)
        {
            this.storeFolder = storeFolder;
        }

        /// <summary>
        /// The text of the resource; null where there is none.
        /// </summary>
        public string GetResource(string name)
        {
            var path = Path.Combine(storeFolder, name + ".txt");
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }
    }
}
