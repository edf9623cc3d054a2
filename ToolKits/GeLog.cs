using System;
using System.IO;
using System.Threading;

namespace Quabelix.ToolKits
{
    /// <summary>
    /// The program's log: every call appends one line (time, thread, level, text) to
    /// Quabelix.log beside the program. Callers come from the UI and from timer threads,
    /// so writing is serialised by a lock.
    /// </summary>
    public static class GeLog
    {
        public enum LogLevels
        {
            MustBeRecordedIndentityLog,
            KeyDebugLog,
            CommonDebugLog,
            PredefinedError,
            FatalError
        }

        /// <summary>
        /// When true, callers dump their extra KeyDebugLog lines (slave tables and the like).
        /// </summary>
        public static bool check_log_by_Wu = false;

        /// <summary>
        /// Full path of the log file.
        /// </summary>
        public static string LogFilePath = Path.Combine(AppContext.BaseDirectory, "Quabelix.log");

        private static readonly object logLock = new object();

        #region 写log
        public static void _LogLog(string text)
        {
            _LogLog(text, LogLevels.CommonDebugLog);
        }

        public static void _LogLog(string text, LogLevels level)
        {
            string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff")
                + " [" + Thread.CurrentThread.ManagedThreadId.ToString() + "] "
                + level.ToString() + " : " + text;
            lock (logLock)
            {
                try
                {
                    File.AppendAllText(LogFilePath, line + Environment.NewLine);
                }
                catch (Exception)
                {
                    // a log that cannot be written must not stop the program
                }
            }
        }

        public static void _LogLog(Exception ex)
        {
            _LogLog(ex == null ? "null exception" : ex.ToString(), LogLevels.FatalError);
        }
        #endregion
    }
}
