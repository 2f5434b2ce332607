/*
 * Serves as a user-control base for panels, holding a title, description, icon, log and user
 * authentication, and deciding from the user's level whether the panel is allowed. Derived panels
 * override OnUserChanged, which is called whenever the authentication raises UserChanged, and
 * OnDeSelected, which is called when SelectedPanel is set to false. Every set of
 * EnableSelectorControl raises EnableSelectorControlChanged with the new value, even when the
 * value is unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IXRANEX.Authentication;
using IXRANEX.Logging;

namespace IXRANEX.GUI
{
    public partial class PanelBase : UserControl
    {
        private bool selectedPanel;
        private ToolTip toolTip;
        private bool enableSelectorControl;

        public PanelBase()
            : this(new AuthenticationDummy(), null, "Default", "Perfom the default action") { }

        public PanelBase(UserAuthentication authentication, Log log, string title, string description)
        {
            InitializeComponent();
            UserAuthentication = authentication;
            Log = log;
            Title = title;
            Description = description;
            Icon = SystemIcons.Exclamation.ToBitmap();

            // InitializeComponent must run first because it creates components. The tool tip is
            // added to that container, so the designer's Dispose disposes it too.
            toolTip = new ToolTip(components);
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 500;
            toolTip.ShowAlways = true;
            // No handler can be attached yet, so the event finds no subscribers here. An override
            // of OnEnableSelectorControlChanged in a derived class still runs, before that class's
            // constructor body.
            EnableSelectorControl = true;

            if (UserAuthentication != null)
            {
                this.UserAuthentication.UserChanged += new EventHandler(m_UserAuth_UserChanged);
            }
        }

        public override string ToString()
        {
            return Title;
        }

        public string Title { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// Specifies user level which is required to execute this command.
        /// </summary>
        public int RequiredUserLevel { get; set; }

        /// <summary>
        /// Gets a value indicating whether execution of this command is currently allowed.
        /// </summary>
        public virtual bool Allowed
        {
            get
            {
                // A null authentication allows everything. Example: UserLevel 2 with
                // RequiredUserLevel 3 gives false, and RequiredUserLevel starts at 0.
                if (UserAuthentication == null || UserAuthentication.UserLevel >= RequiredUserLevel)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public System.Drawing.Image Icon { get; set; }

        public Log Log { get; private set; }

        public UserAuthentication UserAuthentication { get; private set; }

        protected virtual void OnEnableSelectorControlChanged()
        {
            if (EnableSelectorControlChanged != null)
                EnableSelectorControlChanged(this, new EventArgs<bool>(EnableSelectorControl));
        }

        public event EventHandler<EventArgs<bool>> EnableSelectorControlChanged;
        public bool EnableSelectorControl
        {
            get
            {
                return enableSelectorControl;
            }
            set
            {
                enableSelectorControl = value;
                OnEnableSelectorControlChanged();
            }
        }

        public bool SelectedPanel
        {
            get { return selectedPanel; }
            // OnDeSelected runs on every set to false, even if the panel was already deselected;
            // setting true calls nothing.
            set { selectedPanel = value; if (!selectedPanel) OnDeSelected(); }
        }

        protected virtual void OnUserChanged()
        {
        }

        protected virtual void OnDeSelected()
        {
        }

        private void m_UserAuth_UserChanged(object sender, EventArgs e)
        {
            OnUserChanged();
        }
    }
}
