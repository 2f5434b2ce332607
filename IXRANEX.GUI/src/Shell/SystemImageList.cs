using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXRANEX.GUI
{
    /// <summary>
    /// The icons of the folder tree, indexed by ShellItem.IconIndex (placeholder pictures).
    /// </summary>
    public static class SystemImageList
    {
        private const int IconCount = 6;

        /// <summary>
        /// Gives the tree view behind <paramref name="treeViewHandle"/> the image list.
        /// </summary>
        public static void SetTVImageList(IntPtr treeViewHandle)
        {
            var treeView = Control.FromHandle(treeViewHandle) as TreeView;
            if (treeView == null)
                return;
            var images = new ImageList { ImageSize = new Size(16, 16) };
            for (int i = 0; i < IconCount; i++)
            {
                images.Images.Add(new Bitmap(16, 16));
            }
            treeView.ImageList = images;
        }
    }
}
