using System;

namespace IXRANEX.Progress
{
    /// <summary>
    /// The application's shared progress: Update raises ProgressUpdated, to which a display such
    /// as ThreadedStatusStrip.ProgressUpdate is attached.
    /// </summary>
    public static class Progress
    {
        public static event EventHandler<ProgressEventArgs> ProgressUpdated;

        /// <summary>
        /// Reports progress; returns true when a display asked to cancel.
        /// </summary>
        public static bool Update(string message, int steps, int completed)
        {
            var args = new ProgressEventArgs(message, steps, completed);
            var handler = ProgressUpdated;
            if (handler != null)
            {
                handler(null, args);
            }
            return args.Cancel;
        }
    }
}
