using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXRANEX.GUI
{
	/// <summary>
	/// Lays out every child control in a fixed-column grid, all the same size, recomputed on each
	/// resize.
	/// </summary>
	public class GridLayout:Panel
	{
		private int columns = 3;
		private int space = 5;
		double aspect = 1.0;
		
		public GridLayout()
		{
		}
		
		public int Columns
		{
			get
			{
				return columns;
			}
			set
			{
				columns = value;
			}
		}
		
		public int Space
		{
			get
			{
				return space;
			}
			set
			{
				space = value;
			}
		}

		/// <summary>
		/// Getter and Setter for the aspect ratio of the panels in the grid.
		/// </summary>
		public double AspectRatio
		{
			get{return aspect;}
			set{aspect = value;}
		}
		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			SuspendLayout();
			int n = this.Controls.Count;
			// Splits the client width into equal cells after reserving a gap on both sides and
			// between columns, e.g. width 320, 3 columns, space 5 gives (320 - 20) / 3 = 100.
			// Columns of zero would throw here.
			int width = (this.ClientSize.Width - (columns + 1) * space) / columns;
			// Height follows from the aspect ratio, so 100 wide at 2.0 gives 50 high.
			int height = (int)(width / aspect);
			Size controlSize = new Size(width, height);
			int col = 0;
			// Adding the scroll position, which is negative once scrolled, keeps children in place
			// when the panel is scrolled, since Left and Top are relative to the visible area.
			Point scroll = AutoScrollPosition;
			foreach (Control item in this.Controls)
			{
				item.Size = controlSize;
				item.Left = (col % columns) * (controlSize.Width + space) + space + scroll.X;
				item.Top = (col / columns) * (controlSize.Height + space) + space + scroll.Y;
				col++;
			}
			ResumeLayout();
		}
	}
}
