/*
 * Resolves lane ids against McpCapabilities and finds executables on the PATH. When nothing
 * matches, each returns an empty string or null instead of throwing.
 */
using System;
using System.IO;
using System.Linq;

namespace JalraTix.Tool.Mcp
{
    /// <summary>Lane ids of McpCapabilities.Lanes, and the lane a command belongs to by its tab.</summary>
    internal static class McpLaneOps
    {
        /// <summary>
        /// Null becomes empty, so " plan_sheets " gives "PLAN_SHEETS" and null gives "".
        /// </summary>
        public static string NormaliseLaneId(string laneId) => (laneId ?? "").Trim().ToUpperInvariant();

        public static string LaneIdForCommand(string id, string commandId)
        {
            // Both id and commandId must match, ignoring case; a null commandId on either side
            // compares as empty.
            var command = McpCapabilities.Commands.FirstOrDefault(c => string.Equals(c.Id, id, StringComparison.OrdinalIgnoreCase)
                && string.Equals(c.CommandId ?? "", commandId ?? "", StringComparison.OrdinalIgnoreCase));
            var lane = command == null ? null : McpCapabilities.Lanes.FirstOrDefault(l => string.Equals(l.Tab, command.Tab, StringComparison.OrdinalIgnoreCase));
            return lane?.Id ?? "";
        }
    }

    internal static class McpLauncher
    {
        /// <summary>The first PATH entry holding the named executable, or null.</summary>
        public static FileInfo FindOnPath(string name)
        {
            foreach (var dir in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
            {
                try
                {
                    // Quotes are stripped from quoted PATH entries. An entry that makes FileInfo
                    // throw ArgumentException is skipped by the catch below.
                    var f = new FileInfo(Path.Combine(dir.Trim('"'), name));
                    if (f.Exists) return f;
                }
                catch (ArgumentException) { }
            }
            return null;
        }
    }
}
