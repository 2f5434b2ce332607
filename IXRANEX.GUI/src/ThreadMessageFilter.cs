using System;
using System.Security.Permissions;
using System.Windows.Forms;
namespace IXRANEX.GUI {
    /// <summary>
    /// Brings the owner form forward when a WM_SHOWWINDOW thread message arrives. It acts only once
    /// it has been added with Application.AddMessageFilter.
    /// </summary>
    public class ThreadMessageFilter : IMessageFilter {
        private const int WM_SHOWWINDOW = 0x018;
        //Constructor for the IMessage filter to listen to
        public ThreadMessageFilter(Form owner) {
            this.owner = owner;
        }
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, UnmanagedCode = true)]
        bool IMessageFilter.PreFilterMessage(ref Message m) {
            //Filter all the window messages for a special one
            //A NULL window indicates a thread message
            if (m.HWnd != IntPtr.Zero) {
                return false;
            }

            if (m.Msg == WM_SHOWWINDOW) {				//Show the owner form
                try {
                    owner.Show();
                    if (owner.WindowState == FormWindowState.Minimized) {
                        owner.WindowState = FormWindowState.Normal;
                    }

                    // Returning true stops the message from being dispatched any further.
                    return true;
                } catch (Exception) {
                }				//We do not want to die because of an exception
            }
            // After an exception the message is also passed on unhandled.
            return false;

        }

        private Form owner;
    }
}
