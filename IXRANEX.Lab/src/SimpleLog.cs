using System;
using System.IO;
using System.Windows;
using IXRANEX.Diagnostics;

namespace IXRANEX.Lab
{
    /// <summary>
    /// Simple log used for logging messages and exceptions to disk.
    /// </summary>
    internal static class SimpleLog
    {
        /// <summary>
        /// Writes a message to the log file
        /// </summary>
        /// <param name="logFilename">Filename of the log file where the message should be appended</param>
        /// <param name="message">Message to store in the log file</param>
        internal static void LogMessage(string logFilename, string message)
        {
            // AppendText creates the file if it is absent and appends otherwise. It does not
            // create a missing directory.
            using (StreamWriter sw = File.AppendText(logFilename))
            {
                var dt = DateTime.Now;
                // The local time is used, zero-padded, so 9:05:07 is written as 09:05:07.
                var dtFormat = dt.Year.ToString() + "-" + dt.Month.ToString("d2") + "-" +
                               dt.Day.ToString("d2") + " " + dt.Hour.ToString("d2") + ":" + dt.Minute.ToString("d2") +
                               ":" + dt.Second.ToString("d2");

                // The dashed lines separate the entries, because many entries are appended to one
                // file.
                sw.WriteLine("----------------------------------------------------------------------------");
                sw.WriteLine("Message Date: " + dtFormat);
                sw.WriteLine("--------------------------------");
                sw.WriteLine(message);

                sw.WriteLine("----------------------------------------------------------------------------");
                sw.WriteLine();
            }
        }

        /// <summary>
        /// Writes an exception message to the log file
        /// </summary>
        /// <param name="logFilename">Filename of the log file where the exception should be appended</param>
        /// <param name="exp">Exception to store in the log file</param>
        public static void LogException(string logFilename, Exception exp)
        {
            using (StreamWriter sw = File.AppendText(logFilename))
            {
                var dt = DateTime.Now;
                var dtFormat = dt.Year.ToString() + "-" + dt.Month.ToString("d2") + "-" +
                               dt.Day.ToString("d2") + " " + dt.Hour.ToString("d2") + ":" + dt.Minute.ToString("d2") +
                               ":" + dt.Second.ToString("d2");

                sw.WriteLine("----------------------------------------------------------------------------");
                sw.WriteLine("Error Date: " + dtFormat);
                sw.WriteLine("--------------------------------");
                // The exception text is produced by ExceptionHelper rather than by the exception's
                // own ToString.
                sw.WriteLine(ExceptionHelper.ToString(exp));

                sw.WriteLine("----------------------------------------------------------------------------");
                sw.WriteLine();
            }
        }
    }
}
