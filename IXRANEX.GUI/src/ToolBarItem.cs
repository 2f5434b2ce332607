using System.Drawing;
using System.Windows.Forms;

namespace IXRANEX.GUI
{
  /// <summary>
  /// An item that can be added to a <c>ToolBar</c> control.
  /// </summary>
  public class ToolBarItem : Control
  {
    /// <summary>
    /// Initialize a new instance of the <c>ToolBarItem</c> class.
    /// </summary>
    public ToolBarItem()
    {
    }
  }

  #region ToolBarSeparator

  /// <summary>
  /// A visual separator for the <c>ToolBar</c> items.
  /// </summary>
  public class ToolBarSeparator : ToolBarItem
  {
    private Color color;

    /// <summary>
    /// Initialize a new <c>ToolBarSeparator</c> instance.
    /// </summary>
    public ToolBarSeparator()
    {
      color = Color.FromArgb(172,168,153);
    }

    /// <summary>
    /// Draws the separator line according to the toolbar direction.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      // A separator must sit in a ToolBar's inner panel, so the toolbar is its parent's parent.
      // Anywhere else tb is null.
      ToolBar tb = Parent.Parent as ToolBar;

      using Pen pen = new Pen(color);
      switch (tb.Direction)
      {
        case ToolBarDirection.Horizontal:
          // The line runs along the left edge, because the toolbar makes horizontal separators one
          // pixel wide.
          e.Graphics.DrawLine(pen, 0, 0, 0, Height);
          break;

        case ToolBarDirection.Vertical:
          e.Graphics.DrawLine(pen, 0, 0, Width, 0);
          break;
      }
      base.OnPaint(e);
    }
  }

  #endregion
}
