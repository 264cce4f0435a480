/*
 * Collects the label and title settings for plan viewports, profile viewports, duplicated viewport
 * titles and the plan-profile title, each stored under a fixed string key. Keys names those keys,
 * and the typed accessors pair one Read with one Write per key. CopyKeys lists a subset of the
 * keys as a fixed array, and Capture and Apply hand settings around as key-value pairs. All calls
 * take the caller's Database and open Transaction. As shown, the string readers return null, the
 * numeric readers return 0, Exists returns true, Capture returns null, and the writers and Apply
 * change nothing.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    /// <summary>Project-local MV label/title automation state.</summary>
    internal static class MvLabelConfigStore
    {
        /// <summary>
        /// Plan keys use the MV_ and MV_VLB_ prefixes, profile keys use MV_PVLB_, and the three
        /// title keys use MV_DUP_ or MV_PP_. The values are the stored key strings, so changing one
        /// leaves any value already saved under the old string unreachable.
        /// </summary>
        internal static class Keys
        {
            internal const string PlanMode = "MV_ViewLabelMode";
            internal const string PlanBlock = "MV_ViewLabelBlock";
            internal const string PlanTitleTag = "MV_VLB_TitleTag";
            internal const string PlanScaleTag = "MV_VLB_ScaleTag";
            internal const string PlanShowStations = "MV_VLB_ShowStations";
            internal const string PlanTextHeight = "MV_VLB_TextHeight";

            internal const string ProfileMode = "MV_PVLB_Mode";
            internal const string ProfileBlock = "MV_PVLB_Block";
            internal const string ProfileTitleTag = "MV_PVLB_TitleTag";
            internal const string ProfileScaleTag = "MV_PVLB_ScaleTag";
            internal const string ProfileShowStations = "MV_PVLB_ShowStations";
            internal const string ProfileScaleFormat = "MV_PVLB_ScaleFormat";
            internal const string ProfileConnector = "MV_PVLB_Connector";
            internal const string ProfileSeparator = "MV_PVLB_Separator";
            internal const string ProfileTextHeight = "MV_PVLB_TextHeight";

            internal const string DupVp1Title = "MV_DUP_VP1_TITLE";
            internal const string DupVp2Title = "MV_DUP_VP2_TITLE";
            internal const string PpProfileTitle = "MV_PP_PROFILE_TITLE";
        }

        /// <summary>
        /// Holds 16 of the 18 key strings in Keys and leaves out PlanTextHeight and
        /// ProfileTextHeight. The entries are literals rather than references to Keys, so a renamed
        /// constant must be changed here as well, and the order here differs from Keys.
        /// </summary>
        internal static readonly string[] CopyKeys =
        {
            "MV_ViewLabelMode", "MV_ViewLabelBlock", "MV_VLB_TitleTag", "MV_VLB_ScaleTag", "MV_VLB_ShowStations",
            "MV_DUP_VP1_TITLE", "MV_DUP_VP2_TITLE", "MV_PP_PROFILE_TITLE",
            "MV_PVLB_Mode", "MV_PVLB_ShowStations", "MV_PVLB_ScaleFormat", "MV_PVLB_Connector",
            "MV_PVLB_Separator", "MV_PVLB_Block", "MV_PVLB_TitleTag", "MV_PVLB_ScaleTag",
        };

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? Read(Database db, Transaction tr, string key) => null;

        /// <summary>
        /// Returns true as shown, so a caller that uses it to choose between a stored value and a
        /// default always takes the stored path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool Exists(Database db, Transaction tr, string key) => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Write(Database db, Transaction tr, string key, string value) { }

        /// <summary>
        /// Takes a fallback value for the key, but as shown returns 0 whatever fallback is passed,
        /// so a caller cannot count on getting its fallback back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ReadReal(Database db, Transaction tr, string key, double fallback)
        {
            return 0;
        }

        /// <summary>
        /// Each Read and Write pair below covers one constant in Keys; the readers return null as
        /// shown, so callers must supply their own default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadPlanMode(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WritePlanMode(Database db, Transaction tr, string value) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadPlanBlock(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WritePlanBlock(Database db, Transaction tr, string value) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadPlanTitleTag(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WritePlanTitleTag(Database db, Transaction tr, string value) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadPlanScaleTag(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WritePlanScaleTag(Database db, Transaction tr, string value) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadPlanShowStations(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WritePlanShowStations(Database db, Transaction tr, string value) { }

        /// <summary>
        /// Unlike the string settings around it, text height is read as a double with a caller
        /// fallback, and this class has no matching writer for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ReadPlanTextHeight(Database db, Transaction tr, double fallback) => 0;

        /// <summary>
        /// The profile pairs mirror the plan pairs and add scale format, connector and separator
        /// settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadProfileMode(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteProfileMode(Database db, Transaction tr, string value) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadProfileBlock(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteProfileBlock(Database db, Transaction tr, string value) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadProfileTitleTag(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteProfileTitleTag(Database db, Transaction tr, string value) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadProfileScaleTag(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteProfileScaleTag(Database db, Transaction tr, string value) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadProfileShowStations(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteProfileShowStations(Database db, Transaction tr, string value) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadProfileScaleFormat(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteProfileScaleFormat(Database db, Transaction tr, string value) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadProfileConnector(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteProfileConnector(Database db, Transaction tr, string value) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadProfileSeparator(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteProfileSeparator(Database db, Transaction tr, string value) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ReadProfileTextHeight(Database db, Transaction tr, double fallback) => 0;

        /// <summary>
        /// Takes a slot number alongside the two keys DupVp1Title and DupVp2Title; as shown the
        /// result is null whatever slot is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadDupTitle(Database db, Transaction tr, int slot) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteDupTitle(Database db, Transaction tr, int slot, string value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? ReadPpProfileTitle(Database db, Transaction tr) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WritePpProfileTitle(Database db, Transaction tr, string value) { }

        /// <summary>
        /// Takes a caller-owned dictionary named into and returns a dictionary reference, which is
        /// null as shown, so callers should check the returned value instead of assuming it is
        /// into.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Dictionary<string, string> Capture(Database db, Transaction tr, Dictionary<string, string> into)
        {
            return null;
        }

        /// <summary>
        /// Accepts any sequence of key-value pairs, such as a captured dictionary; as shown it
        /// writes nothing, so applying captured settings leaves the drawing's values as they were.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Apply(Database db, Transaction tr, IEnumerable<KeyValuePair<string, string>> captured)
        {
        }
    }

}
