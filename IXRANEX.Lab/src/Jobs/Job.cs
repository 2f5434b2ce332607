using System;
using System.Threading.Tasks;
using IXRANEX.Lab;

namespace IXRANEX.Jobs
{
    /// <summary>
    /// Work run in the background.
    /// </summary>
    public static class Job
    {
        /// <summary>
        /// Runs the action on the thread pool; an exception it throws goes to the error log, so
        /// it stops no other job.
        /// </summary>
        public static Task Run(Action action)
        {
            return Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    PrivovioLabLogHandler.LogExceptionToErrorLog(ex);
                }
            });
        }
    }
}
