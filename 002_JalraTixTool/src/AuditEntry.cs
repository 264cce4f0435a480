using System;
using System.Text.Json;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Single-entry audit log record.
    /// </summary>
    internal class AuditEntry
    {
        /// <summary>When the action occurred (DateTime.Now).</summary>
        public string Timestamp { get; set; }

        /// <summary>Short action code (e.g. "APPLIED", "PUBLISHED", "RE_APPLIED").</summary>
        public string Action { get; set; }

        /// <summary>Human-readable detail (name, sector, etc.).</summary>
        public string Detail { get; set; }

        /// <summary>ID of the affected sheet, when applicable.</summary>
        public string SheetGuid { get; set; }

        /// <summary>Windows user name, with the machine name when available.</summary>
        public string User { get; set; }
    }
}
