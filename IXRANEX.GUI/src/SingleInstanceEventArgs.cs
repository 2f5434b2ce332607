/*
 * Carries command-line arguments and a new-instance flag as serializable event data.
 */
using System;
namespace IXRANEX.GUI {
    [Serializable]
    public class SingleInstanceEventArgs : EventArgs {
        public string[] strArgs;
        public bool bNewInstance;
        public SingleInstanceEventArgs(string[] strNewArgs, bool NewInst) {
            strArgs = strNewArgs;
            bNewInstance = NewInst;
        }
    }
}
