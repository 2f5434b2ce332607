using System;
using System.Windows.Forms;
using System.Drawing;

namespace IXRANEX.GUI {
    /// <summary>
    /// Progress bar that draws a centred text and a right-aligned text.
    /// </summary>
    public class ProgressBarWithText : ProgressBar {
        /// <summary>
        /// Text to right of the progress bar
        /// </summary>
        public string RightText { get; set; }
        //
        // Constructor for the ProgressBarWithText control.
        //
        public ProgressBarWithText() {
            // If visual styles are enabled on the OS, 
            // apply one to display the ProgressBar with a 3-D effect.
            if (Application.RenderWithVisualStyles) {
                // UserPaint makes OnPaint draw the bar and text. ProgressBarRenderer needs visual
                // styles, so without them the native bar is drawn and no text appears.
                this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            }
            // initialize text
            Text = "";
        }

        protected override void OnPaint(PaintEventArgs e) {
            Rectangle baseRect = ClientRectangle;
            Graphics grfx = e.Graphics;

            // Draw the progress bar base and the progress indicator
            ProgressBarRenderer.DrawHorizontalBar(grfx, baseRect);

            // Now draw the blocks of the progress indicator.
            // The progress bar renderer makes the blocks 12 pixels wide,
            // each one separated from the other by 2 pixels.
            baseRect.Inflate(-3, -3);
            if (Value > 0) {
                // Width is proportional to Value, with Minimum taken as 0. Value 25, Maximum 100
                // and an inner width of 200 give 50 px.
                Rectangle progressRect = new Rectangle(baseRect.X, baseRect.Y,
                    (int)Math.Round(((float)Value / Maximum) * baseRect.Width),
                    baseRect.Height);
                ProgressBarRenderer.DrawHorizontalChunks(grfx, progressRect);
            }

            using (Font font = new Font("Arial", 8.25f, FontStyle.Regular)) {
                SizeF textSz = grfx.MeasureString(Text, font);
                // draw centred text
                grfx.DrawString(Text, font, Brushes.Black,
                    new PointF(Width / 2 - textSz.Width / 2, Height / 2 - 7));

                textSz = grfx.MeasureString(RightText, font);

                // draw right text
                grfx.DrawString(RightText, font, Brushes.Black,
                    new PointF(Width - textSz.Width - 5, Height / 2 - 7));
            }
        }
    }

}
