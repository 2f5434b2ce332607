using System;
using System.Windows.Forms;

namespace IXRANEX.GUI
{
    /// <summary>
    /// A control that lets the user pick a panel of a PanelList. The list is built again when the
    /// panel list changes, and updated when the user changes.
    /// </summary>
    public abstract class PanelSelectorControl : UserControl
    {
        protected PanelList m_PanelList;

        /// <summary>
        /// Shows the panels of <paramref name="panellist"/>.
        /// </summary>
        public void SetPanelList(PanelList panellist)
        {
            if (m_PanelList != null)
            {
                m_PanelList.ListChanged -= PanelList_ListChanged;
                if (m_PanelList.UserAuthentication != null)
                    m_PanelList.UserAuthentication.UserChanged -= UserAuthentication_UserChanged;
            }
            m_PanelList = panellist;
            if (m_PanelList != null)
            {
                m_PanelList.ListChanged += PanelList_ListChanged;
                if (m_PanelList.UserAuthentication != null)
                    m_PanelList.UserAuthentication.UserChanged += UserAuthentication_UserChanged;
            }
            RebuildList();
        }

        /// <summary>
        /// Selects the panel through the panel list.
        /// </summary>
        public virtual bool SelectPanel(PanelBase panel)
        {
            return m_PanelList != null && m_PanelList.SelectPanel(panel);
        }

        public abstract void CreateList(PanelList panellist);

        public abstract void DeleteList();

        public abstract void UpdateList();

        private void RebuildList()
        {
            DeleteList();
            if (m_PanelList != null)
            {
                CreateList(m_PanelList);
                UpdateList();
            }
        }

        private void PanelList_ListChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
                Invoke((MethodInvoker)RebuildList);
            else
                RebuildList();
        }

        private void UserAuthentication_UserChanged(object sender, EventArgs e)
        {
            UpdateList();
        }
    }
}
