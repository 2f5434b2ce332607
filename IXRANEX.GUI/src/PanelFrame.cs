using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IXRANEX.GUI
{
	/// <summary>
	/// Hosts the panels of a panel list.
	/// </summary>

	public class PanelFrame : System.Windows.Forms.UserControl
	{
        private PanelList m_PanelList; 

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PanelFrame()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        /// Swaps the hosted panel list. The old list's handler is detached first, so a list that
        /// calls back through ListChanged stays attached only once. Null removes the old panels and
        /// adds none.
        /// </summary>
        public void SetPanelList(PanelList panellist)
		{
			// remove previous panels..
			this.SuspendLayout();
            if (m_PanelList != null)
            {
                m_PanelList.ListChanged -= new EventHandler(m_PanelList_ListChanged);
                foreach (PanelBase p in m_PanelList.Panels)
                {
                    Controls.Remove(p);
                }
            }
            // add the new controls
            m_PanelList = panellist;

            if (m_PanelList != null)
                foreach (PanelBase p in m_PanelList.Panels)
                {
                    Controls.Add(p);
                    // Every panel fills the frame and starts hidden. The first allowed panel is
                    // selected afterwards, and again on every ListChanged, so the selection resets
                    // to it. A list with no allowed panel selects nothing but is still watched.
                    p.Dock = DockStyle.Fill;
                    p.Hide();
                }

            if (m_PanelList != null)
            {
                PanelBase[] allowed = m_PanelList.AllowedPanels;
                if (allowed.Length > 0)
                {
                    m_PanelList.SelectPanel(allowed[0]);
                }
                m_PanelList.ListChanged += new EventHandler(m_PanelList_ListChanged);
            }
			this.ResumeLayout();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// VMPanelFrame
			// 
            this.Name = "VMPanelFrame";
            this.Size = new System.Drawing.Size(504, 376);
            this.Load += new System.EventHandler(this.VMPanelFrame_Load);
        }
		#endregion

        private void VMPanelFrame_Load(object sender, EventArgs e)
        {

        }

        // handles the panel list's ListChanged event..
        void m_PanelList_ListChanged(object sender, EventArgs args)
        {
            // Rebuilds with the same list: its panels are removed and added again.
            SetPanelList((PanelList)sender);
        }
	}
}
