using System;
using System.Collections.Generic;
using System.Linq;
using JalraTix.Tool;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Persistent Audit Trail stored in the drawing.
    /// Single-responsibility module. Reuses NativeSchemaManager for NOD access.
    /// </summary>
    internal static class AuditLog
    {
        /// <summary>
        /// Append one entry. Adds Timestamp and resolves User unless caller sets User.
        /// </summary>
        public static void Log(Database db, Transaction tr, string action, string detail,
                               string sheetGuid = null, string user = null)
        {
            // Every append reloads and rewrites the whole list in the caller's transaction, so the
            // cost grows with the log length.
            var entries = LoadEntries(db, tr);
            entries.Add(new AuditEntry
            {
                Timestamp = DateTime.Now.ToString("O"),
                Action    = action ?? "UNSPECIFIED",
                Detail    = detail ?? string.Empty,
                SheetGuid = sheetGuid ?? string.Empty,
                User      = user ?? GetCurrentUser()
            });
            SaveEntries(db, tr, entries);
        }

        /// <summary>
        /// Log a sheet's state transition with its from-state, to-state and reason.
        /// </summary>
        public static void LogStateTransition(Database db, Transaction tr, string sheetGuid,
            string fromState, string toState, string reason)
        {
            // Detail holds flat key=value pairs joined by "; ". The guid is also stored in
            // SheetGuid.
            Log(db, tr, "STATE_TRANSITION",
                $"sheetGuid={sheetGuid}; fromState={fromState}; toState={toState}; reason={reason}",
                sheetGuid);
        }

        /// <summary>
        /// Log an operation that was blocked, with the reason.
        /// </summary>
        public static void LogHardBlock(Database db, Transaction tr, string operation,
            string reason)
        {
            Log(db, tr, "HARD_BLOCK", $"operation={operation}; reason={reason}");
        }

        /// <summary>
        /// Read all entries. Caller may filter, dedupe, or project as needed.
        /// </summary>
        public static List<AuditEntry> ReadAll(Database db, Transaction tr)
            => LoadEntries(db, tr);

        /// <summary>
        /// Convenience: return the last N entries (or fewer if log is shorter).
        /// </summary>
        public static List<AuditEntry> ReadRecent(Database db, Transaction tr, int count = 10)
        {
            var all = LoadEntries(db, tr);
            // When the log is no longer than count, the loaded list itself is returned. A count of
            // 0 gives an empty list.
            return all.Count <= count ? all : all.GetRange(all.Count - count, count);
        }

        /// <summary>
        /// Clear all entries. Irreversible.
        /// </summary>
        public static void Clear(Database db, Transaction tr) => SaveEntries(db, tr, new List<AuditEntry>());

        // ── Private persistence helpers ────────────────────────────────────

        private static List<AuditEntry> LoadEntries(Database db, Transaction tr)
            => new NodProjectStateRepository().ReadAuditLog(db, tr);

        private static void SaveEntries(Database db, Transaction tr, List<AuditEntry> entries)
            => new NodProjectStateRepository().SaveAuditLog(db, tr, entries);

        private static string GetCurrentUser()
        {
            try
            {
                var user = System.Environment.UserName;
                var host = System.Environment.MachineName;
                // Gives "user@host", or just the user name when the machine name is blank. Any
                // exception from the lookup yields "Unknown".
                return string.IsNullOrWhiteSpace(host) ? user : user + "@" + host;
            }
            catch
            {
                return "Unknown";
            }
        }
    }
}
