/*
 * A variant of the button selector that uses RadioButtons drawn as push buttons, so the selected
 * panel stays visibly pressed. CreateList builds each RadioButton inside its own padded Panel. It
 * records the wrapper in the inherited m_ButtonPanels and the RadioButton in buttons, both keyed
 * by PanelBase. DeleteList clears buttons before the base disposes the wrappers. Horizontal
 * buttons are sized from their measured text width, while vertical ones use a fixed 50-pixel
 * height and a larger font. Clicking a button, or calling SelectPanel directly, checks the
 * matching RadioButton before handing the panel to the base SelectPanel.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace IXRANEX.GUI {
    /// <summary>
    /// Summary description for PanelSelectorRadioButtons.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.Button))]
    public class PanelSelectorRadioButtons : PanelSelectorButtons {
        private const int MIN_BUTTON_WIDTH = 87;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Parallel to m_ButtonPanels, mapping each PanelBase to its RadioButton; Hashtable.Add
        /// throws on a duplicate panel, and looking up a missing key returns null.
        /// </summary>
        protected Hashtable buttons = new Hashtable();
        public PanelSelectorRadioButtons() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            toolTip = new System.Windows.Forms.ToolTip();
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 500;
            toolTip.ShowAlways = true;
        }

        public override bool SelectPanel(PanelBase panel) {
            // For a panel that CreateList did not add, this lookup gives null and setting Checked
            // then throws NullReferenceException.
            RadioButton button = (RadioButton)buttons[panel];
            button.Checked = true;
            return base.SelectPanel(panel);
        }

        public override void DeleteList() {
            buttons.Clear();
            base.DeleteList();
        }

        public override void CreateList(PanelList panellist) {
            foreach (PanelBase panel in m_PanelList.Panels) {
                RadioButton button = new RadioButton();
                Panel pnlButton = new Panel();
                pnlButton.Controls.Add(button);
                // Appearance.Button renders the radio button as a toggle button that stays pressed
                // while checked.
                button.Appearance = Appearance.Button;
                button.Tag = panel;
                button.Text = panel.Title;
                button.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                button.Dock = DockStyle.Fill;

                // Horizontal uses dynamic button width
                if (horizontal) {
                    // Calculate the size of the button string width
                    int wide = MeasureDisplayStringWidth(button.Text, button.Font) + 20;
                    // Don't allow smaller than the minimum size buttons
                    if (wide < MIN_BUTTON_WIDTH) {
                        pnlButton.Width = MIN_BUTTON_WIDTH;
                    } else {
                        pnlButton.Width = wide;
                    }

                    // Dock left to right allows each button to size itself
                    pnlButton.Dock = DockStyle.Left;
                } else {
                    button.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                    // Fixed height; ButtonHeight is not used by this layout.
                    pnlButton.Height = 50;
                    // Dock panels to top side
                    pnlButton.Dock = DockStyle.Top;
                }
                // Pad the panels a bit
                pnlButton.DockPadding.All = 2;

                // Show the icons if enabled.
                if (showIcons) {
                    button.Image = panel.Icon;
                    button.ImageAlign = ContentAlignment.BottomCenter;
                    button.TextAlign = ContentAlignment.TopCenter;
                }

                toolTip.SetToolTip(button, panel.Description);

                // Register to the click event.
                button.Click += Button_Click;

                // finally add the panels to us.
                this.Controls.Add(pnlButton);

                m_ButtonPanels.Add(panel, pnlButton);
                buttons.Add(panel, button);
                panel.EnableSelectorControlChanged += Panel_EnableSelectorControlChanged;
            }
        }

        public static int MeasureDisplayStringWidth(string text, Font font) {
            // A 1x1 bitmap supplies a Graphics object to measure against without drawing anything
            // on screen.
            System.Drawing.Bitmap objBitmap = new System.Drawing.Bitmap(1, 1);
            System.Drawing.Graphics objGraphics = System.Drawing.Graphics.FromImage(objBitmap);
            System.Drawing.StringFormat objStringFormat = new System.Drawing.StringFormat();
            System.Drawing.RectangleF rectF = new System.Drawing.RectangleF(0, 0, 1000, 1000);
            // A single range covers the whole text, so the one region returned bounds the full
            // string as laid out in the 1000 by 1000 box.
            System.Drawing.CharacterRange[] arrRange = { new System.Drawing.CharacterRange(0, text.Length) };

            objStringFormat.SetMeasurableCharacterRanges(arrRange);

            System.Drawing.Region[] arrRegion = objGraphics.MeasureCharacterRanges(text, font, rectF, objStringFormat);
            rectF = arrRegion[0].GetBounds(objGraphics);
            arrRegion[0].Dispose();
            objStringFormat.Dispose();
            objGraphics.Dispose();
            objBitmap.Dispose();

            // Adding 1 and truncating rounds the right edge up, for example 63.4 becomes 64.
            return (int)(rectF.Right + 1.0f);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.DockPadding.All = 5;
            this.Name = "VMPanelButtonControl";
            this.Size = new System.Drawing.Size(488, 116);
        }
        #endregion

        private void Button_Click(object sender, EventArgs e) {
            var checkedbutton = (RadioButton)sender;
            // Each RadioButton sits in its own wrapper Panel, so WinForms' automatic unchecking of
            // siblings in the same container does not apply; this loop unchecks the others by
            // hand.
            foreach (PanelBase panel in m_PanelList.Panels) {
                RadioButton button = (RadioButton)buttons[panel];
                if (button != checkedbutton) {
                    button.Checked = false;
                }
            }
            // SelectPanel checks this button again and then forwards the panel to the base
            // selection.
            SelectPanel((PanelBase)checkedbutton.Tag);
        }
    }
}
