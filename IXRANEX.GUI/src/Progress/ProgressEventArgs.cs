using System;

namespace IXRANEX.Progress
{
    /// <summary>
    /// The state of a running operation; a progress display sets Cancel when the user stops it.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(string message, int steps, int completed)
        {
            Message = message;
            Steps = steps;
            Completed = completed;
        }

        public int Steps { get; set; }

        public int Completed { get; set; }

        public string Message { get; set; }

        public bool Cancel { get; set; }
    }
}
