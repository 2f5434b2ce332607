using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace IXRANEX.GUI
{
  /// <summary>
  /// Container for tool bar items (buttons, separators, etc.)
  /// </summary>
  public class ToolBar : ToolBarItem
  {
    private Panel panel;
    private ArrayList Items;
    
    private int position;
    private int beginMargin;
    private int endMargin;
    private int itemFirstMargin;
    private int itemSecondMargin;
    private int itemSpacing;
    private int separatorLength;
    private Color color;
    private ToolBarDirection direction;

    /// <summary>
    /// Create a new <c>ToolBar</c> instance.
    /// </summary>
    public ToolBar(ToolBarDirection direction)
    {
      color = SystemColors.Control;

      Items = new ArrayList();
      this.direction = direction;

      panel = new Panel();
      panel.BackColor = color;
      panel.Dock = DockStyle.Fill;
      
      // Items is still empty, so these setters change no sizes. The cross size then starts at the
      // two item margins, 10 pixels.
      BeginMargin = 10;
      EndMargin = 10;
      ItemFirstMargin = 5;
      ItemSecondMargin = 5;
      ItemSpacing = 5;

      this.Controls.Add(panel);

      switch (this.direction)
      {
        case ToolBarDirection.Horizontal:
          this.Height = ItemFirstMargin + ItemSecondMargin;
          break;

        case ToolBarDirection.Vertical:
          this.Width = ItemFirstMargin + ItemSecondMargin;
          break;
      }
    }

    /// <summary>
    /// The direction that the items are layed out. Horizontally or Vertically.
    /// </summary>
    public ToolBarDirection Direction
    {
      get
      {
        return this.direction;
      }
    }

    /// <summary>
    /// The spcing between one item and the next (x or y pixels)
    /// </summary>
    public int ItemSpacing
    {
      get
      {
        return this.itemSpacing;
      }
      set
      {
        this.itemSpacing = value;
        PositionAllItems();
      }
    }

    /// <summary>
    /// The margin between the edge of the tool bar and the beginning of the first item.
    /// </summary>
    public int BeginMargin
    {
      get
      {
        return this.beginMargin;
      }
      set
      {
        this.beginMargin = value;
        PositionAllItems();
      }
    }
    /// <summary>
    /// The margin between the edge of the tool bar and the end of the last item.
    /// </summary>
    public int EndMargin
    {
      get
      {
        return this.endMargin;
      }
      set
      {
        this.endMargin = value;
        PositionAllItems();
      }
    }
    /// <summary>
    /// The margin between the first edge of the tool bar and the items (top or left)
    /// </summary>
    public int ItemFirstMargin
    {
      get
      {
        return this.itemFirstMargin;
      }
      set
      {
        this.itemFirstMargin = value;
        PositionAllItems();
      }
    }
    /// <summary>
    /// The margin between the second edge of the tool bar and the items (bottom or right)
    /// </summary>
    public int ItemSecondMargin
    {
      get
      {
        return this.itemSecondMargin;
      }
      set
      {
        this.itemSecondMargin = value;
        PositionAllItems();
      }
    }
    
    /// <summary>
    /// Adds the specified item to the toolbar.
    /// </summary>
    public void AddItem(ToolBarItem item)
    {
      this.Items.Add(item);

      this.panel.Controls.Add(item);

      // Positions come first because they set separatorLength, which separators need before
      // sizing. Visibility is decided last, from the final positions.
      PositionAllItems();
      AdjustSeparatorSizes();
      HandleOffScreenItems();
    }

    protected override void OnResize(EventArgs e)
    {
      // A resize only changes which items show. Items are never moved, and an item that crosses
      // the edge is hidden whole rather than clipped.
      HandleOffScreenItems();
      base.OnResize(e);
    }

    private void HandleOffScreenItems()
    {
      //Make an item not visible if it won't fit in the bounds of the tool bar.
      foreach (ToolBarItem tbi in Items)
      {
        switch (this.direction)
        {

          case ToolBarDirection.Horizontal:
            // Item coordinates are relative to the panel. The panel fills the toolbar, so they
            // compare directly with the toolbar size.
            if (tbi.Left + tbi.Width > this.Width)
            {
              tbi.Visible = false;
            }
            else
            {
              tbi.Visible = true;
            }
            break;

          case ToolBarDirection.Vertical:
            if (tbi.Top + tbi.Height > this.Height)
            {
              tbi.Visible = false;
            }
            else
            {
              tbi.Visible = true;
            }
            break;

        }
      }
    }

    private void PositionAllItems()
    {
      // Items follow insertion order along the main axis. With BeginMargin 10, spacing 5 and three
      // items 24 wide, the lefts are 10, 39 and 68. The width is 97 plus EndMargin 10, which gives
      // 107 and includes the spacing after the last item.
      position = this.BeginMargin;
      switch (this.direction)
      {
        //Horizontal, so set Tops of all items to same value, based off of itemFirstMargin.
        case ToolBarDirection.Horizontal:
          foreach (ToolBarItem tbi in Items)
          {
            tbi.Top = this.ItemFirstMargin;
            tbi.Left = position;
            position += tbi.Width + this.ItemSpacing;
            //Size the toolbar according to the largest item (with some margin)
            int height = this.ItemFirstMargin + this.ItemSecondMargin + tbi.Height;
            // The cross size only grows and never shrinks for smaller items. separatorLength
            // changes only when an item grows the bar, so it takes the size of that item.
            if (height > this.Height)
            {
              separatorLength = tbi.Height;
              this.Height = height;
            }
            this.Width = position + EndMargin; //update width based on new child pos
          }
          break;

        //Vertical, so set Lefts of all items to same value, based off of itemFirstMargin.
        case ToolBarDirection.Vertical:
          foreach (ToolBarItem tbi in Items)
          {
            tbi.Left = this.ItemFirstMargin;
            tbi.Top = position;
            position += tbi.Height + this.ItemSpacing;
            //Size the toolbar according to the largest item (with some margin)
            int width = this.ItemFirstMargin + this.ItemSecondMargin + tbi.Width;
            if (width > this.Width)
            {
              separatorLength = tbi.Width;
              this.Width = width;
            }
            this.Height = position + EndMargin; // update height based on new child pos
          }
          break;
      }
    }

    private void AdjustSeparatorSizes()
    {
      foreach (ToolBarItem tbi in Items)
      {
        ToolBarSeparator tbs = tbi as ToolBarSeparator;
        if (tbs != null)
        {
          switch (this.direction)
          {
            case ToolBarDirection.Horizontal:
              tbs.Height = separatorLength;
              // A separator is one pixel thick across the layout direction and as long as
              // separatorLength.
              tbs.Width = 1;
              break;

            case ToolBarDirection.Vertical:
              tbs.Height = 1;
              tbs.Width = separatorLength;
              break;
          }
        }
      }
    }
  }
}
