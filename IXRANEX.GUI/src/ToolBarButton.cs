/*
 * Builds an image-and-caption tool bar button from a panel holding a picture and a bottom-docked
 * label, which together cover the button surface. Mouse enter, leave, down and up handlers on
 * those three children recolor the background, nudge the panel one pixel on press and raise Click
 * on release. The Enabled setter attaches or detaches those handlers and swaps between the given
 * image and a gray copy made once in the constructor. A disabled button therefore shows the gray
 * image and ignores the mouse. ToolBarButtonSmall reuses it with the caption hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXRANEX.GUI
{
  /// <summary>
  /// A button that goes into a <c>ToolBar</c>.
  /// </summary>
  public class ToolBarButton : ToolBarItem
  {
    #region Instance Variables
    private Panel panel;
    protected Label label;
    protected PictureBox picture;
    private Image enabledImage;
    private Image disabledImage;
    private bool mouseOver;
    private ToolTip toolTip;
    private string toolTipText;
    private bool enabled;
    private EventHandler enter;
    private EventHandler leave;
    private MouseEventHandler down;
    private MouseEventHandler up;
    protected Color colorBase;
    protected Color colorHover;
    protected Color colorClick;
    protected Color colorBorder;
    #endregion

    #region Public Methods
    /// <summary>
    /// Create a ToolBarButton with the specified 16x16 image.
    /// </summary>
    public ToolBarButton(string text, Image image, Size size)
    {
      if (image == null)
      {
        // A null image is replaced by the system error icon so the sizing and gray-copy steps
        // below have a bitmap to work on.
        image = SystemIcons.Error.ToBitmap();
      }

      this.enabledImage = image;

      // Any other Image type, such as a metafile, is first drawn into a Bitmap.
      this.disabledImage = ToolBarButton.MakeDisabledImage(this.enabledImage as System.Drawing.Bitmap ?? new Bitmap(this.enabledImage));

      this.colorBase = SystemColors.Control;
      this.colorHover = Color.FromArgb(193, 210, 238);
      this.colorClick = Color.FromArgb(152, 181, 226);
      this.colorBorder = Color.FromArgb(49, 106, 197);

      this.panel = new Panel();
      this.label = new Label();
      this.picture = new PictureBox();

      this.Size = size;
      this.BackColor = colorBase;

      this.label.Text = text;
      this.label.TextAlign = ContentAlignment.MiddleCenter;
      this.label.Dock = DockStyle.Bottom;
      this.label.Height = 17;
      this.label.BackColor = Color.Transparent;
      this.picture.BackColor = Color.Transparent;

      this.picture.Image = image;
      this.picture.Size = image.Size;
      
      // Centers the picture in the space above the label, clamped to 0 when the picture is too
      // large. For example, with size 48x48, label 17 and a 16x16 image, top = (48 - 17)/2 - 8 =
      // 15 - 8 = 7 and left = 24 - 8 = 16.
      int top = (size.Height - label.Height)/2 - picture.Height/2;
      if (top < 0) 
      {
        top = 0;
      }
      picture.Top = top;

      int left = size.Width/2 - picture.Width/2;
      if (left < 0)
      {
        left = 0;
      }
      picture.Left = left;

      panel.BackColor = Color.Transparent;
      panel.Size = size;
      panel.Top = 0;
      panel.Left = 0;
      panel.Controls.Add(label);
      panel.Controls.Add(picture);

      // Stored once so the Enabled setter adds and removes the same delegate instances.
      this.enter = new EventHandler(mouseEnter);
      this.leave = new EventHandler(mouseLeave);
      this.down = new MouseEventHandler(mouseDown);
      this.up = new MouseEventHandler(onClick);
      // The enabled field starts false, so this first assignment passes the equality guard and
      // attaches the mouse handlers.
      this.Enabled = true;

      this.Controls.Add(panel);
    }

    private void mouseEnter(object sender, System.EventArgs e)
    {
      this.BackColor = this.colorHover;
      this.mouseOver = true;
    }
    private void mouseLeave(object sender, System.EventArgs e)
    {
      this.BackColor = this.colorBase;
      this.mouseOver = false;
    }

    private void mouseDown(object sender, MouseEventArgs e)
    {
      this.BackColor = this.colorClick;
      // Pressing shifts the panel one pixel right and down; onClick moves it back on release.
      this.panel.Left += 1;
      this.panel.Top += 1;
    }

    /// <summary>
    /// Runs on mouse up from any of the three children, restores the hover color and position, and
    /// raises this control's Click through base.OnClick; derived buttons can override it.
    /// </summary>
    protected virtual void onClick(object sender, MouseEventArgs e)
    {
      this.BackColor = this.colorHover;
      this.panel.Left -= 1;
      this.panel.Top -= 1;
      base.OnClick(e);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      // The border shows only while the pointer is over the button; the BackColor change in the
      // enter and leave handlers triggers the repaint that draws or clears it.
      if (mouseOver)
      {
        using Pen pen = new Pen(colorBorder);
        e.Graphics.DrawRectangle(pen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
      }
      base.OnPaint(e);
    }

    #endregion

    #region Public Properties
    /// <summary>
    /// A tool tip to display when the user hovers over this button.
    /// </summary>
    public string ToolTip
    {
      get
      {
        // Returns an empty string until a tooltip has been set.
        if (toolTip == null)
        {
          return "";
        }
        return this.toolTipText;
      }
      set
      {
        // The text is set on all three child controls because they cover the button surface and
        // receive the hover. The old tooltip is disposed, which takes its text off them.
        this.toolTip?.Dispose();
        this.toolTip = new ToolTip();
        this.toolTip.ShowAlways = true;
        this.toolTipText = value;
        this.toolTip.SetToolTip(panel, this.toolTipText);
        this.toolTip.SetToolTip(picture, this.toolTipText);
        this.toolTip.SetToolTip(label, this.toolTipText);
      }
    }

    /// <summary>
    /// Clicking the enabled button causes the event handler to be invoked.
    /// </summary>
    new public bool Enabled
    {
      get
      {
        return this.enabled;
      }
      set
      {
        // Setting the current state again attaches no second set of handlers.
        if (value == this.enabled)
          return;
        this.enabled = value;
        if (value)
        {
          picture.Image = enabledImage;
          label.Enabled = true;
          //Attach events
          picture.MouseEnter += enter;
          label.MouseEnter += enter;
          panel.MouseEnter += enter;

          picture.MouseLeave += leave;
          label.MouseLeave += leave;
          panel.MouseLeave += leave;

          picture.MouseDown += down;
          label.MouseDown += down;
          panel.MouseDown += down;

          picture.MouseUp += up;
          label.MouseUp += up;
          panel.MouseUp += up; 
        }
        else
        {
          picture.Image = disabledImage;
          label.Enabled = false;
          //Detach events
          picture.MouseEnter -= enter;
          label.MouseEnter -= enter;
          panel.MouseEnter -=enter;

          picture.MouseLeave -= leave;
          label.MouseLeave -= leave;
          panel.MouseLeave -= leave;

          picture.MouseDown -= down;
          label.MouseDown -= down;
          panel.MouseDown -= down;

          picture.MouseUp -= up;
          label.MouseUp -= up;
          panel.MouseUp -= up;
        }
      }
    }
    #endregion

    #region Private Methods

    private static Bitmap MakeDisabledImage(Bitmap source)
    {
      // Reads and writes pixel by pixel, so the cost grows with image area; the constructor calls
      // it once per button.
      Bitmap bm = new Bitmap(source.Width, source.Height);

      for (int y = 0; y < bm.Height; ++y)
      {
        for (int x = 0; x < bm.Width; ++x)
        {
          Color col = source.GetPixel(x,y);
          // Standard luminance weights turn the pixel gray, then 50 is added to lighten it,
          // clamped at 255. For example, pure red (255, 0, 0) gives 76 + 50 = 126, and white gives
          // 305, clamped to 255. Alpha is kept, so transparent areas stay transparent.
          int lum = (int)(col.R * 0.3 + col.G * 0.59 + col.B * 0.11);
          lum += 50;
          if (lum > 255)
          {
            lum = 255;
          }

          bm.SetPixel(x, y, Color.FromArgb(col.A, lum, lum, lum));
        }
      }

      return bm;
    }

    #endregion
  }
  #region ToolBarButtonSmall

  /// <summary>
  /// A picture-only variant: the caption is empty and hidden.
  /// </summary>
  public class ToolBarButtonSmall : ToolBarButton
  {
    public ToolBarButtonSmall(Image image, Size size)
      : base("", image, size)
    {

      this.label.Visible = false;
      // With the label hidden, the picture is re-centered over the full height. For example, with
      // height 24 and a 16-pixel image, the base set top to (24 - 17)/2 - 8 = -5, clamped to 0,
      // and this line moves it to 12 - 8 = 4.
      this.picture.Top = (this.Height / 2) - (picture.Height / 2);

    }
  }

  #endregion

}
