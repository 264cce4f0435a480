/*
 * Appends timestamped, level-tagged lines to one log file, by default Logger.log in a folder under
 * the local application data folder. Each public method prefixes the message with its category in
 * brackets and passes it to Write. Write drops entries below MinLevel, notifies the OnError
 * callback, then appends the line under a lock after making sure the folder exists. A file larger
 * than MaxBytes is emptied before the next append, so the log starts over rather than rotating.
 * File and callback exceptions are caught inside Write, so a logging failure does not reach the
 * caller.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace JalraTix.Tool
{
    internal static class Logger
    {
        /// <summary>
        /// Ordered by severity and compared numerically in Write, so a MinLevel of Warning lets
        /// only Warning and Error through.
        /// </summary>
        internal enum LogLevel { Debug = 0, Info = 1, Warning = 2, Error = 3 }

        private static readonly object _gate = new object();

        /// <summary>
        /// 5 MiB, that is 5,242,880 bytes.
        /// </summary>
        internal const long MaxBytes = 5L * 1024 * 1024;   

        public static LogLevel MinLevel { get; set; } = LogLevel.Warning;

        /// <summary>
        /// Called as (message, exception, category) for every entry that passes the level filter,
        /// not only for errors; the exception argument is null except from Error(string,
        /// Exception).
        /// </summary>
        public static Action<string, Exception, string> OnError { get; set; }

        public static string LogPath { get; set; } = ComputeDefaultPath();

        private static string ComputeDefaultPath()
        {
            try
            {
                string dir = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "BricsNetUtils");
                return Path.Combine(dir, "Logger.log");
            }
            catch { return null; }
        }

        public static void Error(string category, string message)
            => Write(LogLevel.Error, category, "[" + category + "] " + message, null);

        public static void Error(string category, Exception ex)
            => Write(LogLevel.Error, category,
                     "[" + category + "] " + (ex == null ? "(null exception)" : ex.Message),
                     ex);

        public static void Warning(string category, string message)
            => Write(LogLevel.Warning, category, "[" + category + "] " + message, null);

        public static void Info(string category, string message)
            => Write(LogLevel.Info, category, "[" + category + "] " + message, null);

        /// <summary>
        /// Calls are removed at compile time unless the caller is built with DEBUG defined, and
        /// even then they need MinLevel set to Debug to be written.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Debug(string category, string message)
            => Write(LogLevel.Debug, category, "[" + category + "] " + message, null);

        private static void Write(LogLevel level, string category, string message, Exception ex)
        {
            if (level < MinLevel) return;

            string line = Format(level, category, message, ex);

            if (OnError != null)
            {
                try { OnError(message, ex, category); }
                catch { }
            }

            // A null or empty LogPath falls back to the default path; if that also yields nothing,
            // the entry reaches only OnError.
            string path = string.IsNullOrEmpty(LogPath) ? ComputeDefaultPath() : LogPath;
            if (string.IsNullOrEmpty(path)) return;

            lock (_gate)
            {
                try
                {
                    EnsureDirectory();
                    // Checked before every append, so a 6 MB file is wiped and then holds just
                    // this new line.
                    TruncateIfOversized();
                    File.AppendAllText(path, line + Environment.NewLine);
                }
                catch { }
            }
        }

        private static string Format(LogLevel level, string category, string message, Exception ex)
        {
            // Info is the fallback label; category and exception are not added here because the
            // message already carries the category prefix.
            string sev = "INFO";
            switch (level)
            {
                case LogLevel.Debug:   sev = "DEBUG"; break;
                case LogLevel.Warning: sev = "WARN";  break;
                case LogLevel.Error:   sev = "ERROR"; break;
            }
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + sev + "] " + message;
        }

        private static void EnsureDirectory()
        {
            if (LogPath == null) return;
            string dir = Path.GetDirectoryName(LogPath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        }

        private static void TruncateIfOversized()
        {
            if (LogPath == null) return;
            try
            {
                var fi = new FileInfo(LogPath);
                if (fi.Exists && fi.Length > MaxBytes)
                    File.WriteAllText(LogPath, "");
            }
            catch { }
        }
    }
}
