/*
 * Builds a strip of selector buttons, one per panel in the inherited panel list, each wrapped in a
 * padded Panel docked left when horizontal or top when vertical. CreateList creates the buttons,
 * records each wrapper in m_ButtonPanels keyed by its PanelBase, and subscribes to each panel's
 * EnableSelectorControlChanged. DeleteList undoes both, so it must run before CreateList is called
 * again. UpdateList and the enable-change handler look up wrappers in that dictionary to show,
 * hide, enable or disable them, moving to the UI thread when needed. A click passes the button's
 * tagged PanelBase to SelectPanel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IXRANEX.GUI {
    /// <summary>
    /// Summary description for PanelSelectorButtons.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.Button))]
    public class PanelSelectorButtons : PanelSelectorControl {
        protected System.Windows.Forms.ToolTip toolTip;
        protected bool selected;
        private System.ComponentModel.Container components;
        /// <summary>
        /// These flags are read when the buttons are built, so changing ShowIcons or Horizontal
        /// after CreateList only affects the next rebuild, apart from UpdateList also reading
        /// horizontal.
        /// </summary>
        protected bool showIcons = true;
        protected bool horizontal = true;
        /// <summary>
        /// Maps each panel to the wrapper Panel that holds its button; Dictionary.Add throws for a
        /// panel already present, so a second CreateList without DeleteList fails.
        /// </summary>
        protected Dictionary<PanelBase, Panel> m_ButtonPanels = new Dictionary<PanelBase, Panel>();
        /// <summary>
        /// Width of the Button
        /// </summary>
        public int ButtonWidth { get; set; } = 87;
        /// <summary>
        /// Row height used only by the vertical layout; the horizontal layout uses ButtonWidth
        /// instead.
        /// </summary>
        protected int _buttonHeight = 60;

        public PanelSelectorButtons() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Tooltips appear after 1000 ms, stay for 5000 ms, reappear 500 ms after moving
            // between buttons, and show even when the form is inactive.
            toolTip = new ToolTip();
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 500;
            toolTip.ShowAlways = true;
        }

        public bool ShowIcons {
            get { return showIcons; }
            set { showIcons = value; }
        }

        public bool Horizontal {
            get { return horizontal; }
            set { horizontal = value; }
        }

        public int ButtonHeight {
            get { return _buttonHeight; }
            set { _buttonHeight = value; }
        }

        public override void DeleteList() {
            // Remove all the buttons
            foreach (KeyValuePair<PanelBase, Panel> entry in m_ButtonPanels) {
                // Unsubscribing stops the panels from calling back into this control for wrappers
                // that are about to be disposed.
                entry.Key.EnableSelectorControlChanged -= Panel_EnableSelectorControlChanged;
                // Disposing the wrapper Panel also disposes the button it contains.
                entry.Value.Dispose();
            }
            m_ButtonPanels.Clear();
            Controls.Clear();
        }


        public override void CreateList(PanelList panellist) {
            foreach (PanelBase panel in m_PanelList.Panels) {
                Button button = new Button();
                // Tag carries the PanelBase so that Button_Click can recover which panel was
                // clicked.
                button.Tag = panel;
                button.Text = panel.Title;
                button.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                // The button fills its wrapper, so the wrapper's size and its DockPadding of 2 set
                // the visible button size and the gap between buttons.
                button.Dock = DockStyle.Fill;

                Panel pnlButton = new Panel();
                pnlButton.Controls.Add(button);

                if (horizontal) {
                    // Use default per-button width
                    pnlButton.Width = ButtonWidth;
                    // Dock panels to left side
                    pnlButton.Dock = DockStyle.Left;
                } else {
                    pnlButton.Height = _buttonHeight;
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
                panel.EnableSelectorControlChanged += Panel_EnableSelectorControlChanged;
            }
        }

        protected void Panel_EnableSelectorControlChanged(object o, EventArgs<bool> e) {
            // The event may fire on another thread; Invoke runs the update synchronously on the
            // control's UI thread. A sender that is not in m_ButtonPanels throws
            // KeyNotFoundException.
            if (this.InvokeRequired) {
                this.Invoke((MethodInvoker)(() => {
                    m_ButtonPanels[o as PanelBase].Enabled = e.Value;
                }));
            } else {
                m_ButtonPanels[o as PanelBase].Enabled = e.Value;
            }
        }

        public override void UpdateList() {
            if (this.InvokeRequired) {
                // Re-enters this method on the UI thread, where InvokeRequired is false.
                this.Invoke((MethodInvoker)UpdateList);
            } else {
                // With no panel list nothing happens; otherwise every listed panel must already
                // have a wrapper from CreateList.
                if (m_PanelList != null) {
                    foreach (PanelBase panel in m_PanelList.Panels) {

                        //Hide or disable buttons
                        if (panel.Allowed) {
                            m_ButtonPanels[panel].Show();
                        } else {
                            m_ButtonPanels[panel].Hide();
                        }
                        if (panel.EnableSelectorControl) {
                            m_ButtonPanels[panel].Enabled = true;
                        } else {
                            m_ButtonPanels[panel].Enabled = false;
                        }

                        if (horizontal) {
                            // for some reason, hiding the buttons, moves them over to the left side
                            // so you can see all the buttons fail. this makes it work.
                            m_ButtonPanels[panel].SendToBack();
                        }

                    }
                }
            }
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
            // Tag was set to the PanelBase in CreateList; the casts fail if any other kind of
            // sender is wired to this handler.
            SelectPanel((PanelBase)((Button)sender).Tag);
        }
    }
}
