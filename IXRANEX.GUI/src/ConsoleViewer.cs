/*
 * Turns a read-only text box into a live view of what is written through Console.Out. On creation
 * and on each timer tick, UpdateTextFromBuffer points the console at a fresh in-memory stream,
 * then flushes and reads the previous one. The first flag alternates between two writer and stream
 * pairs. Appended text is capped at MaxLength by dropping the oldest characters. Dispose restores
 * the writer saved in the constructor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

namespace IXRANEX.GUI
{
	/// <summary>
	/// Experimental console viewer
	/// </summary>
	public class ConsoleViewer : TextBox
	{
		public ConsoleViewer()
		{
            InitializeComponent();
			updateInterval = 1000;
			first = true;
			// Caps the shown text at 10 × 1024 × 1024 = 10,485,760 characters, which
			// AppendTextAndEraseExcess enforces.
			this.MaxLength = 10 * 1024 * 1024;

			// redirect console output
			ms = new System.IO.MemoryStream();
			sw = new System.IO.StreamWriter(ms);
			
			System.Diagnostics.Process cmdprocess = System.Diagnostics.Process.GetCurrentProcess();
			cmdprocess.StartInfo.RedirectStandardOutput = true;
			consoleOut = Console.Out;
			Console.SetOut(sw);

			// Elapsed is raised on the UI thread, one tick after the other, so no two reads swap
			// the streams at once.
			timer = new System.Timers.Timer();
			timer.SynchronizingObject = this;
			timer.Interval = updateInterval;
			timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
		}

		public int UpdateInterval
		{
			get
			{
				return updateInterval;
			}
			set
			{
				updateInterval = value;
				timer.Interval = updateInterval;
			}
		}

		private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			UpdateTextFromBuffer();
		}

		private void UpdateTextFromBuffer()
		{
			byte[] buffer;
			// The console is redirected before the old writer is flushed and read, so output
			// written during the read goes to the new stream instead of the one being read.
			if (first)
			{
				ms2 = new System.IO.MemoryStream();
				sw2 = new System.IO.StreamWriter(ms2);
				Console.SetOut(sw2);
				sw.Flush();
				// GetBuffer returns the whole internal array, including unused zero bytes past the
				// written length.
				buffer = ms.GetBuffer();
			}
			else
			{
				ms = new System.IO.MemoryStream();
				sw = new System.IO.StreamWriter(ms);
				Console.SetOut(sw);
				sw2.Flush();
				buffer = ms2.GetBuffer();
			}
			first = !first;
			string textAdd = System.Text.Encoding.UTF8.GetString(buffer);
			AppendText_ThreadSafe(textAdd);
		}

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // ConsoleViewer
      // 
      this.BackColor = System.Drawing.SystemColors.ControlText;
      this.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold);
      this.ForeColor = System.Drawing.Color.White;
      this.Multiline = true;
      this.ReadOnly = true;
      this.Size = new System.Drawing.Size(100, 20);
      this.ResumeLayout(false);

    }

		/// <summary>
		/// This method is for accessing the output from a thread other than IXRANEX...
		/// </summary>
		/// <param name="text">to be appended</param>
		private delegate void SetTextHandler(string text);

		private void AppendText_ThreadSafe(string text)
		{
			if (text.Length > 0)
			{
				// Removes the zero characters decoded from the unused end of the buffer; if
				// nothing remains, Invoke is not called.
				text = text.Trim('\0');
				if (text.Length > 0)
					this.Invoke(new SetTextHandler(AppendTextAndEraseExcess),
						new object[]{ text });
			}
		}

		private void AppendTextAndEraseExcess(string text)
		{
			if (text.Length > this.MaxLength)
			{
				// Input longer than the cap keeps only its last MaxLength characters.
				AppendTextAndEraseExcess(text.Substring(text.Length - this.MaxLength));
				return;
			}
			// With a cap of 10,485,760, 10,485,000 characters shown and 1,000 new ones,
			// removechars is 240, so the oldest 240 characters are dropped.
			int removechars = Text.Length + text.Length - this.MaxLength;
			if (removechars > 0 && MaxLength != 0)
				Text = Text.Substring(removechars);
			AppendText(text);
		}

		/// <summary>
		/// Stops the reads and gives the console back the output it had before.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				timer.Dispose();
				Console.SetOut(consoleOut);
			}
			base.Dispose(disposing);
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// The first read runs as soon as the control exists, so output written since
			// construction appears without waiting one interval.
			UpdateTextFromBuffer();
			timer.Start();
		}

		System.IO.TextWriter consoleOut;

		System.IO.StreamWriter sw;
		System.IO.MemoryStream ms;

		System.IO.StreamWriter sw2;
		System.IO.MemoryStream ms2;

		bool first;

		int updateInterval;

		System.Timers.Timer timer;
	}
}
