/*
 * Shows progress for background work in a status strip, in one of two modes. In Single mode every
 * caller shares one progress bar, one Stop button and one cancel flag. In Threaded mode each
 * calling thread gets its own ProgressControl, keyed by its managed thread id, whose bar and Stop
 * button are inserted into the strip. The public Show, Update and Close methods use the calling
 * thread's id, so one operation must make all three calls from the same thread. Each private
 * worker re-enters itself on the UI thread through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using IXRANEX.Progress;
using IXRANEX.GUI.Properties;

namespace IXRANEX.GUI
{
  /// <summary>
  /// Provides a progress indicator and stop button in a status bar.
  /// </summary>
  /// <example>Creating a <c>ThreadedStatusStrip</c>:
  /// <code>
  /// ThreadedStatusStrip status = new ThreadedStatusStrip();
  /// form.Controls.Add(status);
  /// </code>
  /// </example>
  public class ThreadedStatusStrip : StatusStrip
  {
    private System.Windows.Forms.ToolStripStatusLabel statusLabel;
    private System.Windows.Forms.ToolStripProgressBar progressBar;
    private ToolStripDropDownButton buttonStop;
    /// <summary>
    /// Single-mode cancel request: set by the Stop button, cleared on show and close, and copied
    /// into e.Cancel by each update.
    /// </summary>
    private bool cancel;
    private ProgressDisplayMode progressDisplayMode;
    /// <summary>
    /// Threaded-mode entries keyed by managed thread id; Single mode leaves it empty, so
    /// ActiveProgresses stays 0 there.
    /// </summary>
    private Dictionary<int, ProgressControl> progresses;

    /// <summary>
    /// Initializes a new instance of the <c>ThreadedStatusStrip</c> class.
    /// </summary>
    public ThreadedStatusStrip()
    {
      progresses = new Dictionary<int, ProgressControl>();

      InitializeComponent();

      // hook up Stop button event handler
      buttonStop.Click += new System.EventHandler(buttonStop_Click);

      // The shared bar and Stop button stay hidden until a Single-mode ProgressShow.
      progressBar.Visible = false;
      buttonStop.Visible = false;
    }

    /// <summary>
    /// Gets or sets the progress display mode.
    /// </summary>
    /// <value>
    /// One of the <c>ProgressDisplayMode</c> values.
    /// </value>
    public ProgressDisplayMode ProgressDisplayMode
    {
      get { return this.progressDisplayMode; }
      set { this.progressDisplayMode = value; }
    }

    /// <summary>
    /// Indicates the number of active progresses displayed.
    /// </summary>
    public int ActiveProgresses
    {
      get { return this.progresses.Count; }
    }

    /// <summary>
    /// Creates a new progress indicator on the status strip using default values.
    /// </summary>
    public void ProgressShow()
    {
      this.ProgressShow(null);
    }

    /// <summary>
    /// Creates a new progress indicator on the status strip, using the specified message.
    /// </summary>
    public void ProgressShow(string message)
    {
      this.ProgressShow(message, null);
    }

    /// <summary>
    /// Creates a new progress indicator on the status strip, using the specified message and title.
    /// </summary>
    public void ProgressShow(string message, string title)
    {
      this.ProgressShow(message, title, true);
    }

    /// <summary>
    /// Creates a new progress indicator on the status strip, using the specified message and title.
    /// </summary>
    public void ProgressShow(string message, string title, bool showStopButton)
    {
      // The id is read here, on the caller's thread, before any Invoke, so it names the worker
      // rather than the UI thread.
      this.ProgressShow(System.Threading.Thread.CurrentThread.ManagedThreadId, message, title, showStopButton);
    }

    /// <summary>
    /// Updates the progress display with the provided information.
    /// </summary>
    public void ProgressUpdate(object sender, ProgressEventArgs e)
    {
      this.ProgressUpdate(System.Threading.Thread.CurrentThread.ManagedThreadId, sender, e);
    }

    /// <summary>
    /// Closes the progress indication on the status strip.
    /// </summary>
    public void ProgressClose()
    {
      this.ProgressClose(System.Threading.Thread.CurrentThread.ManagedThreadId);
    }

    private delegate void StartProgressHandler(int id, string message, string title, bool showStopButton);
    private void ProgressShow(int id, string message, string title, bool showStopButton)
    {
      if (!this.InvokeRequired)
      {
        switch (this.progressDisplayMode)
        {
          case ProgressDisplayMode.Threaded:
            
            // determine if the Stop button is needed for this thread
            ProgressControl control = new ProgressControl(title);
            control.UpdateMessageRequested += new System.EventHandler(progressControl_UpdateMessageRequested);
            control.ButtonStop.Visible = showStopButton;
            if (message != null)
            {
              control.Message = message;
            }
            // Each new bar and Stop pair lands right after the status label. With the three
            // starting items and no progresses, the bar goes to index 3 - 2 = 1, then Stop to 4 -
            // 2 = 2. With one progress already open (5 items), the next pair goes to 1 and 2,
            // ahead of the older pair. The dictionary is updated only afterwards, so both inserts
            // use the same count.
            this.Items.Insert(this.Items.Count - 2 * (this.progresses.Count + 1), control.ProgressBar);
            this.Items.Insert(this.Items.Count - 2 * (this.progresses.Count + 1), control.ButtonStop);

            // Dictionary.Add throws if this thread already has an open progress, so each thread
            // must close before showing again.
            this.progresses.Add(id, control);
            break;

          case ProgressDisplayMode.Single:
            this.cancel = false;
            
            progressBar.Maximum = 100;
            progressBar.Value = 0;
            progressBar.Visible = true;

            if (showStopButton)
            {
              buttonStop.Visible = true;
            }

            break;
        }

        if (message != null)
        {
          this.statusLabel.Text = message;
        }
        // Refresh repaints at once instead of waiting for a later paint message.
        this.Refresh();
      }
      else
      {
        StartProgressHandler handler = new StartProgressHandler(ProgressShow);
        this.Invoke(handler, new object[] { id, message, title, showStopButton });
      }
    }

    private delegate void ProgressUpdateHandler(int id, object sender, ProgressEventArgs e);
    private void ProgressUpdate(int id, object sender, ProgressEventArgs e)
    {
      if (!this.InvokeRequired)
      {
        switch (this.progressDisplayMode)
        {
          case ProgressDisplayMode.Threaded:
            // An update from a thread with no open progress changes no bar, though its message
            // still reaches the status label below.
            if (this.progresses.ContainsKey(id))
            {
              // Maximum is set before Value, and Value is clamped to Steps, because a ProgressBar
              // rejects a Value above its Maximum; for example, Steps 10 and Completed 12 shows
              // 10.
              this.progresses[id].ProgressBar.Maximum = e.Steps;
              this.progresses[id].ProgressBar.Value = Math.Min(e.Completed, e.Steps);
              // Invoke blocks the worker until this runs, so the worker sees the cancel request in
              // e.Cancel as soon as ProgressUpdate returns.
              e.Cancel = this.progresses[id].Cancel;
              if (e.Message != null)
              {
                this.progresses[id].Message = e.Message;
              }
            }
            break;

          case ProgressDisplayMode.Single:
            this.progressBar.Maximum = e.Steps;
            this.progressBar.Value = Math.Min(e.Completed, e.Steps);
            e.Cancel = this.cancel;
            break;
        }

        if (e.Message != null)
        {
          this.statusLabel.Text = e.Message;
        }
      }
      else
      {
        this.Invoke(new ProgressUpdateHandler(ProgressUpdate), new object[] { id, sender, e });
      }
    }

    private delegate void ProgressCloseHandler(int id);
    private void ProgressClose(int id)
    {
      if (!this.InvokeRequired)
      {
        switch (this.progressDisplayMode)
        {
          case ProgressDisplayMode.Threaded:
            this.SuspendLayout();
            // The indexer throws KeyNotFoundException when this thread never showed a progress.
            ProgressControl control = this.progresses[id];
            this.Items.Remove(control.ButtonStop);
            this.Items.Remove(control.ProgressBar);

            this.progresses.Remove(id);
            // When the last progress closes the label resets to Ready; otherwise it reports which
            // operation finished or was canceled.
            if (this.progresses.Count == 0)
            {
              this.statusLabel.Text = "Ready";
            }
            else
            {
              this.statusLabel.Text = control.Title + " " + (control.Cancel ? "canceled" : "finished");
            }
            // A new delegate for the same method and target compares equal, so this removes the
            // subscription made in ProgressShow.
            control.UpdateMessageRequested -= new System.EventHandler(progressControl_UpdateMessageRequested);
            control.Dispose();
            this.ResumeLayout();
            break;

          case ProgressDisplayMode.Single:
            this.cancel = false;
            this.statusLabel.Text = "Ready";

            progressBar.Value = progressBar.Maximum;
            progressBar.Visible = false;
            buttonStop.Visible = false;
            break;
        }
        this.Refresh();
      }
      else
      {
        this.Invoke(new ProgressCloseHandler(ProgressClose), new object[] {id});
      }

      
    }
    #region Event Handlers
    /// <summary>
    /// Copies a ProgressControl's message into the shared status label when the control asks for
    /// it; a null message leaves the label unchanged.
    /// </summary>
    private void progressControl_UpdateMessageRequested(object sender, System.EventArgs e)
    {
      ProgressControl pc = sender as ProgressControl;
      if (pc != null && pc.Message != null)
      {
        statusLabel.Text = pc.Message;
      }
    }

    /// <summary>
    /// Kick off the operation cancelled flag.
    /// </summary>
    private void buttonStop_Click(object sender, System.EventArgs e)
    {
      // Only the Single-mode flag is set here; Threaded entries report cancellation through their
      // own ProgressControl.Cancel.
      this.cancel = true;
    }
    
    #endregion
    
    /// <summary>
    /// Initialize the <c>ThreadedStatusStrip</c>.
    /// </summary>
    private void InitializeComponent()
    {
      this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
      this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
      this.buttonStop = new System.Windows.Forms.ToolStripDropDownButton();

      this.SuspendLayout();

      // statusLabel
      this.statusLabel.Name = "statusLabel";
      this.statusLabel.Size = new System.Drawing.Size(72, 17);
      this.statusLabel.Spring = true;
      this.statusLabel.Text = "Ready";
      this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

      // progressBar
      this.progressBar.Margin = new System.Windows.Forms.Padding(1, 2, 0, 2);
      this.progressBar.Name = "progressBar";
      this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;

      // buttonStop
      this.buttonStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.buttonStop.ShowDropDownArrow = false;
      this.buttonStop.Image = Resources.CancelIcon;
      this.buttonStop.ImageTransparentColor = Color.Transparent;
      this.buttonStop.Margin = new System.Windows.Forms.Padding(0, 2, 1, 2);
      this.buttonStop.Name = "buttonStop";
      this.buttonStop.ToolTipText = "Stop current progress";

      // this
      this.GripMargin = new System.Windows.Forms.Padding(0);
      this.Items.AddRange(new ToolStripItem[] { this.statusLabel, this.progressBar, this.buttonStop });
      this.ShowItemToolTips = true;
      this.SizingGrip = false;

      this.ResumeLayout(false);
    }


  }
}
