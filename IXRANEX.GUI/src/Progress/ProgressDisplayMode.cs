namespace IXRANEX.Progress
{
    /// <summary>
    /// How a status strip shows progress.
    /// </summary>
    public enum ProgressDisplayMode
    {
        /// <summary>
        /// One progress bar and stop button for each thread.
        /// </summary>
        Threaded,

        /// <summary>
        /// One shared progress bar and stop button.
        /// </summary>
        Single
    }
}
