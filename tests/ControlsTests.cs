/*
 * xUnit tests that drive the application's Windows Forms controls on real forms and check what
 * they lay out, select, raise and draw. Each test builds its control, usually shows it on a Form
 * so handles and focus exist, then feeds it input directly or calls protected and private members
 * by reflection through the shared helpers Find, Call, All, Pump, Answer and Click. Modal message
 * boxes and input dialogs are answered by handlers registered with Answer or Click before the
 * action that opens them, so those calls must come first. Tests that touch process-wide state
 * (Console.Out, the registry, the static progress event, the splash form's static field) restore
 * or remove it in finally blocks or at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXRANEX.Authentication;
using IXRANEX.GUI;
using IXRANEX.Illumination;
using IXRANEX.Progress;
using Microsoft.Win32;
using Xunit;
using static IXRANEX.Tests.WinFormsHelper;

namespace IXRANEX.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void ConsoleViewerShowsConsoleOutputAndDropsTheOldest()
        {
            // Console.Out is saved so the finally block can put the original writer back, whatever
            // the viewer did to it and even when an assertion fails.
            var original = Console.Out;
            try
            {
                using (var form = new Form())
                {
                    // MaxLength 10 drives the second check: "hello" plus "world!" is 11
                    // characters, so the oldest one, the leading "h", is dropped and "elloworld!"
                    // stays.
                    var viewer = new ConsoleViewer { UpdateInterval = 50, MaxLength = 10 };
                    form.Controls.Add(viewer);
                    form.Show();
                    Console.Write("hello");
                    // Pump with a condition gives the viewer's 50 ms update interval time to copy
                    // the written text before the assertion reads it.
                    Pump(2000, () => viewer.Text.Contains("hello"));
                    Assert.Equal("hello", viewer.Text);
                    Console.Write("world!");
                    Pump(2000, () => viewer.Text.EndsWith("world!"));
                    Assert.Equal("elloworld!", viewer.Text);
                }
            }
            finally
            {
                Console.SetOut(original);
            }
        }

        /// <summary>
        /// Subclass that reaches ControlList's protected drag handlers, so a drop can be simulated
        /// without a real mouse drag.
        /// </summary>
        private class Items : ControlList<Button>
        {
            /// <summary>
            /// Calls enter, over and drop in the order a real drag raises them, with the same
            /// arguments each time.
            /// </summary>
            public void Drag(DragEventArgs e) { OnDragEnter(e); OnDragOver(e); OnDragDrop(e); }
        }

        [Fact]
        public void ControlListStacksSelectsMovesAndDrops()
        {
            using (var form = new Form { Size = new Size(300, 400) })
            {
                var list = new Items { Dock = DockStyle.Fill };
                form.Controls.Add(list);
                form.Show();
                // Each button is 30 high with 5 above and 5 below, so one row takes 40 pixels.
                var buttons = Enumerable.Range(0, 4).Select(i => new Button { Text = "b" + i, Height = 30, Margin = new Padding(0, 5, 0, 5) }).ToList();
                buttons.ForEach(list.Items.Add);
                // The list stacks items by their margins: the first top is 5, and each next top
                // adds 5 + 30 + 5, giving 45, 85 and 125.
                Assert.Equal(new[] { 5, 45, 85, 125 }, buttons.Select(b => b.Top));

                int changes = 0;
                list.SelectedIndexChanged += (s, e) => changes++;
                // Focusing b1 is what selects it. The Pump lets the focus events reach the list
                // before the count is checked.
                buttons[1].Focus();
                Pump(100);
                Assert.True(changes > 0);
                // Moving the selection by 1 swaps b1 with b2. b1 then sits third, so its top
                // becomes 85.
                list.MoveSelectedItems(1);
                Assert.Equal(new[] { "b0", "b2", "b1", "b3" }, list.Items.Select(b => b.Text));
                Assert.Equal(85, buttons[1].Top);
                // b1 is at index 2, and moving it by -2 brings it to index 0.
                list.MoveSelectedItems(-2);
                Assert.Equal("b1", list.Items[0].Text);

                // Dropping b3 in the upper half of b0 puts it first.
                var point = list.PointToScreen(new Point(10, list.Items[1].Top + 5));
                // The order is b1, b0, b2, b3, and the point is 5 pixels into b0. b3 is inserted
                // just before b0, at index 1.
                list.Drag(new DragEventArgs(new DataObject(buttons[3]), 1, point.X, point.Y, DragDropEffects.Move, DragDropEffects.Move));
                Assert.Equal(new[] { "b1", "b3", "b0", "b2" }, list.Items.Select(b => b.Text));
                // Below the last item is the end; on an item's own upper half nothing moves.
                point = list.PointToScreen(new Point(10, list.Items[3].Bottom + 20));
                // The point is 20 pixels below the bottom of the last item, so b1 is moved to the
                // end.
                list.Drag(new DragEventArgs(new DataObject(buttons[1]), 1, point.X, point.Y, DragDropEffects.Move, DragDropEffects.Move));
                Assert.Equal(new[] { "b3", "b0", "b2", "b1" }, list.Items.Select(b => b.Text));
                point = list.PointToScreen(new Point(10, list.Items[1].Top + 5));
                // b0 is dropped onto its own upper half, so the order stays as it was.
                list.Drag(new DragEventArgs(new DataObject(buttons[0]), 1, point.X, point.Y, DragDropEffects.Move, DragDropEffects.Move));
                Assert.Equal(new[] { "b3", "b0", "b2", "b1" }, list.Items.Select(b => b.Text));
                // A button of another list is not moved in.
                list.Drag(new DragEventArgs(new DataObject(new Button()), 1, point.X, point.Y, DragDropEffects.Move, DragDropEffects.Move));
                // The data object carries a button that is not in the list, so no item is added.
                Assert.Equal(4, list.Items.Count);

                // As from a Remove button outside the list, which takes the focus.
                var remove = new Button();
                form.Controls.Add(remove);
                // Focus moves to a control outside the list. The test expects the list to remember
                // b1 as selected anyway.
                remove.Focus();
                Pump(50);
                // b1 is the remembered selection and is removed. The rest restack, so the first
                // top is again 5.
                list.RemoveSelectedItems();
                Assert.Equal(new[] { "b3", "b0", "b2" }, list.Items.Select(b => b.Text));
                Assert.Equal(5, list.Items[0].Top);

                // Inserting moves the later items down; replacing and clearing swap the controls.
                var inserted = new Button { Height = 30, Margin = new Padding(0, 5, 0, 5) };
                // Inserting at 1 shifts b0 and b2 down a row, keeping the 40-pixel steps from 5.
                list.Items.Insert(1, inserted);
                Assert.Equal(new[] { 5, 45, 85, 125 }, list.Items.Select(b => b.Top));
                // Tab order follows position, so the fourth item gets TabIndex 3.
                Assert.Equal(3, list.Items[3].TabIndex);
                var replacement = new Button { Height = 30, Margin = new Padding(0, 5, 0, 5) };
                // Setting by index replaces the control: the new one is parented to the list and
                // takes over the old one's top of 45. The old one is detached.
                list.Items[1] = replacement;
                Assert.Same(list, replacement.Parent);
                Assert.Null(inserted.Parent);
                Assert.Equal(45, replacement.Top);
                // Clearing the items removes every child control, not just the entries.
                list.Items.Clear();
                Assert.Equal(0, list.Controls.Count);
            }
        }

        [Fact]
        public void FolderViewListsAndSelectsFolders()
        {
            using (var form = new Form())
            {
                var view = new FolderView { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                // Find looks up the inner TreeView by its control name.
                var tree = Find<TreeView>(view, "treeWnd");
                var root = tree.Nodes[0];
                Assert.Equal("Desktop", root.Text);
                // The root lists exactly Computer and Network, in that order. The image list holds
                // six images.
                Assert.Equal(new[] { "Computer", "Network" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(6, tree.ImageList.Images.Count);

                var computer = root.Nodes[0];
                computer.Expand();
                // Drives are found by ShellItem path, not by node text. The test expects a drive
                // whose path is "/".
                var drive = computer.Nodes.Cast<TreeNode>().First(n => ((ShellItem)n.Tag).GetPath() == "/");
                drive.Expand();
                var tmp = drive.Nodes.Cast<TreeNode>().First(n => n.Text == "tmp");
                // Expanded again, the tree's lookup finds the new nodes.
                computer.Collapse();
                computer.Expand();
                drive = computer.Nodes.Cast<TreeNode>().First(n => ((ShellItem)n.Tag).GetPath() == "/");
                Assert.Same(drive, Call(tree, tree.GetType(), "GetTreeNodeByShellItem", drive.Tag));
                drive.Expand();
                tmp = drive.Nodes.Cast<TreeNode>().First(n => n.Text == "tmp");

                string selected = null;
                view.SelectedFolderChanged += path => selected = path;
                // A path SelectFolder can't walk (no drive letter here) leaves later selections reported.
                Assert.ThrowsAny<Exception>(() => view.SelectFolder("/tmp"));
                tree.SelectedNode = tmp;
                Assert.Equal("/tmp", selected);
                Assert.Equal("/tmp", view.SelectedPath);

                var network = (ShellItem)root.Nodes[1].Tag;
                // The Network item has no file path and no listed subfolders. A UNC child is still
                // made from its path alone.
                Assert.Null(network.GetPath());
                Assert.Empty(network.GetSubFolders());
                Assert.Equal(@"\\localhost", network.GetShellItemChild(@"\\localhost").GetPath());
                // Asking a folder item for a child that does not exist throws
                // FileNotFoundException. The Guid makes sure the name is unused.
                Assert.Throws<FileNotFoundException>(() => ((ShellItem)tmp.Tag).GetShellItemChild("/tmp/no-such-folder-" + Guid.NewGuid()));
            }
        }

        [Fact]
        public void AddNetworkPathRefusesAPathWithoutThePrefix()
        {
            using (var form = new Form())
            {
                var view = new FolderView { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                var tree = Find<TreeView>(view, "treeWnd");
                // The Network node is the second child of the root. It travels in the menu item's
                // Tag, which is how the click handler finds its target.
                var networkNode = tree.Nodes[0].Nodes[1];
                var menuItem = new MenuItem { Tag = networkNode };
                string message = null;
                // Both dialogs are answered before the handler runs, because the handler shows
                // them modally. "server" is typed without a leading prefix and accepted.
                Answer(f => f is TextInputDialog, f =>
                {
                    Find<TextBox>(f, "textBox").Text = "server";
                    ((Button)f.AcceptButton).PerformClick();
                });
                // The refusal comes as a message box. Its caption is recorded and the box is
                // closed so the handler can return.
                Answer(f => f.GetType().Name == "MessageBoxForm", f =>
                {
                    message = f.Text;
                    f.Close();
                });
                // The private click handler is called directly by reflection instead of through a
                // real menu.
                Call(tree, tree.GetType(), "addNetworkPathItem_Click", menuItem, EventArgs.Empty);
                Assert.Equal("Network error", message);
            }
        }

        [Fact]
        public void FeatureValueViewerShowsValuesVectorsAndMatrices()
        {
            using (var form = new Form())
            {
                var viewer = new FeatureValueViewer();
                form.Controls.Add(viewer);
                form.Show();
                // The keys are given as b, a, c, and the viewer shows them sorted by name.
                viewer.Features = new Dictionary<string, float[,]>
                {
                    { "b", new float[,] { { 1, 2, 3 } } },
                    { "a", new float[,] { { 7 } } },
                    { "c", new float[,] { { 1, 2 }, { 3, 4 } } },
                };
                // A 1x1 array is shown inline as "a: 7". Larger arrays become parent nodes named
                // by the key alone.
                Assert.Equal(new[] { "a: 7", "b", "c" }, viewer.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // A single-row array is listed as a vector, with one index per element.
                Assert.Equal(new[] { "[0]: 1", "[1]: 2", "[2]: 3" }, viewer.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
                // A 2x2 matrix is listed in row order as [0,0], [0,1], [1,0], [1,1]. So the third
                // child is [1,0], holding 3.
                Assert.Equal("[1,0]: 3", viewer.Nodes[2].Nodes[2].Text);

                // UpdateView rebuilds the nodes but keeps c expanded and b collapsed. The nodes
                // are looked up by key here.
                viewer.Nodes["c"].Expand();
                viewer.UpdateView();
                Assert.True(viewer.Nodes["c"].IsExpanded);
                Assert.False(viewer.Nodes["b"].IsExpanded);
            }
        }

        [Fact]
        public void GridLayoutPlacesChildrenInColumns()
        {
            // The width left for cells is 320 minus four 5-pixel gaps, which is 300. Split over
            // three columns, each cell is 100 wide, and an aspect ratio of 2 makes it 50 high.
            var grid = new GridLayout { Columns = 3, Space = 5, AspectRatio = 2.0 };
            for (int i = 0; i < 4; i++)
                grid.Controls.Add(new Panel());
            grid.ClientSize = new Size(320, 400);
            var cells = grid.Controls.Cast<Control>().Select(c => c.Bounds).ToArray();
            // The columns start at x 5, 110 and 215. The fourth panel wraps to the next row at y 5
            // + 50 + 5 = 60.
            Assert.Equal(new Rectangle(5, 5, 100, 50), cells[0]);
            Assert.Equal(new Rectangle(215, 5, 100, 50), cells[2]);
            Assert.Equal(new Rectangle(5, 60, 100, 50), cells[3]);
            // Scrolled down, a resize keeps the children where the scroll put them.
            using (var form = new Form())
            {
                // Eight more panels make twelve, four rows that overflow a client height of 100
                // and so need scrolling.
                for (int i = 0; i < 8; i++)
                    grid.Controls.Add(new Panel());
                form.Controls.Add(grid);
                form.Show();
                grid.AutoScroll = true;
                grid.ClientSize = new Size(320, 100);
                // After scrolling down 30, a 1-pixel resize triggers a layout. The first panel
                // must stay at 5 - 30 = -25, not reset to 5.
                grid.AutoScrollPosition = new Point(0, 30);
                grid.ClientSize = new Size(321, 100);
                Assert.Equal(-25, grid.Controls[0].Top);
            }
        }

        [Fact]
        public void ListViewItemSorterSortsByTheClickedColumn()
        {
            using (var form = new Form())
            {
            var list = new ListView { View = View.Details };
            form.Controls.Add(list);
            form.Show();
            list.Columns.Add("name");
            list.Columns.Add("size");
            foreach (var row in new[] { new[] { "beta", "10" }, new[] { "Alpha", "9" }, new[] { "gamma", "1" } })
                list.Items.Add(new ListViewItem(row));
            var sorter = new ListViewItemSorter();
            list.ListViewItemSorter = sorter;
            // The sorter's handler is attached to ColumnClick but called directly, with the list
            // as sender.
            list.ColumnClick += sorter.ColumnClickDelegate;

            // The first click on column 0 sorts ascending. A second click on the same column
            // reverses the order.
            sorter.ColumnClickDelegate(list, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "Alpha", "beta", "gamma" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            sorter.ColumnClickDelegate(list, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "gamma", "beta", "Alpha" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            // Another column starts ascending, comparing text: "1" < "10" < "9".
            sorter.ColumnClickDelegate(list, new ColumnClickEventArgs(1));
            Assert.Equal(SortOrder.Ascending, sorter.SortOrder);
            Assert.Equal(new[] { "gamma", "beta", "Alpha" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void MruStripMenuKeepsTheNewestOnTop()
        {
            // A fresh temporary folder with four empty files. The files exist before they are
            // added to the menu.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ixranex-mru-" + Guid.NewGuid())).FullName;
            var files = Enumerable.Range(0, 4).Select(i => Path.Combine(folder, "f" + i + ".txt")).ToArray();
            foreach (var file in files)
                File.WriteAllText(file, "");
            // The test expects the MRU list to be stored in the registry under the application's
            // company key. Whether that key already existed decides how much is deleted
            // afterwards.
            string company = @"Software\" + Application.CompanyName;
            bool companyExisted = Registry.CurrentUser.OpenSubKey(company) != null;
            try
            {
                // Room for three entries. Each entry is labelled with a numbered mnemonic and the
                // file name only, newest first.
                var mru = new MRUStripMenu(3);
                foreach (var file in files.Take(3))
                    mru.Add(file);
                Assert.Equal(new[] { "&1 f2.txt", "&2 f1.txt", "&3 f0.txt" }, mru.MenuItems.Select(m => m.Text));
                // Adding f0 again moves it to the top instead of adding a second copy.
                mru.Add(files[0]);
                Assert.Equal(new[] { "&1 f0.txt", "&2 f2.txt", "&3 f1.txt" }, mru.MenuItems.Select(m => m.Text));
                // A fourth file pushes out the oldest entry, f1, so the count stays at three.
                mru.Add(files[3]);
                Assert.Equal(new[] { "&1 f3.txt", "&2 f0.txt", "&3 f2.txt" }, mru.MenuItems.Select(m => m.Text));

                string opened = null;
                mru.OpenFile += (s, e) => opened = e.FileName;
                // The second entry is f0, and clicking it reports f0's full path through OpenFile.
                mru.MenuItems[1].PerformClick();
                Assert.Equal(files[0], opened);

                // Saving and then loading into a new menu must give the same entries in the same
                // order.
                mru.SaveMRUFilelist();
                var loaded = new MRUStripMenu(3);
                loaded.LoadMRUFilelist();
                Assert.Equal(mru.MenuItems.Select(m => m.Text), loaded.MenuItems.Select(m => m.Text));
            }
            finally
            {
                // If the company key was already there, only the MRU subkey is removed. Otherwise
                // the whole company key the test made is removed. The false argument means a
                // missing key does not throw.
                Registry.CurrentUser.DeleteSubKeyTree(companyExisted ? company + @"\" + Application.ProductName + @"\MRU" : company, false);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void NumericSliderKeepsSliderAndBoxEqual()
        {
            // Min and Max are passed on to both inner controls, as the later checks on
            // track.Minimum and box.Maximum show.
            var slider = new NumericSlider { Min = 10, Max = 20 };
            var track = Find<TrackBar>(slider, "trackBar");
            var box = Find<NumericUpDown>(slider, "numericUpDown");
            var values = new List<int>();
            slider.ValueChanged += (s, e) => values.Add(e.Value);

            // Setting the number box moves the track bar and the public Value with it.
            box.Value = 15;
            Assert.Equal(15, track.Value);
            Assert.Equal(15, slider.Value);
            track.Value = 12;
            // Setting TrackBar.Value in code does not raise Scroll, so the private handler is
            // called by reflection to copy the value into the box.
            Call(slider, typeof(NumericSlider), "trackBar_Scroll", track, EventArgs.Empty);
            Assert.Equal(12, box.Value);
            // Distinct is used because each change may raise ValueChanged more than once. The
            // values must arrive as 15, then 12.
            Assert.Equal(new[] { 15, 12 }, values.Distinct());
            Assert.Equal(10, track.Minimum);
            Assert.Equal(20, box.Maximum);
            // 25 is above Max 20, and the setter throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => slider.Value = 25);
        }

        /// <summary>
        /// Builds a filter with a new Guid. Pass band limits default to 0 for types that do not use
        /// them.
        /// </summary>
        private static OpticalFilter Filter(string name, OpticalFilterType type, int min = 0, int max = 0)
        {
            return new OpticalFilter { GuidID = Guid.NewGuid(), ProductName = name, Type = type, PassBandMin = min, PassBandMax = max };
        }

        [Fact]
        public void OpticalFilterFormSetsLibraryAndNewFilters()
        {
            var none = Filter("None", OpticalFilterType.None);
            var band = Filter("BP 550", OpticalFilterType.BandPass, 500, 600);
            // The null entry in the library is skipped, so the combo box lists two filters.
            // Position 0 starts with "None" selected.
            var library = new List<OpticalFilter> { band, none, null };
            var positions = new List<OpticalFilter> { none, none, null };
            using (var form = new OpticalFilterConfigurationForm(library, positions))
            {
                form.Show();
                var libraryBox = Find<ComboBox>(form, "comboBoxFilterLibrary");
                var positionBox = Find<ComboBox>(form, "comboBoxFilterPosition");
                Assert.Equal(2, libraryBox.Items.Count);
                Assert.Same(none, libraryBox.SelectedItem);
                Assert.Equal(3, positionBox.Items.Count);
                // The Set button starts disabled.
                Assert.False(Find<Button>(form, "buttonFilterSet").Enabled);

                // Position 1 gets the library's band-pass filter through the library radio button.
                positionBox.SelectedIndex = 1;
                libraryBox.SelectedItem = band;
                Find<RadioButton>(form, "radioButtonFilterLibrary").Checked = true;
                Find<Button>(form, "buttonFilterSet").PerformClick();
                Assert.Same(band, positions[1]);

                var newFilter = Find<OpticalFilterInfoControl>(form, "opticalFilterInfoControlNewFilter");
                // The new-filter path: every field of the embedded info control is filled before
                // Set is pressed.
                Find<RadioButton>(form, "radioButtonNewFilter").Checked = true;
                positionBox.SelectedIndex = 2;
                var id = Guid.NewGuid();
                Find<TextBox>(newFilter, "textBoxInfoFilterID").Text = id.ToString();
                Find<TextBox>(newFilter, "textBoxInfoFilterProductName").Text = "LP 700";
                Find<ComboBox>(newFilter, "comboBoxInfoFilterType").SelectedItem = OpticalFilterType.LowPass;
                Find<TextBox>(newFilter, "textBoxInfoFilterPassBandMin").Text = "700";
                Find<TextBox>(newFilter, "textBoxInfoFilterPassBandMax").Text = "900";
                Find<Button>(form, "buttonFilterSet").PerformClick();
                // A low-pass filter keeps only its lower limit, so the 900 is stored as 0. The new
                // filter is also added to the library list (three plus one gives four) and to the
                // combo box, which then shows three.
                Assert.Equal(id, positions[2].GuidID);
                Assert.Equal(0, positions[2].PassBandMax);
                Assert.Equal(4, library.Count);
                Assert.Equal(3, libraryBox.Items.Count);
                // Without the NoFilter type, a band pass filter keeps its type.
                var info = new OpticalFilterInfoControl();
                // With the "no filter" type turned off, the control must not replace a band-pass
                // filter's type.
                info.Initialize(band, false, false);
                Assert.Equal(OpticalFilterType.BandPass, info.Filter.Type);
                form.Close();
            }
        }

        /// <summary>
        /// Each case breaks one rule: no ID, an ID already in the library, a blank name, a name
        /// already in the library, a minimum of 99, a maximum of 2001, a low-pass minimum of 99, or
        /// a high-pass maximum of 2001.
        /// </summary>
        [Theory]
        [InlineData("", "Name", OpticalFilterType.BandPass, "500", "600")]
        [InlineData("library", "Name", OpticalFilterType.BandPass, "500", "600")]
        [InlineData("new", " ", OpticalFilterType.BandPass, "500", "600")]
        [InlineData("new", "BP 550", OpticalFilterType.BandPass, "500", "600")]
        [InlineData("new", "Name", OpticalFilterType.BandPass, "99", "600")]
        [InlineData("new", "Name", OpticalFilterType.BandPass, "500", "2001")]
        [InlineData("new", "Name", OpticalFilterType.LowPass, "99", "0")]
        [InlineData("new", "Name", OpticalFilterType.HighPass, "0", "2001")]
        public void OpticalFilterFormRefusesInvalidNewFilters(string id, string name, OpticalFilterType type, string min, string max)
        {
            var band = Filter("BP 550", OpticalFilterType.BandPass, 500, 600);
            var library = new List<OpticalFilter> { band };
            var positions = new List<OpticalFilter> { null, null };
            using (var form = new OpticalFilterConfigurationForm(library, positions))
            {
                form.Show();
                Find<ComboBox>(form, "comboBoxFilterPosition").SelectedIndex = 1;
                Find<RadioButton>(form, "radioButtonNewFilter").Checked = true;
                var newFilter = Find<OpticalFilterInfoControl>(form, "opticalFilterInfoControlNewFilter");
                Find<TextBox>(newFilter, "textBoxInfoFilterID").Text = id == "library" ? band.GuidID.ToString() : id == "new" ? Guid.NewGuid().ToString() : "";
                Find<TextBox>(newFilter, "textBoxInfoFilterProductName").Text = name;
                Find<ComboBox>(newFilter, "comboBoxInfoFilterType").SelectedItem = type;
                Find<TextBox>(newFilter, "textBoxInfoFilterPassBandMin").Text = min;
                Find<TextBox>(newFilter, "textBoxInfoFilterPassBandMax").Text = max;
                string title = null;
                // The refusal shows a message box titled "Invalid filter". No position or library
                // entry may change.
                Answer(f => f.GetType().Name == "MessageBoxForm", f => { title = f.Text; f.Close(); });
                Find<Button>(form, "buttonFilterSet").PerformClick();
                Assert.Equal("Invalid filter", title);
                Assert.Null(positions[1]);
                Assert.Single(library);
                form.Close();
            }
        }

        [Fact]
        public void OpticalFilterFormAsksBeforeClosingWithEqualFilters()
        {
            var band = Filter("BP 550", OpticalFilterType.BandPass, 500, 600);
            // Two positions hold equal filters, a filter and its clone, so closing the form asks
            // first.
            var positions = new List<OpticalFilter> { band, (OpticalFilter)band.Clone() };
            using (var form = new OpticalFilterConfigurationForm(new List<OpticalFilter> { band }, positions))
            {
                form.Show();
                // The answer is registered before Close opens the box. Cancel keeps the form open,
                // and OK then lets it close.
                Click("MessageBoxForm", "Cancel");
                form.Close();
                Assert.True(form.Visible);
                Click("MessageBoxForm", "OK");
                form.Close();
                Assert.False(form.Visible);
            }
        }

        /// <summary>
        /// Minimal panel that only sets the user level needed to see it. The same title is passed
        /// for both texts.
        /// </summary>
        private class TestPanel : PanelBase
        {
            public TestPanel(UserAuthentication user, string title, int level) : base(user, null, title, title)
            {
                RequiredUserLevel = level;
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PanelSelectorsShowAllowedPanels(bool radio)
        {
            var user = new AuthenticationDummy();
            // At level 5 all three panels are allowed, including Admin, which needs level 3.
            user.SetUserLevel(5);
            var list = new PanelList(user);
            var panels = new[] { new TestPanel(user, "Acquire", 0), new TestPanel(user, "Admin", 3), new TestPanel(user, "View", 0) };
            using (var form = new Form())
            {
                var frame = new PanelFrame { Dock = DockStyle.Fill };
                // The same checks run on the plain button selector and on the radio-button one.
                PanelSelectorButtons selector = radio ? new PanelSelectorRadioButtons() : new PanelSelectorButtons();
                selector.Dock = DockStyle.Top;
                form.Controls.Add(frame);
                form.Controls.Add(selector);
                form.Show();
                foreach (var panel in panels)
                    list.AddPanel(panel);
                frame.SetPanelList(list);
                selector.SetPanelList(list);

                // Buttons are matched to panels through their Tag. Visibility and enabled state
                // are read from the button's parent.
                ButtonBase ButtonOf(PanelBase panel) => All(selector).OfType<ButtonBase>().Single(b => b.Tag == panel);
                Assert.Equal(3, All(selector).OfType<ButtonBase>().Count());
                // OnClick is raised by reflection, and that activates the Admin panel, showing it
                // and hiding the others.
                Call(ButtonOf(panels[1]), typeof(Control), "OnClick", EventArgs.Empty);
                Assert.Same(panels[1], list.ActivePanel);
                Assert.True(panels[1].Visible);
                Assert.False(panels[0].Visible, "panel 0");

                // Dropping to level 1 hides Admin's button and moves the active panel back to the
                // first allowed panel.
                user.SetUserLevel(1);
                Assert.False(ButtonOf(panels[1]).Parent.Visible, "button 1");
                Assert.True(ButtonOf(panels[2]).Parent.Visible);
                Assert.Same(panels[0], list.ActivePanel);
                Assert.Equal(new[] { panels[0], panels[2] }, list.AllowedPanels);

                // EnableSelectorControl disables the panel's selector button without hiding it.
                panels[2].EnableSelectorControl = false;
                Assert.False(ButtonOf(panels[2]).Parent.Enabled, "button 2");

                // A user allowed no panel hides the active one, and a new frame shows none.
                user.SetUserLevel(-1);
                Assert.Null(list.ActivePanel);
                Assert.False(panels[0].Visible, "panel 0 for no user");
                frame.SetPanelList(list);
                Assert.False(panels[0].Visible, "panel 0 in the frame");
                // The selector is detached first, and then a panel property changes without
                // touching its buttons.
                selector.DeleteList();
                panels[2].EnableSelectorControl = true;
            }
        }

        /// <summary>
        /// Subclass that paints straight onto a bitmap, so the drawing can be checked without
        /// showing a form.
        /// </summary>
        private class TextBar : ProgressBarWithText
        {
            public void PaintTo(Graphics g) { OnPaint(new PaintEventArgs(g, ClientRectangle)); }
        }

        [Fact]
        public void ProgressBarWithTextDrawsBarAndTexts()
        {
            var bar = new TextBar { Size = new Size(206, 20), Maximum = 100, Value = 50, Text = "50 %", RightText = "1 s" };
            using (var bitmap = new Bitmap(206, 20))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    bar.PaintTo(g);
                }
                // The lambda is true when any pixel in columns x0 up to x1, across the full
                // height, has brightness below 0.3, which counts as text.
                Func<int, int, bool> dark = (x0, x1) => Enumerable.Range(x0, x1 - x0).Any(x => Enumerable.Range(0, 20).Any(y => bitmap.GetPixel(x, y).GetBrightness() < 0.3));
                // The main text is expected near the middle of the 206-pixel bar and the right
                // text at its right edge. A pixel in the filled left half must differ from one in
                // the empty right half.
                Assert.True(dark(85, 120), "centred text");
                Assert.True(dark(180, 206), "right text");
                Assert.NotEqual(bitmap.GetPixel(20, 10), bitmap.GetPixel(150, 10));
            }
        }

        [Fact]
        public void ThreadedStatusStripShowsUpdatesCancelsAndCloses()
        {
            using (var form = new Form())
            {
                // Single mode: one progress bar and one stop button on the strip.
                var strip = new ThreadedStatusStrip { ProgressDisplayMode = ProgressDisplayMode.Single };
                form.Controls.Add(strip);
                form.Show();
                var bar = strip.Items.OfType<ToolStripProgressBar>().Single();
                var stop = strip.Items.OfType<ToolStripDropDownButton>().Single();
                strip.ProgressShow("Working", "Title", true);
                Assert.True(bar.Visible);
                Assert.True(stop.Visible);
                Assert.NotNull(stop.Image);

                // The delegate is kept in a variable so exactly the same one can be removed from
                // the static event in finally.
                EventHandler<ProgressEventArgs> attached = strip.ProgressUpdate;
                IXRANEX.Progress.Progress.ProgressUpdated += attached;
                try
                {
                    // Update returns false while nothing has asked to cancel. It sets the bar to 5
                    // of 10 and writes the text into the first strip item.
                    Assert.False(IXRANEX.Progress.Progress.Update("Half", 10, 5));
                    Assert.Equal(5, bar.Value);
                    Assert.Equal(10, bar.Maximum);
                    Assert.Equal("Half", strip.Items[0].Text);
                    // Clicking stop makes the next Update return true. The null text leaves the
                    // label as it was.
                    stop.PerformClick();
                    Assert.True(IXRANEX.Progress.Progress.Update(null, 10, 6));
                }
                finally
                {
                    IXRANEX.Progress.Progress.ProgressUpdated -= attached;
                }
                strip.ProgressClose();
                Assert.False(bar.Visible);

                strip.ProgressDisplayMode = ProgressDisplayMode.Threaded;
                // Threaded mode: a second thread adds its own progress while the test thread's is
                // open. Messages are pumped until that thread ends, so any call it makes onto the
                // UI thread can finish.
                strip.ProgressShow("Mine", "T", true);
                var other = new System.Threading.Thread(() => strip.ProgressShow("Other", "T", false));
                other.Start();
                while (other.IsAlive)
                    Pump(10);
                Assert.Equal(2, strip.ActiveProgresses);
                // The two progresses add four bars and stop buttons beyond two others, for six in
                // all.
                Assert.Equal(4, strip.Items.OfType<ToolStripProgressBar>().Count() + strip.Items.OfType<ToolStripDropDownButton>().Count() - 2);
                var args = new ProgressEventArgs("Step", 4, 2);
                // An update from the test thread with no cancel requested leaves Cancel false.
                // Closing from this thread leaves the other thread's progress active.
                strip.ProgressUpdate(this, args);
                Assert.False(args.Cancel);
                strip.ProgressClose();
                Assert.Equal(1, strip.ActiveProgresses);
            }
        }

        [Fact]
        public void SplashScreenFadesInShowsStatusAndCloses()
        {
            // Shows the splash with 0.1 as the fade argument. The form is looked up through
            // Application.OpenForms because ShowSplash does not return it.
            SplashScreenForm.ShowSplash(0.1);
            Func<Form> splash = () => Application.OpenForms.Cast<Form>().OfType<SplashScreenForm>().FirstOrDefault();
            // Waits for the fade-in to reach full opacity before checking the background image
            // size.
            Pump(5000, () => splash() != null && splash().Opacity >= 1);
            var form = splash();
            Assert.NotNull(form);
            Assert.Equal(new Size(800, 184), form.BackgroundImage.Size);
            Assert.True(form.Opacity >= 1);
            // The status text reaches the label asynchronously, so the test waits for it before
            // asserting.
            SplashScreenForm.SetStatus("Loading");
            Pump(5000, () => Find<Label>(form, "label_Status").Text == "Loading");
            Assert.Equal("Loading", Find<Label>(form, "label_Status").Text);
            // After closing, the form is either disposed or hidden, depending on how far its
            // shutdown has gone.
            SplashScreenForm.CloseSplash(0.1);
            Pump(5000, () => form.IsDisposed || !form.Visible);
            Assert.True(form.IsDisposed || !form.Visible);

            // Closed before its form is made, the next splash fades out at once.
            var splashForm = typeof(SplashScreenForm).GetField("splashForm", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // Clearing the private static field resets the state, so Show followed at once by
            // Close must still end with the new form disposed.
            splashForm.SetValue(null, null);
            SplashScreenForm.ShowSplash(0.1);
            SplashScreenForm.CloseSplash(0.1);
            Pump(5000, () => splashForm.GetValue(null) is Form f && f.IsDisposed);
            Assert.True(((Form)splashForm.GetValue(null)).IsDisposed);
        }

        [Theory]
        [InlineData(ToolBarDirection.Horizontal)]
        [InlineData(ToolBarDirection.Vertical)]
        public void ToolBarLaysOutItemsAndClicksEnabledButtons(ToolBarDirection direction)
        {
            var bar = new IXRANEX.GUI.ToolBar(direction);
            var red = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(red))
                g.Clear(Color.Red);
            // A labelled button and a small button of the same size share a red image. A separator
            // goes between them.
            var open = new IXRANEX.GUI.ToolBarButton("Open", red, new Size(50, 40));
            var save = new ToolBarButtonSmall(red, new Size(50, 40));
            var separator = new ToolBarSeparator();
            bar.AddItem(open);
            bar.AddItem(separator);
            bar.AddItem(save);
            bool horizontal = direction == ToolBarDirection.Horizontal;
            // Items are placed in the order added along the bar's direction. The separator is 1
            // pixel across that direction.
            Assert.True(horizontal ? save.Left > separator.Left && separator.Left > open.Left : save.Top > separator.Top && separator.Top > open.Top);
            Assert.Equal(1, horizontal ? separator.Width : separator.Height);

            int clicks = 0;
            open.Click += (s, e) => clicks++;
            var picture = All(open).OfType<PictureBox>().Single();
            var up = new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);
            open.Enabled = true;
            // The click is raised from the inner PictureBox's mouse-up, called by reflection. It
            // counts only while the button is enabled.
            Call(picture, typeof(Control), "OnMouseUp", up);
            Assert.Equal(1, clicks);
            open.Enabled = false;
            Call(picture, typeof(Control), "OnMouseUp", up);
            Assert.Equal(1, clicks);
            // The disabled image is grey: for pure red the test expects R and G both equal to 126.
            var grey = ((Bitmap)picture.Image).GetPixel(5, 5);
            Assert.Equal(grey.R, grey.G);
            Assert.Equal(126, grey.R);

            // Shrinking the bar to 10 pixels past save's start leaves save no room. The test
            // expects it hidden while open stays visible.
            if (horizontal)
                bar.Width = save.Left + 10;
            else
                bar.Height = save.Top + 10;
            Assert.False(save.Visible);
            Assert.True(open.Visible);
        }

        [Fact]
        public void ThreadMessageFilterShowsAndRestoresTheOwner()
        {
            using (var form = new Form { WindowState = FormWindowState.Minimized })
            {
                IMessageFilter filter = new ThreadMessageFilter(form);
                // A message other than 0x0018 is not handled (the filter returns false) and leaves
                // the minimized form hidden.
                var other = Message.Create(IntPtr.Zero, 0x0010, IntPtr.Zero, IntPtr.Zero);
                Assert.False(filter.PreFilterMessage(ref other));
                Assert.False(form.Visible);
                var show = Message.Create(IntPtr.Zero, 0x0018, IntPtr.Zero, IntPtr.Zero);
                // Message 0x0018 is taken by the filter: it returns true, shows the form and
                // restores it to Normal.
                Assert.True(filter.PreFilterMessage(ref show));
                Assert.True(form.Visible);
                Assert.Equal(FormWindowState.Normal, form.WindowState);
            }
        }
    }
}
