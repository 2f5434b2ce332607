/*
 * Pairs a continuous tool strip progress bar with an image-only stop button, so a caller can place
 * both on a tool strip, drive the bar and poll Cancel to learn that the user pressed stop.
 * Clicking the bar raises UpdateMessageRequested so a subscriber can refresh Message. Both items
 * share one ToolTip that shows the item's Name on hover, plus a percentage for the bar, and that
 * is cleared on mouse leave or owner change. Dispose releases both items and the tooltip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXRANEX.GUI
{
    /// <summary>
    /// Wraps a progress bar and provide functionality to request progress bar cancel.
    /// </summary>
    class ProgressControl : IDisposable
    {
        #region Fields

        ToolStripProgressBar progressBar;
        ToolStripDropDownButton buttonStop;
        /// <summary>
        /// Set only by the stop button and never cleared, so one instance serves a single
        /// cancellable run.
        /// </summary>
        bool cancel;
        string title;
        string message;

        event EventHandler updateMessageRequested;

        ToolTip tooltip;

        #endregion

        #region Constructors

        public ProgressControl(string title)
        {
            // Setup progress bar
            progressBar = new ToolStripProgressBar();
            progressBar.AutoToolTip = false;
            progressBar.Click += ProgressBar_Click;
            progressBar.Margin = new Padding(1, 2, 0, 2);
            progressBar.MouseHover += ToolStripItem_MouseHover;
            progressBar.MouseLeave += ToolStripItem_MouseLeave;
            // The bar's Name is the hover text shown by ToolStripItem_MouseHover.
            progressBar.Name = title;
            progressBar.OwnerChanged += ToolStripItem_OwnerChanged;
            progressBar.Style = ProgressBarStyle.Continuous;

            // Setup stop button
            buttonStop = new ToolStripDropDownButton();
            buttonStop.Click += ButtonStop_Click;
            buttonStop.DisplayStyle = ToolStripItemDisplayStyle.Image;
            buttonStop.Image = Properties.Resources.CancelIcon;
            buttonStop.ImageTransparentColor = Color.Transparent;
            buttonStop.Margin = new Padding(0, 2, 1, 2);
            buttonStop.MouseHover += ToolStripItem_MouseHover;
            buttonStop.MouseLeave += ToolStripItem_MouseLeave;
            buttonStop.OwnerChanged += ToolStripItem_OwnerChanged;          
            buttonStop.ShowDropDownArrow = false;

            this.title = title;
            // Example: title "Export" gives "Stop progress: Export", while a null or empty title
            // leaves "Stop progress".
            string stopName = "Stop progress";
            if ((title != null) && (title.Length > 0))
                stopName += ": " + title;
            buttonStop.Name = stopName;

            tooltip = new ToolTip();
        }

        #endregion

        #region Properties

        public ToolStripProgressBar ProgressBar
        {
            get
            {
                return progressBar;
            }
        }

        public ToolStripDropDownButton ButtonStop
        {
            get
            {
                return buttonStop;
            }
        }

        public bool Cancel
        {
            get
            {
                return cancel;
            }
        }

        public string Title
        {
            get
            {
                return title;
            }
        }

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        #endregion

        #region Events

        public event EventHandler UpdateMessageRequested
        {
            add
            {
                updateMessageRequested += value;
            }
            remove
            {
                updateMessageRequested -= value;
            }
        }
        #endregion

        #region Event Handling and Functions

        void ProgressBar_Click(object sender, EventArgs e)
        {
            updateMessageRequested?.Invoke(this, EventArgs.Empty);
        }

        void ToolStripItem_OwnerChanged(object sender, EventArgs e)
        {
            // Clearing here keeps a visible tooltip from staying on the tool strip the item just
            // left.
            tooltip.RemoveAll();
        }

        void ToolStripItem_MouseLeave(object sender, EventArgs e)
        {
            tooltip.RemoveAll();
        }

        void ToolStripItem_MouseHover(object sender, EventArgs e)
        {
            // Name is the tooltip text, so the bar shows its title and the button shows its stop
            // label.
            string toolTipMessage = ((ToolStripItem)sender).Name;
            if (sender == progressBar)
            {
                // Multiplying by the float 100.0f makes the division fractional before flooring.
                // Example: Value 37 of Maximum 200 gives 18.5, floored to 18, so the text reads
                // "Export (18%)".
                toolTipMessage = string.Format("{0} ({1}%)", toolTipMessage, Math.Floor(100.0f * progressBar.Value / progressBar.Maximum));
            }

            // Placed 20 pixels above the cursor in screen coordinates, then converted to the
            // owner's client coordinates because Show positions the tip relative to that control.
            Point tooltipLocation = new Point(Cursor.Position.X, Cursor.Position.Y - 20);
            ToolStrip owner = ((ToolStripItem)sender).Owner;
            // An item not yet on a tool strip has no owner, so no tooltip is shown.
            if (owner != null)
            {
                tooltipLocation = owner.PointToClient(tooltipLocation);
                tooltip.Show(toolTipMessage, owner, tooltipLocation);
            }
        }

        void ButtonStop_Click(object sender, EventArgs e)
        {
            // Only records the request; the running work must read Cancel to stop.
            cancel = true;
        }

        /// <summary>
        /// When disposing is false, nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                progressBar.Dispose();
                buttonStop.Dispose();
                tooltip.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
