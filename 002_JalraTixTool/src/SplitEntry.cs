/*
 * Holds the data for one split entry as settable properties, with SplitEntryStatus supplying three
 * string constants for its status.
 */
using System;
using System.Collections.Generic;

namespace JalraTix.Tool
{
    internal class SplitEntry
    {
        public string SheetId { get; set; }
        public string SheetNo { get; set; }
        public double StaStart { get; set; }
        public double StaEnd { get; set; }
        public string Name { get; set; }
        public string Handle { get; set; }
        public double BaselineLocationX { get; set; }
        public double BaselineLocationY { get; set; }
        /// <summary>
        /// Any string is accepted here; SplitEntryStatus defines the Pending, Created and Failed
        /// values.
        /// </summary>
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        public double Datum { get; set; }
        public double Span { get; set; }
        /// <summary>
        /// Not initialized, so it stays null until a caller assigns a dictionary.
        /// </summary>
        public Dictionary<string, string> PipeToPartHandle { get; set; }
    }

    internal static class SplitEntryStatus
    {
        public const string Pending = "Pending";
        public const string Created = "Created";
        public const string Failed = "Failed";
    }
}
