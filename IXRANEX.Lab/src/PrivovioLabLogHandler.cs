using System;
using System.IO;

namespace IXRANEX.Lab
{
    /// <summary>
    /// Methods for logging messages and exceptions to disk.
    /// Standard path is: LogFolder/LogName_YYYYMMDD.log
    /// </summary>
    public static class PrivovioLabLogHandler
    {
        /// <summary>
        /// Writes a message to a log file with date time at the end of the filename.
        /// </summary>
        /// <param name="logNamePrefix">Filename prefix for the log file, _YYYYMMDD_H.M.S.log is appended to the name</param>
        /// <param name="msg">Message that is written into the log file</param>
        public static void LogMessage(string logNamePrefix, string msg)
        {
            // Hour, minute and second are not zero-padded. For example, a message logged at
            // 9:05:07 goes to "prefix_YYYYMMDD_9.5.7.log", so each second gives a separate file.
            var dt = DateTime.Now;
            var dtFormatLong = string.Format("{0}{1}{2}_{3}.{4}.{5}", 
                dt.Year.ToString(), 
                dt.Month.ToString("d2"), 
                dt.Day.ToString("d2"), 
                dt.Hour, 
                dt.Minute, 
                dt.Second);

            // No exception is caught here, unlike LogException. Write failures reach the caller.
            SimpleLog.LogMessage(Path.Combine(PrivovioLabFolders.LogFolder, $"{logNamePrefix}_{dtFormatLong}.log"), msg);
        }

        /// <summary>
        /// Writes an exception to a log file with date time at the end of the filename.
        /// </summary>
        /// <returns>True if success, False if the exception could not be logged</returns>
        /// <param name="logNamePrefix">Filename prefix for the log file, _YYYYMMDD.log is appended to the name</param>
        /// <param name="ex">Exception that is written into the log file</param>
        public static bool LogException(string logNamePrefix, Exception ex)
        {
            var dt = DateTime.Now;
            // Only the day goes into the name, so all exceptions with the same prefix on one day
            // are appended to one file.
            var dtFormat = dt.Year.ToString() + dt.Month.ToString("d2") + dt.Day.ToString("d2");
            
            // Only IO and access errors are turned into a false return. DirectoryNotFoundException
            // is an IOException, so a missing log folder also returns false. Any other exception
            // propagates to the caller.
            try
            {
                SimpleLog.LogException(Path.Combine(PrivovioLabFolders.LogFolder, $"{logNamePrefix}_{dtFormat}.log"), ex);
                return true;
            }
            catch (IOException e)
            {
                // The console is the only fallback when the log file cannot be written. Both
                // exceptions are printed in full.
                Console.WriteLine($"Unable to write exception to error log:\n{ex}\nReason:\n{e}");
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                Console.WriteLine($"Unable to write exception to error log:\n{ex}\nReason:\n{e}");
                return false;
            }
        }
        
        /// <summary>
        /// Writes an exception to the error log file with date time at the end of the filename.
        /// </summary>
        /// <returns>True if success, False if the exception could not be logged</returns>
        /// <param name="ex">Exception that is written into the log file</param>
        public static bool LogExceptionToErrorLog(Exception ex)
        {
            // The prefixes below decide the file names on disk. Changing one splits that log
            // across two file names.
            return LogException("ErrorLog", ex);
        }

        /// <summary>
        /// Writes an exception to the image load error log file with date time at the end of the filename.
        /// </summary>
        /// <returns>True if success, False if the exception could not be logged</returns>
        /// <param name="ex">Exception that is written into the log file</param>
        public static bool LogExceptionToImageLoadErrorLog(Exception ex)
        {
            return LogException("ImageLoadErrorLog", ex);
        }
        /// <summary>
        /// Writes an exception to the image save error log file with date time at the end of the filename.
        /// </summary>
        /// <returns>True if success, False if the exception could not be logged</returns>
        /// <param name="ex">Exception that is written into the log file</param>
        public static bool LogExceptionToImageSaveErrorLog(Exception ex)
        {
            return LogException("ImageSaveErrorLog", ex);
        }
        
        /// <summary>
        /// Writes an exception to the session recipe error log file with date time at the end of the filename.
        /// </summary>
        /// <returns>True if success, False if the exception could not be logged</returns>
        /// <param name="ex">Exception that is written into the log file</param>
        public static bool LogExceptionToSessionRecipeLoadScriptErrorLog(Exception ex)
        {
            return LogException("SessionRecipeLoadScriptErrorLog", ex);
        }
        
        /// <summary>
        /// Writes an exception to the plugin error log file with date time at the end of the filename.
        /// </summary>
        /// <returns>True if success, False if the exception could not be logged</returns>
        /// <param name="ex">Exception that is written into the log file</param>
        public static bool LogExceptionToPluginErrorLog(Exception ex)
        {
            // This file shares its prefix with LogMessageToPluginErrorLog. The message files
            // differ because they carry a time suffix as well as the date.
            return LogException("PluginErrorLog", ex);
        }
        
        /// <summary>
        /// Writes an message to the plugin error log file with date time at the end of the filename.
        /// </summary>
        /// <param name="msg">messag that is written into the log file</param>
        public static void LogMessageToPluginErrorLog(string msg)
        {
            LogMessage("PluginErrorLog", msg);
        }

        /// <summary>
        /// Writes an exception to the SessionRecipeLoad error log file with date time at the end of the filename.
        /// </summary>
        /// <returns>True if success, False if the exception could not be logged</returns>
        /// <param name="ex">Exception that is written into the log file</param>
        public static bool LogExceptionToSessionRecipeLoadErrorLog(Exception ex)
        {
            return LogException("SessionRecipeLoadErrorLog", ex);
        }
        
        /// <summary>
        /// Writes an exception to the CDT error log file with date time at the end of the filename.
        /// </summary>
        /// <returns>True if success, False if the exception could not be logged</returns>
        /// <param name="ex">Exception that is written into the log file</param>
        public static bool LogExceptionToCDTErrorLog(Exception ex)
        {
            return LogException("CDTErrorLog", ex);
        }

        /// <summary>
        /// Writes an exception to the SessionRun error log file with date time at the end of the filename.
        /// </summary>
        /// <returns>True if success, False if the exception could not be logged</returns>
        /// <param name="ex">Exception that is written into the log file</param>
        public static bool LogExceptionToSessionRunErrorLog(Exception ex)
        {
            return LogException("SessionRunErrorLog", ex);
        }

        /// <summary>
        /// Writes an exception to the SessionModelBuilder error log file with date time at the end of the filename.
        /// </summary>
        /// <returns>True if success, False if the exception could not be logged</returns>
        /// <param name="ex">Exception that is written into the log file</param>
        public static bool LogExceptionToSessionModelBuilderErrorLog(Exception ex)
        {
            return LogException("SessionModelBuilderErrorLog", ex);
        }
    }
}
