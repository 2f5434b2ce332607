/*
 * Keeps panels in the order they were added, tracks at most one active panel, and switches which
 * one is shown and flagged as selected. Every selection goes through SelectPanel(PanelBase), which
 * hides and deselects the previous panel before showing the new one and raising PanelSelected.
 * When the user changes, an active panel that is no longer allowed is replaced by the first
 * allowed panel, or cleared if none is.
 */
using System;
using System.Collections.Generic;
using IXRANEX.Authentication;

namespace IXRANEX.GUI
{
    public class PanelList
    {
        List<PanelBase> m_Panels = new List<PanelBase>();
        UserAuthentication m_UserAuthentication;
        PanelBase m_ActivePanel;

        public event EventHandler ListChanged;
        public event EventHandler<EventArgs<PanelBase>> PanelSelected;
        /// <summary>
        /// A null authentication is accepted; then user changes are not handled and
        /// UserAuthentication returns null.
        /// </summary>
        public PanelList(UserAuthentication authentication)
        {
            if (authentication != null)
            {
                m_UserAuthentication = authentication;
                m_UserAuthentication.UserChanged += m_UserAuth_UserChanged;
            }
        }

        /// <summary>
        /// Returns false for a panel already in the list, so each panel appears once; ListChanged
        /// fires only when a panel is added.
        /// </summary>
        public bool AddPanel(PanelBase panel)
        {
            if (m_Panels.Contains(panel))
                return false;

            m_Panels.Add(panel);
            if (m_Panels.Contains(panel))
            {
                if (ListChanged != null)
                    ListChanged(this, EventArgs.Empty);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Built fresh on each read from the panels' current Allowed values, kept in add order.
        /// </summary>
        public PanelBase[] AllowedPanels
        {
            get
            {
                List<PanelBase> allowed = new List<PanelBase>();
                foreach (PanelBase panel in m_Panels)
                {
                    if (panel.Allowed)
                        allowed.Add(panel);
                }
                return allowed.ToArray();
            }
        }
        /// <summary>
        /// Accepts indexes 0 to Count-1; with 3 panels, 3 or -1 returns false and changes nothing.
        /// </summary>
        public bool SelectPanel(int panelnum)
        {
            if (panelnum >= m_Panels.Count)
                return false;
            if (panelnum < 0)
                return false;
            
            if (m_ActivePanel != null)
                m_ActivePanel.Hide();            

            return SelectPanel(m_Panels[panelnum]);            
        }

        /// <summary>
        /// A panel not in the list is refused; reselecting the active panel hides and shows it
        /// again and still raises PanelSelected.
        /// </summary>
        public bool SelectPanel(PanelBase panel)
        {
            if (!m_Panels.Contains(panel))
                return false;

            if (m_ActivePanel != null)
            {
                m_ActivePanel.SelectedPanel = false;
                m_ActivePanel.Hide();
            }
            m_ActivePanel = panel;

            if (m_ActivePanel != null)
            {
                m_ActivePanel.Show();
                m_ActivePanel.SelectedPanel = true;
            }

            OnPanelSelected(panel);
            return true;            
        }

        public int Count
        {
            get { return m_Panels.Count; }
        }

        public PanelBase[] Panels
        {
            get { return m_Panels.ToArray(); }
        }

        public UserAuthentication UserAuthentication
        {
            get { return m_UserAuthentication; }
        }
        public PanelBase ActivePanel
        {
            get { return m_ActivePanel; }
        }

        private void m_UserAuth_UserChanged(object sender, EventArgs args)
        {
            if (m_ActivePanel != null)
            {
                // The event may arrive on another thread, so the handler reruns itself on the
                // active panel's UI thread and stops here.
                if (m_ActivePanel.InvokeRequired)
                {
                    m_ActivePanel.Invoke(new EventHandler(m_UserAuth_UserChanged), sender, args);
                    return;
                }

                if (!m_ActivePanel.Allowed)
                {
                    PanelBase[] allowed = AllowedPanels;

                    // Falls back to the first allowed panel in add order; with none, the active
                    // panel is hidden and cleared without raising PanelSelected.
                    if (allowed.Length > 0)
                        SelectPanel(allowed[0]);
                    else
                    {
                        m_ActivePanel.SelectedPanel = false;
                        m_ActivePanel.Hide();
                        m_ActivePanel = null;
                    }
                }
            }
        }

        private void OnPanelSelected(PanelBase panel)
        {
            if (PanelSelected != null)
                PanelSelected(this, new EventArgs<PanelBase>(panel));
        }
    }
}
