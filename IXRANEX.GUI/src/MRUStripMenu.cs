/*
 * Keeps a fixed-size most-recently-used file list and mirrors it into a pre-built set of menu
 * items that a host menu can insert. Add puts a path at the top in one of two ways: it moves an
 * existing case-insensitive match up, or it shifts every entry down one slot and drops the oldest
 * when the list is full. The parallel arrays mruFile and mruMenu share one index, so the item in
 * slot i shows the file in slot i. Clicking an item raises OpenFile with that slot's full path.
 * LoadMRUFilelist and SaveMRUFilelist persist the list under a current-user registry key built
 * from the application's company and product names, and rethrow registry failures as
 * InvalidOperationException.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace IXRANEX.GUI
{
    public class MRUStripMenu: IDisposable
    {
        /// <summary>
        /// Pairs the absolute path, which is stored and compared, with the bare file name, which is
        /// shown. Both come from the same input, so a relative path such as "docs\a.txt" yields
        /// that path resolved against the current directory, plus "a.txt".
        /// </summary>
        struct MRUFile
        {
            public string FullFileName; //used to save and load file reference
            public string FileName;     //used to show menu items

            public MRUFile(string fullFileName)
            {
                this.FullFileName = Path.GetFullPath(fullFileName);
                this.FileName = Path.GetFileName(fullFileName);

            }
        }

        private int MaxMRU;
        /// <summary>
        /// Number of filled slots, from 0 up to MaxMRU; only indices below it hold valid entries in
        /// mruFile.
        /// </summary>
        private int MRUCount;
        private MRUFile[] mruFile;   //MRU File list
        private ToolStripMenuItem[] mruMenu;     //MRU menu list
        /// <summary>
        /// Holds the separator at index 0 followed by every item in slot order, so a caller can add
        /// the whole group to a menu in one call.
        /// </summary>
        private ToolStripItem[] mruMenuWithSeperator;     //MRU menu list
        private ToolStripSeparator mruMenuSeparator;
        public ToolStripMenuItem[] MenuItems
        {
            get
            {
                return mruMenu;
            }
        }
        public ToolStripItem[] MenuItemsWithSeperator
        {
            get
            {
                return mruMenuWithSeperator;
            }
        }
         /// <summary>
         /// Raised from a menu click with the clicked slot's full path; nothing is raised when
         /// there is no subscriber.
         /// </summary>
         public event EventHandler<OpenFileEventArgs> OpenFile;

        public MRUStripMenu()
        {
            Init(5);
        }

        public MRUStripMenu(int maxMRU)
        {
            Init(maxMRU);
        }

        /// <summary>
        /// Builds all maxMRU items up front and hides them. The separator gets MergeIndex 10 and
        /// the items get 11 onward, so a merge places the separator ahead of the list in slot
        /// order. AddToMenu shows each item only when it fills that slot.
        /// </summary>
        private void Init(int maxMRU)
        {
            this.MaxMRU = maxMRU;
            mruFile = new MRUFile[this.MaxMRU];
            mruMenu = new ToolStripMenuItem[this.MaxMRU];
            for (int i = 0; i < this.MaxMRU; i++)
            {
                mruMenu[i] = new ToolStripMenuItem();
                mruMenu[i].Click += MRUMenu_Click;
                mruMenu[i].MergeIndex = i + 11;
                mruMenu[i].Visible = false;
            }
            mruMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            mruMenuSeparator.MergeIndex = 10;
            mruMenuSeparator.Visible = false;
            mruMenuWithSeperator = new ToolStripItem[MaxMRU+1];
            mruMenuWithSeperator[0] = mruMenuSeparator;
            for (int i = 0; i < this.MaxMRU; i++)
            {
                mruMenuWithSeperator[i+1] = mruMenu[i];
            }
        }

        private void MRUMenu_Click(object sender, EventArgs e)
        {
            if (OpenFile != null)
            {
                for (int i = 0; i < mruMenu.Length; i++)
                {
                    // Items are matched by reference to find the slot, and that slot indexes
                    // mruFile directly.
                    if (sender == mruMenu[i])
                    {
                        OpenFile(this, new OpenFileEventArgs(mruFile[i].FullFileName));
                    }
                }
            }
        }

        public void Add(string filename)
        {
            MRUFile newItem = new MRUFile(filename);

            // Check for Duplicates ...
            int dupeLocation = CheckForDuplicate(newItem);
            // A path already in the list is moved to the top instead of being added a second time,
            // so MRUCount does not grow.
            if (dupeLocation != -1)
            {
                ReorderMRUList(dupeLocation);
                return;
            }

            AddToMenu(newItem);       // Add new file and reorder list..
        }

        private void AddToMenu(MRUFile newItem)
        {
            // Until the list is full, this reveals the next hidden item and grows the count. Once
            // the list is full, the count stays at MaxMRU and the shift below overwrites the last
            // slot, dropping the oldest file. Example with MaxMRU 5 and five files: slot 4 takes
            // slot 3's file and the former slot 4 entry is lost.
            if (MRUCount < this.MaxMRU)
            {
                mruMenuSeparator.Visible = true;
                mruMenu[this.MRUCount].Visible = true;

                // increment list count
                MRUCount++;
            }

            // Re-Order MRU part of list starting at count and working up to 1
            // possibly only number of items in list...
            if (MRUCount > 1)
                for (int i = MRUCount - 1; i > 0; i--)
                {
                    mruFile[i] = mruFile[i - 1];
                    // The digit after & is the keyboard access key and always equals the slot
                    // index plus one.
                    mruMenu[i].Text = "&" + (i + 1) + " " + mruFile[i - 1].FileName;
                    mruMenu[i].ToolTipText = mruFile[i - 1].FullFileName;
                }

            mruFile[0] = newItem;
            mruMenu[0].Text = "&1 " + mruFile[0].FileName;
            mruMenu[0].ToolTipText = mruFile[0].FullFileName;
        }

        private int CheckForDuplicate(MRUFile newItem)
        {
            // Comparison is case-insensitive on the full path, so "C:\A.TXT" and "c:\a.txt" count
            // as the same file.
            string testStr = newItem.FullFileName.ToUpper();
            for (int x = 0; x < MRUCount; x++)
            {
                if (mruFile[x].FullFileName.ToUpper() == testStr)
                    return (x);
            }
            return (-1);
        }

        private void ReorderMRUList(int duplicateLocation)
        {
            // Reorder all the list members below the duplicate

            MRUFile localMRU = new MRUFile(mruFile[duplicateLocation].FullFileName);

            // Only the slots above the duplicate shift down; slots below it keep their place.
            // Example: with a,b,c,d and c re-added from slot 2, b moves to slot 2, a moves to slot
            // 1 and c lands at slot 0, giving c,a,b,d.
            for (int i = duplicateLocation; i > 0; i--)
            {
                mruFile[i] = mruFile[i - 1];
                mruMenu[i].Text = "&" + (i + 1) + " " + mruFile[i - 1].FileName;
                mruMenu[i].ToolTipText = mruFile[i - 1].FullFileName;
            }

            mruFile[0] = localMRU;
            mruMenu[0].Text = "&1 " + mruFile[0].FileName;
            mruMenu[0].ToolTipText = mruFile[0].FullFileName;
        }

        public void LoadMRUFilelist()
        {
            try
            {
                // Reads the same key path that SaveMRUFilelist writes; if the key is missing, the
                // list is left untouched.
                RegistryKey rKey = Registry.CurrentUser.OpenSubKey(@"Software\" + Application.CompanyName + @"\" + Application.ProductName + @"\" + "MRU");
                if (rKey != null)
                {
                    string[] kNames = rKey.GetValueNames();
                    if (kNames.Length != 0)
                    {
                        int loadCount;
                        // Only load the amount desired ....in case list has more from last run ...
                        string findStr = "MRUCount";
                        if (CheckStrInList(findStr, kNames))
                            loadCount = (int)rKey.GetValue(findStr);
                        else
                            loadCount = 0;

                        // Walks from the highest saved index down to 0, so each Add pushes the
                        // earlier ones down and MRUFile0 ends on top. Saved a,b load as b then a,
                        // which restores the order a,b. Entries beyond MaxMRU fall off the end the
                        // same way. File.Exists skips files that no longer exist and missing
                        // values, which are read as an empty string.
                        for (int i = loadCount - 1; i >= 0; i--)
                        {
                            findStr = "MRUFile" + i.ToString();
                            string keyValueStr;
                            if (CheckStrInList(findStr, kNames))
                                keyValueStr = (string)rKey.GetValue(findStr);
                            else
                                keyValueStr = "";

                            if (File.Exists(keyValueStr))
                                this.Add(keyValueStr);
                        }
                    }
                    rKey.Close();
                }
            }
            catch (System.Security.SecurityException smex)
            {
                throw new InvalidOperationException
                    (
                        "Error loading MRU menu to Registry\n"
                        + "[" + smex.Message + "]", smex
                    );
            }
            catch (ArgumentException argex)
            {
                // Catching the runtime error here and sending the message to standard invalid operation...
                throw new InvalidOperationException
                    (
                        "Error loading MRU menu to Registry\n"
                        + "[" + argex.Message + "]", argex
                    );
            }
            catch (IOException ioex)
            {
                throw new InvalidOperationException
                    (
                        "Error loading MRU menu to Registry\n"
                        + "[" + ioex.Message + "]", ioex
                    );
            }
        }

        public void SaveMRUFilelist()
        {
            try
            {
                // An empty list writes nothing, so values saved earlier stay in the registry.
                if (MRUCount > 0)
                {
                    RegistryKey rKey = Registry.CurrentUser.CreateSubKey(@"Software\" + Application.CompanyName + @"\" + Application.ProductName + @"\" + "MRU");
                    if (rKey != null)
                    {
                        // Writes the count and one value per filled slot, slot 0 first, matching
                        // the names and order that LoadMRUFilelist reads back.
                        rKey.SetValue("MRUCount", MRUCount);
                        for (int i = 0; i < MRUCount; i++)
                            rKey.SetValue("MRUFile" + i, mruFile[i].FullFileName);
                    }
                    rKey.Close();
                }
            }
            catch (System.Security.SecurityException smex)
            {
                throw new InvalidOperationException
                    (
                        "Error saving MRU menu to Registry\n" +
                        "[" + smex.Message + "]", smex
                    );
            }
            catch (ArgumentException argex)
            {
                // Catching the runtime error here and sending the message to standard invalid operation...
                throw new InvalidOperationException
                    (
                        "Error saving MRU menu to Registry\n" +
                        "[" + argex.Message + "]", argex
                    );
            }
            catch (IOException ioex)
            {
                throw new InvalidOperationException
                    (
                        "Error saving MRU menu to Registry\n" +
                        "[" + ioex.Message + "]", ioex
                    );
            }
        }

        private Boolean CheckStrInList(string str, string[] strList)
        {
            foreach (string kv in strList)
            {
                // Exact, case-sensitive match against a registry value name.
                if (kv.Equals(str))
                    return true;
            }
            return false;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Release the managed resources you added
                mruMenuSeparator.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
