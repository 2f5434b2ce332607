/*
 * Hosts a vertical stack of child controls of type T, kept in the observable Items collection
 * whose change events drive everything else. Adding an item hooks its focus and mouse events,
 * parents it and restacks the list; removing one unhooks it, drops it from the selection and
 * disposes it. Focusing or clicking items changes the selection set, which recolors items and
 * raises SelectedIndexChanged. Pressing on the single selected item starts a drag. While dragging
 * over the list, a line marks the insertion gap, and a Move drop reorders Items using the gap
 * remembered during DragOver.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace IXRANEX.GUI
{
    /// <summary>
    /// Items order is both the visual top-to-bottom order and the tab order.
    /// </summary>
    public class ControlList<T> : UserControl where T : Control
    {
        /// <summary>
        /// Selected items in selection order; removing an item from Items also drops it here.
        /// </summary>
        Collection<T> selectedControls = new Collection<T>();
        /// <summary>
        /// Its CollectionChanged handler keeps Controls, layout and event hooks in step with this
        /// collection.
        /// </summary>
        ObservableCollection<T> items = new ObservableCollection<T>();

        /// <summary>
        /// The same delegate instances are attached in the Add case and detached in the Remove
        /// case.
        /// </summary>
        EventHandler controlEnteredEventHandler;
        EventHandler controlLeftEventHandler;
        MouseEventHandler controlMouseDownEventHandler;
        /// <summary>
        /// True at start and after focus leaves an item while the list still contains focus; it
        /// separates a fresh entry into an item from a repeated press on the item already focused.
        /// </summary>
        bool controlLeft = true;
        bool allowDrag;

        /// <summary>
        /// Gap index last shown during DragOver; DragDrop uses the final value as the drop target.
        /// </summary>
        int currentIndex;

        private System.ComponentModel.IContainer components;

        public ControlList()
        {
            controlEnteredEventHandler = ControlEntered;
            controlLeftEventHandler = ControlLeft;
            controlMouseDownEventHandler = ControlMouseDown;
            // Subscribed before any item exists, so every later change goes through
            // Items_CollectionChanged.
            this.Items.CollectionChanged += Items_CollectionChanged;

            InitializeComponent();

            this.AllowDrop = true;
            this.AllowDrag = true;

            // Add Drag and Drop events
            this.DragEnter += ControlList_DragEnter;
            this.DragOver += ControlList_DragOver;
            this.DragDrop += ControlList_DragDrop;
            this.DragLeave += ControlList_DragLeave;

        }

        /// <summary>
        /// Erases the insertion line drawn by DragOver by clearing the surface with the back color.
        /// </summary>
        void ControlList_DragLeave(object sender, EventArgs e)
        {
            Graphics g = this.CreateGraphics();
            g.Clear(this.BackColor);
            g.Dispose();
        }

        void ControlList_DragEnter(object sender, DragEventArgs e)
        {
            // -1 matches no gap, so the first DragOver always repaints.
            currentIndex = -1;
        }

        public bool AllowDrag
        {
            get { return allowDrag; }
            set { allowDrag = value; }
        }

        void ControlList_DragOver(object sender, DragEventArgs e)
        {
            // e.X and e.Y are screen coordinates, so they are converted to client coordinates
            // before hit-testing.
            int i = this.GetDropIndex(this.PointToClient(new Point(e.X, e.Y)));

            // Repaints only when the gap under the cursor changes, not on every mouse move.
            if (i != currentIndex)
            {
                Console.WriteLine(string.Format("DragOver. DropIndex: {0}", i));

                var g = this.CreateGraphics();
                g.Clear(this.BackColor);

                // No line is drawn for the gaps directly above and below the dragged item, because
                // a drop there leaves the order unchanged; dragging item 2, gaps 2 and 3 draw
                // nothing, while gaps 0 or 4 draw a line.
                if (i < Items.IndexOf((T)e.Data.GetData(typeof(T))) || i > Items.IndexOf((T)e.Data.GetData(typeof(T))) + 1)
                {
                    float y;

                    // The line sits just above the first item, just below the last, or halfway
                    // between the neighbours of gap i; item 0 ending at 30 and item 1 starting at
                    // 36 gives y = 33.
                    if (i == 0)
                    {
                        y = Math.Max(Items[0].Top - 1, 0);
                    }
                    else if (i >= Items.Count)
                    {
                        y = Math.Min(Items[Items.Count - 1].Bottom + 1, this.Height);
                    }
                    else
                    {
                        y = Items[i - 1].Bottom + (Items[i].Top - Items[i - 1].Bottom) / 2.0f;
                    }

                    float thickness = 2;
                    // The 2-pixel bar is centred on y and spans the width minus the horizontal
                    // margin.
                    var pt = new PointF(Margin.Left, y - thickness / 2);

                    g.FillRectangle(Brushes.Black, new RectangleF(pt.X, pt.Y, Width - Margin.Horizontal, thickness));
                }
                g.Dispose();

                currentIndex = i;
            }

            if (e.Data.GetDataPresent(typeof(T)))
            {
                // KeyState bit 8 is the Ctrl key and the value 1 is the left mouse button alone;
                // an effect is chosen only if the drag source allows it.
                if ((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                {
                    // Copy effect if Control key is down
                    e.Effect = DragDropEffects.Copy;
                }
                else if (e.KeyState == 1 && (e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                {
                    // Move effect if only the mouse's left button is down
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    // Use None as our fallthrough value.
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Returns the gap 0..Items.Count where a drop at pt would insert. Over an item, the gap is
        /// its index plus 0 for the upper half or 1 for the lower half: 35 px into a 50 px item at
        /// index 3 gives 0.7, which rounds to 1, so gap 4. Between items, the first item whose
        /// midpoint is below pt gives the gap, and past all items the gap is Items.Count.
        /// </summary>
        private int GetDropIndex(Point pt)
        {
            int targetIndex = -1;

            var targetControl = this.GetChildAtPoint(pt) as T;

            if (targetControl != null)
            {
                float normalized = (float)( pt.Y - targetControl.Top ) / (float)( targetControl.Height );

                targetIndex = Items.IndexOf(targetControl) + (int)Math.Round(normalized);

                return targetIndex;
            }

            for (int i = 0; i < Items.Count; i++)
            {
                // Find insertation point between controls
                if ( pt.Y < Items[i].Top + (int)Math.Round(Items[i].Height / 2.0f) )
                {
                    targetIndex = i;
                    return targetIndex;
                }
            }

            return Items.Count;
        }

        /// <summary>
        /// Clears the insertion line, then moves an item of this list into the gap stored in
        /// currentIndex.
        /// </summary>
        void ControlList_DragDrop(object sender, DragEventArgs e)
        {
            var g = this.CreateGraphics();
            g.Clear(this.BackColor);
            g.Dispose();

            var droppedControl = (T)e.Data.GetData(typeof(T));

            Console.WriteLine(string.Format("Selected items: {0}: , DroppedItem selected: {1}", selectedControls.Count, selectedControls.Contains(droppedControl)));

            // An item of another list is not moved here.
            if (e.Effect == DragDropEffects.Move && Items.Contains(droppedControl))
            {
                if (currentIndex < Items.IndexOf(droppedControl))
                {
                    Items.Move(Items.IndexOf(droppedControl), currentIndex);
                }
                else if (currentIndex > Items.IndexOf(droppedControl) + 1)
                {
                    // Removing the item first shifts later positions up by one, so a gap below it
                    // maps to currentIndex - 1: item 1 dropped into gap 4 ends at index 3. Gaps
                    // equal to its index or index + 1 fall through and change nothing.
                    Items.Move(Items.IndexOf(droppedControl), currentIndex - 1);
                }
            }
        }

        /// <summary>
        /// Callers add, remove, replace, move or clear items through this collection rather than
        /// through Controls.
        /// </summary>
        public ObservableCollection<T> Items
        {
            get { return items; }
        }

        void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Each new item is hooked for focus and mouse events. With AutoSize on, the
                    // list widens to the item's width plus margins when the item's minimum width
                    // exceeds the inner width.
                    foreach (T control in e.NewItems)
                    {
                        control.Enter += controlEnteredEventHandler;
                        control.Leave += controlLeftEventHandler;
                        control.MouseDown += controlMouseDownEventHandler;

                        if (AutoSize)
                        {
                            // Make root size fit max item size
                            if (control.MinimumSize.Width > this.ClientSize.Width - this.Margin.Horizontal)
                            {
                                this.ClientSize = new Size(control.Size.Width + this.Margin.Horizontal, this.ClientSize.Height);
                                this.Size = new Size(control.Size.Width + this.Margin.Horizontal, this.ClientSize.Height);
                            }
                        }

                        // Added to Controls before LocateItems, which places each item below the
                        // one before it, so an item inserted in the middle moves the later ones.
                        this.Controls.Add(control);
                        LocateItems();
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    // The ToList copy matters because Controls.Remove inside the loop changes the
                    // collection being searched.
                    foreach (T control in e.OldItems ?? Controls.OfType<T>().ToList())
                    {
                        control.Enter -= controlEnteredEventHandler;
                        control.Leave -= controlLeftEventHandler;
                        control.MouseDown -= controlMouseDownEventHandler;

                        this.Controls.Remove(control);

                        // A removed item that was selected is dropped from the selection, and the
                        // change is announced so listeners and colors update.
                        if (selectedControls.Remove(control))
                            OnSelectedIndexChanged(EventArgs.Empty);

                        // Do maual disspose to avoid HandleCreatedException
                        control.Dispose();
                    }

                    // Restacks the remaining items once, after all removals, to close the gaps.
                    LocateItems();
                    break;

                // A replaced item is removed, and the new one added, as above.
                case NotifyCollectionChangedAction.Replace:
                    Items_CollectionChanged(sender, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, e.OldItems));
                    Items_CollectionChanged(sender, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, e.NewItems));
                    break;

                // Move changes only the order, so positions and tab order are recomputed; Controls
                // membership stays the same.
                case NotifyCollectionChangedAction.Move:
                    LocateItems();
                    Console.WriteLine("ItemsMoved");
                    break;

                // Clear raises Reset, which names no old items: every child control was one.
                case NotifyCollectionChangedAction.Reset:
                    goto case NotifyCollectionChangedAction.Remove;
            }
        }

        public void SetSelected(int index, bool value)
        {
            if (index < 0 || index > Items.Count)
                throw new ArgumentOutOfRangeException("index");

            throw new NotImplementedException(string.Format("The method or operation is not implemented (SetSelected({0}))", value));    
        }

        /// <summary>
        /// A press on the item that still holds focus raises no Enter, so ControlEntered is called
        /// directly with mouseDown set, letting a Ctrl toggle or reselect run for that click. A
        /// drag then starts only with dragging on, no modifier held and exactly one item selected;
        /// DoDragDrop returns only when the drag ends.
        /// </summary>
        void ControlMouseDown(object sender, MouseEventArgs e)
        {
            // Check if control has focus?
            if (!controlLeft)
            {
                this.mouseDown = true;
                ControlEntered(sender, EventArgs.Empty);
                this.mouseDown = false;
            }

            if (AllowDrag && ModifierKeys == Keys.None && selectedControls.Count == 1)
            {
                this.DoDragDrop((T)sender, DragDropEffects.Copy | DragDropEffects.Move);
            }

            // Marks an item as focused, so the next press on it takes the direct ControlEntered
            // path above.
            controlLeft = false;
        }

        bool mouseDown;
        /// <summary>
        /// Updates the selection on a fresh entry (no press, after leaving) or on a repeated press
        /// on the focused item. With Ctrl held, the item is toggled in or out; otherwise it becomes
        /// the only selection. SelectedIndexChanged is raised every time, even when the guard skips
        /// the update.
        /// </summary>
        void ControlEntered(object sender, EventArgs e)
        {
            if ((!mouseDown && controlLeft) || (mouseDown && !controlLeft))
            {
                if (ModifierKeys == Keys.Control)
                {
                    if (selectedControls.Contains(sender as T))
                    {
                        selectedControls.Remove(sender as T);
                    }
                    else
                    {
                        selectedControls.Add(sender as T);
                    }
                }
                else
                {
                    selectedControls.Clear();
                    selectedControls.Add(sender as T);
                }
            }

            mouseDown = false;
            OnSelectedIndexChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Records a leave only while focus is still inside this list.
        /// </summary>
        void ControlLeft(object sender, EventArgs e)
        {
            if (this.ContainsFocus)
                controlLeft = true;
        }

        /// <summary>
        /// Each Items.Remove runs the Remove case, which also removes the item from
        /// selectedControls, so the selection shrinks until it is empty.
        /// </summary>
        public void RemoveSelectedItems()
        {
            while (selectedControls.Count > 0)
                Items.Remove(selectedControls[0]);
        }

        /// <summary>
        /// Shifts each selected item by step positions, visiting items starting from the end they
        /// move toward so that a moved item is not visited again. For step -1 with items 2 and 3
        /// selected, they end at 1 and 2. The first selected item that would pass an end stops the
        /// loop, leaving it and the rest in place; step 0 does nothing. Each Move restacks through
        /// the Move case.
        /// </summary>
        public void MoveSelectedItems(int step)
        {
            // Swap items
            if (step < 0)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    if (selectedControls.Contains(Items[i]))
                    {
                        if (i + step < 0)
                            break;

                        Items.Move(i, i + step);
                    }
                }
            }
            else if (step > 0)
            {
                for (int i = Items.Count - 1; i >= 0; i--)
                {
                    if (selectedControls.Contains(Items[i]))
                    {
                        if (i + step >= Items.Count)
                            break;

                        Items.Move(i, i + step);
                    }
                }
            }
        }

        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Recolors every item, giving selected items the active-caption gradient color and the
        /// others the list's back color, then notifies subscribers.
        /// </summary>
        protected void OnSelectedIndexChanged(EventArgs e)
        {
            Console.WriteLine("OnSelectedIndexChanged. Selected: " + selectedControls.Count.ToString());

            // Color selected controls
            foreach (T item in Items)
            {
                if (selectedControls.Contains(item))
                {
                    item.BackColor = SystemColors.GradientActiveCaption;
                }
                else
                {
                    item.BackColor = this.BackColor;
                }
            }

            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, e);
        }

        /// <summary>
        /// Layout is suspended so that the per-item Location changes lead to one layout pass at
        /// ResumeLayout.
        /// </summary>
        private void LocateItems()
        {
            // Suspend layout during manipulation
            this.SuspendLayout();

            foreach (var control in Items)
            {
                LocateItem(control);
            }

            // Resume layout
            this.ResumeLayout();
        }

        /// <summary>
        /// Places an item directly below its predecessor, which must already be placed, so
        /// LocateItems walks Items in order. The first item goes at Padding.Top plus its top
        /// margin; each later one at the previous Bottom plus the previous bottom margin plus its
        /// own top margin. A previous Bottom of 40 with margins 3 and 3 gives 46. TabIndex follows
        /// list position.
        /// </summary>
        private void LocateItem(T control)
        {
            int index = Items.IndexOf(control);

            int top = (index > 0 ? 0 : Padding.Top) + Items[index].Margin.Top;

            if (index > 0)
            {
                top += Items[index - 1].Bottom + Items[index - 1].Margin.Bottom;
            }

            Items[index].Location = new Point(Padding.Left + Items[index].Margin.Left, top);
            Items[index].TabIndex = index;
        }

        /// <summary>
        /// The hosted items are child controls, so the base call disposes them along with the rest
        /// of Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && null != this.components)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion Component Designer generated code
    }
}
