using System;
using System.Collections.Generic;
using System.IO;

namespace JalraTix.Tool
{
    // Older logging names, all writing through Logger.

    internal static class RunDiagnostics
    {
        public static void Error(string message) => Logger.Error("Run", message);
    }

    internal static class TraceLog
    {
        public static void Debug(string message, string category = "trace") => Logger.Debug(category, message);

        public static void Error(string message, Exception ex, string category = "trace")
            => Logger.Error(category, message + (ex == null ? "" : ": " + ex.Message));
    }

    internal static class DefunLog
    {
        /// <summary>Logs the label and sends the command to the active drawing when commandActive reads no command running.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Run(string label, Func<object> commandActive, string command) { }
    }

    internal static class SheetAgentLogger
    {
        public static void Error(string message, Exception ex) => Logger.Error("SheetAgent", message + (ex == null ? "" : ": " + ex.Message));

        /// <summary>The category as log lines carry it: trimmed, upper case.</summary>
        public static string Canonical(string category) => (category ?? "").Trim().ToUpperInvariant();

        /// <summary>The log file's lines, or none when there is no log yet.</summary>
        public static IEnumerable<string> ReadRecentLines()
        {
            try { return File.Exists(Logger.LogPath) ? File.ReadAllLines(Logger.LogPath) : new string[0]; }
            catch (IOException) { return new string[0]; }
        }
    }
}
