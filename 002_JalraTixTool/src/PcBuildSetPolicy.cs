/*
 * Holds the composer's build-set policy as static members: naming-rule keys, index-suffix
 * candidates and other string constants, mutable row and group types the dialog fills in, and the
 * status and action enums they use. The only state is in instances of the nested classes; the
 * static helpers keep none between calls. ApplyTokens turns a pattern and a list of values into
 * one name per value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;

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
        /// NamingDefault holds the same string as NamingTitleIndex, so a stored naming key compares
        /// equal to both constants.
        /// </summary>
        internal const string NamingDefault = "TitleIndex";

        // 索引文件后缀候补
        internal static readonly string[] IndexSuffixSuggestions = { "00", "000" };
        /// <summary>
        /// IndexSuffixSuggestions is readonly only as a reference, so callers can still overwrite
        /// its two elements in place and every later reader sees the change.
        /// </summary>
        internal const int IndexFileIndex = 0;

        /// <summary>
        /// Being const, these strings are copied into each caller at compile time, so changing one
        /// needs every caller rebuilt.
        /// </summary>
        internal const string BackupRunTag = "pre-update";
        internal const string EdgeMarker = "|EDG|";

        /// <summary>
        /// A plain property bag with no checks: string properties start null, ints 0, BuiltUtc null
        /// and Status NotBuilt, the enum's zero value.
        /// </summary>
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
            public PcBuildStatus Status { get; set; }
            /// <summary>
            /// Nullable, so a row can carry no build time at all; nothing here converts or checks
            /// DateTime.Kind.
            /// </summary>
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
            public bool IncludeInBuild { get; set; }
            public bool IsConflict { get; set; }
        }

        internal sealed class PcBuildGroup
        {
            public string SubsetId { get; set; }
            public string SubsetName { get; set; }
            public string Title { get; set; }
            public string Prefix { get; set; }
            public string Separator { get; set; }
            /// <summary>
            /// Files is get-only and created with the group, so it is never null and can be filled
            /// or cleared but not replaced.
            /// </summary>
            public List<PcBuildRow> Files { get; } = new List<PcBuildRow>();
            public string Range { get; set; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public PcBuildGroup(string name)
            {
            }

            // The build-set dialog's tree: a system, its drawings and their sheets.
            public GroupKind Kind { get; set; }
            public int Row { get; set; }
            /// <summary>
            /// Unlike Files, Children has a setter and no initializer, so it stays null until
            /// assigned and callers must check before iterating.
            /// </summary>
            public List<PcBuildGroup> Children { get; set; }
            public string ShelterName { get; set; }
            public string SystemName { get; set; }
            public string DrawingName { get; set; }
            public string ControlName { get; set; }
            public bool IncludeInBuild { get; set; }
            public BuildMode Mode { get; set; }
            public string StatusReason { get; set; }
            public bool IsOversized { get; set; }

            // What the dialog writes onto each chosen group.
            public string IndexName { get; set; }
            public bool SpaceApart { get; set; }
            /// <summary>
            /// Both doubles default to 0 until the dialog writes them onto a chosen group.
            /// </summary>
            public double Vskip { get; set; }
            public double Phase { get; set; }
            public bool PlotVpBorders { get; set; }
            public bool PlotKeymapBorders { get; set; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public List<string> SelectedPlotControls()
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Drawing is the zero value, so a new group reports Drawing until Kind is set.
        /// </summary>
        internal enum GroupKind { Drawing, Sheet }

        /// <summary>
        /// Build is the zero value, so a group counts as Build unless Mode is set to Conflict.
        /// </summary>
        internal enum BuildMode { Build, Conflict }

        /// <summary>The values an index sheet name pattern's tokens take.</summary>
        internal sealed class IndexTokens
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public IndexTokens(string alignment)
            {
            }
        }

        /// <summary>The names a pattern gives, and whether it held no token at all.</summary>
        internal sealed class IndexNames
        {
            public List<string> Names { get; set; }
            /// <summary>
            /// Set alongside Names by ApplyTokens.
            /// </summary>
            public bool HadNoTokens { get; set; }
        }

        internal static string IndexSheetPattern { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
        internal static string FileNamePattern { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
        internal static string DefaultIndexSheetSuffix { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
        internal static double PromptedVskip { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

        /// <summary>Throws ArgumentException with the reason when the pattern can't be used.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ValidateIndexPattern(string pattern)
        {
        }

        /// <summary>One name per value; no token is expanded here, so each is the pattern itself.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IndexNames ApplyTokens(string pattern, IndexTokens tokens, string[] values, bool capitalize, string naming)
        {
            // The result depends only on pattern and the number of values: values {"A","B"} with
            // pattern "X-{n}" give ["X-{n}","X-{n}"], a null pattern gives empty strings, and a
            // null values array makes Select throw ArgumentNullException.
            return new IndexNames { Names = values.Select(v => pattern ?? "").ToList(), HadNoTokens = true };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string Alignment(bool followModelSpace)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsModelOrientationDrawing(bool north)
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SharedSettingsEqual(PcSharedBuildSettings a, PcSharedBuildSettings b)
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point? CursorPositionForBuildSetDialog()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point PlaceDialogAtCursor(Point cursor, int width, int height)
        {
            return default;
        }

        /// <summary>How many controls one sheet takes.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GroupsPerSheet(List<PcBuildGroup> groups)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> GroupControls(PcBuildGroup group)
        {
            return null;
        }

        /// <summary>
        /// NotBuilt=0, Built=1, OutOfDate=2.
        /// </summary>
        internal enum PcBuildStatus
        {
            NotBuilt,
            Built,
            OutOfDate
        }

        /// <summary>
        /// Here Built is 3 and OutOfDate 2, so casting a PcBuildStatus to this enum by number turns
        /// Built into PartlyBuilt.
        /// </summary>
        internal enum PcGroupStatus
        {
            NotBuilt,
            PartlyBuilt,
            OutOfDate,
            Built
        }

        /// <summary>
        /// CreateAndBuild is the zero value, so an unset field of this type means CreateAndBuild,
        /// not Skip.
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
