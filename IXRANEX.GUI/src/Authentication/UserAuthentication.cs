using System;

namespace IXRANEX.Authentication
{
    /// <summary>
    /// The signed-in user, as far as the panels need it: a level, and an event when the user
    /// changes.
    /// </summary>
    public abstract class UserAuthentication
    {
        public abstract int UserLevel { get; }

        public event EventHandler UserChanged;

        protected virtual void OnUserChanged()
        {
            var handler = UserChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
