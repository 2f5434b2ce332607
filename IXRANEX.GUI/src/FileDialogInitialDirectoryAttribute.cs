using System;

namespace IXRANEX.GUI
{
    /// <summary>
    /// Marks a property whose file dialog should open in a set folder, given either as a literal
    /// path or as a PrivovioCommonFoldersType value; each constructor fills only one of the two.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class FileDialogInitialDirectoryAttribute : Attribute
    {
        private PrivovioCommonFoldersType initialDirectoryType;
        private string initialDirectory;

        public PrivovioCommonFoldersType InitialDirectoryType
        {
            get
            {
                return initialDirectoryType;
            }
        }

        public string InitialDirectory
        {
            get
            {
                return initialDirectory;
            }
        }


        public FileDialogInitialDirectoryAttribute(string initialDirectory)
        {
            this.initialDirectory = initialDirectory;
        }

        /// <summary>
        /// InitialDirectory stays null here, so a reader must check which of the two values was
        /// set.
        /// </summary>
        public FileDialogInitialDirectoryAttribute(PrivovioCommonFoldersType initialDirectoryType)
        {
            this.initialDirectoryType = initialDirectoryType;
        }
    }
}
