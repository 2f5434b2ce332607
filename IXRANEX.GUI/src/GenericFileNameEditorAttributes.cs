/*
 * Attributes that the file-name editor reads from a property to set up its dialog.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace IXRANEX.GUI
{
    /// <summary>
    /// Its presence alone makes the editor show a save dialog.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SaveFileAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class OpenFileAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    [SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments", Justification = "'definition' is here a 'name' for generating the actual filter, it is not usefull to make 'definition' a public Read only property.")]
    public sealed class FileDialogFilterAttribute : Attribute
    {
        /// <summary>
        /// Copied unchanged into FileDialog.Filter, so it uses that format, e.g. "Text
        /// files|*.txt".
        /// </summary>
        public string Filter { get; }

        public FileDialogFilterAttribute(string filter)
        {
            this.Filter = filter;
        }
    }
}
