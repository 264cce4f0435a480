/*
 * Holds the key, block and property names the title-block and project-identity code shares, and
 * moves four title-block values in and out of a source block's NodBlockState. Read and Write use
 * the same four TitleBlockKeys, so values written for a block read back from it. TitleBlockSource
 * builds the name of the block-state dictionary for a workflow mode by appending the upper-cased
 * mode name, e.g. TITLE_BLOCK_ plus the mode. Attribute-tag lookups take a Database and a block
 * name.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>The project-state store of the drawing (NodProjectStateRepository).</summary>
    internal interface IProjectStateRepository
    {
    }

    /// <summary>
    /// The key names under which TitleBlockNodCodec stores the four title-block values in a block's
    /// state.
    /// </summary>
    internal static class TitleBlockKeys
    {
        public const string SheetNumber = "TB_SHEET_NUMBER";
        public const string ProjectName = "TB_PROJECT_NAME";
        public const string Version = "TB_VERSION";
        public const string Date = "TB_DATE";
        /// <summary>
        /// Alternative spellings of a sheet-number attribute tag, to be tried as candidates when a
        /// block's tag name varies.
        /// </summary>
        public static readonly string[] ProjectSheetNumberTagCandidates = { "SHEET_NUMBER", "SHEETNO", "SHEET_NO" };
    }

    /// <summary>
    /// The default names of the tool's own calibrated, gateway and mirror blocks.
    /// </summary>
    internal static class BlockType
    {
        public const string CalibratedBlockDefaultName = "JALRATIX_CALIBRATED";
        public const string GatewayBlockDefaultName = "JALRATIX_GATEWAY";
        public const string MirrorBlockDefaultName = "JALRATIX_MIRROR";
    }

    internal static class GatewayBlockReservedNames
    {
        public const string FreeArrayWithLabelsDict = "FreeArrayWithLabels";
        public const string FreeArrayWithLabelsPartnerDict = "FreeArrayWithLabelsPartner";
    }

    /// <summary>Title-block values kept in the source block's state.</summary>
    internal static class TitleBlockNodCodec
    {
        /// <summary>The four stored values, or null when the source holds none of them.</summary>
        public static TitleBlockState Read(NodDocumentState ds, NodBlockState source)
        {
            // The single | keeps every TryGet running, so all four out values are assigned and
            // each stored value is read. any becomes true as soon as one of the four keys is
            // present.
            bool any = source.TryGet(TitleBlockKeys.SheetNumber, out string sn)
                | source.TryGet(TitleBlockKeys.ProjectName, out string name)
                | source.TryGet(TitleBlockKeys.Version, out string ver)
                | source.TryGet(TitleBlockKeys.Date, out string date);
            // Only the first four constructor arguments are filled; the remaining four are null.
            // Returning null instead of an empty state lets a caller tell "nothing stored" apart
            // from stored blanks.
            return any ? new TitleBlockState(sn, name, ver, date, null, null, null, null) : null;
        }

        public static void Write(NodDocumentState ds, NodBlockState source, string sn, string name, string ver, string date)
        {
            // All four keys are set every time, so a later Read of this source finds all of them,
            // whatever values were passed.
            source.Set(TitleBlockKeys.SheetNumber, sn);
            source.Set(TitleBlockKeys.ProjectName, name);
            source.Set(TitleBlockKeys.Version, ver);
            source.Set(TitleBlockKeys.Date, date);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FindTag(Database db, string blockName, string[] candidates) => null;
    }

    /// <summary>Where the title-block values live and how block attributes are found.</summary>
    internal static class NodTitleBlockRouting
    {
        /// <summary>The block-state dictionary of the title-block source for a workflow mode.</summary>
        public static string TitleBlockSource(WorkflowMode mode) => "TITLE_BLOCK_" + mode.ToString().ToUpperInvariant();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ResolveBlockName(Database db, string defaultName) => null;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ResolveTitleBlockMirrorPartner(Database db, string blockName, bool treatUnknownAsControl) => null;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FindSheetNumberTag(Database db, string blockName) => null;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FindMetadataHostTag(Database db, string blockName) => null;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FindSheetNameValueByBlockName(Database db, string blockName) => null;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FindProjectNameValueByBlockName(Database db, string blockName) => null;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FindVersionValueByBlockName(Database db, string blockName) => null;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FindDateValueByBlockName(Database db, string blockName) => null;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FindSheetNameByMetadataBlockName(Database db, string blockName) => null;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FindProjectNameByMetadataBlockName(Database db, string blockName) => null;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FindVersionByMetadataBlockName(Database db, string blockName) => null;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FindDateByMetadataBlockName(Database db, string blockName) => null;
    }

    internal static class ControlStructuralDetector
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsControlOrStructural(string blockName) => false;
    }

    internal static class PropertyKeys
    {
        // Audit-log entry fields.
        public const string A = "a", OP = "op", D = "d", T = "t";
        // Document-property names of the project identity.
        public const string FormatDefPath = "JalraTixDefPath";
        public const string FormatSourceName = "JalraTixSourceName";
        public const string FormatSourcePath = "JalraTixSourcePath";
        public const string FormatCreatedAt = "JalraTixCreatedAt";
        public const string FormatCreatedBy = "JalraTixCreatedBy";
    }

    /// <summary>The drawing's custom document properties.</summary>
    internal static class DocumentPropertiesRepository
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Get(NodDocumentState ds, string name) => null;
    }

    internal static class StringNameExtensions
    {
        /// <summary>True for a non-empty name of letters, digits and underscores only.</summary>
        public static bool IsAlphanumeric(this string s)
        {
            // s must not be null: as an extension method it can be called on a null reference, and
            // s.Length then throws. char.IsLetterOrDigit accepts any Unicode letter, so "Plan_é2"
            // passes, while "A-1" fails at the '-' and "" returns false.
            if (s.Length == 0) return false;
            foreach (char c in s)
                if (!char.IsLetterOrDigit(c) && c != '_') return false;
            return true;
        }
    }
}
