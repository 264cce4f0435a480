using System;
using System.Collections.Generic;

namespace JalraTix.Tool
{
    /// <summary>
    /// The composer's build policy, kept apart from its UI and its work.
    /// </summary>
    internal static class PcBuildSetPolicy
    {
        // 命名规则条目
        internal const string NamingTitleRange = "TitleRange";
        internal const string NamingTitleRangeHyphen = "TitleRangeHyphen";
        internal const string NamingRangeOnly = "RangeOnly";
        internal const string NamingTitleIndex = "TitleIndex";
        internal const string NamingCustom = "Custom";
        /// <summary>
        /// The default is the same string as NamingTitleIndex, so changing either value separates
        /// the default from that rule.
        /// </summary>
        internal const string NamingDefault = "TitleIndex";

        // 索引文件后缀候补
        internal static readonly string[] IndexSuffixSuggestions = { "00", "000" };
        internal const int IndexFileIndex = 0;

        internal const string BackupRunTag = "pre-update";
        internal const string EdgeMarker = "|EDG|";

        internal sealed class PcBuildRow
        {
            public string SubsetId { get; set; }
            public string SubsetName { get; set; }
            public string Title { get; set; }
            public string Prefix { get; set; }
            public int FileIndex { get; set; }
            public int FileCount { get; set; }
            public string FirstSheetNo { get; set; }
            public string LastSheetNo { get; set; }
            public string Range { get; set; }
            public int SheetCount { get; set; }
            public string TargetFile { get; set; }
            public bool NameLocked { get; set; }
            /// <summary>
            /// A new row starts as NotBuilt, since that member has value 0.
            /// </summary>
            public PcBuildStatus Status { get; set; }
            public DateTime? BuiltUtc { get; set; }
            public string CurrentFingerprint { get; set; }
            public string CurrentFingerprintFolded { get; set; }
            public string MemberIds { get; set; }
            public bool LockIsLegacy { get; set; }
            public string PreviousFile { get; set; }
            public bool RenamePlanned { get; set; }
            public int RecordFileIndex { get; set; }
            public bool AddsSheet { get; set; }
            public string RecordedFile { get; set; }
        }

        internal sealed class PcBuildGroup
        {
            public string SubsetId { get; set; }
            public string SubsetName { get; set; }
            public string Title { get; set; }
            public string Prefix { get; set; }
            public string Separator { get; set; }
            /// <summary>
            /// The list is created with the group and has no setter, so it is never null; callers
            /// add to it rather than replace it.
            /// </summary>
            public List<PcBuildRow> Files { get; } = new List<PcBuildRow>();
            public string Range { get; set; }
        }

        internal enum PcBuildStatus
        {
            NotBuilt,
            Built,
            OutOfDate
        }

        /// <summary>
        /// The numbers do not line up with PcBuildStatus: Built is 1 there but 3 here. Map by name,
        /// not by casting.
        /// </summary>
        internal enum PcGroupStatus
        {
            NotBuilt,
            PartlyBuilt,
            OutOfDate,
            Built
        }

        /// <summary>
        /// default(PcRowAction) is CreateAndBuild, not Skip.
        /// </summary>
        internal enum PcRowAction
        {
            CreateAndBuild,
            BuildOnly,
            UpdateOnly,
            SyncOnly,
            Skip
        }
    }
}
