using System;

namespace IXRANEX.GUI
{
    /// <summary>
    /// The file that a recently used files menu asks to open.
    /// </summary>
    public class OpenFileEventArgs : EventArgs
    {
        public OpenFileEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }
}
