/*
 * Gathers, as compile-time string constants, the keys of the document-state records, so that
 * readers and writers of NodDocumentState name each record the same way. The first group aliases
 * RecordNames, so each alias equals that record's existing name; the second group spells its keys
 * out. A key is the stored record name. Changing any value here leaves records already saved in
 * drawings under the old name, where TryGet no longer finds them.
 */
namespace JalraTix.Tool
{
    /// <summary>
    /// Keys of the document-state records (<see cref="NodDocumentState"/>). Where a record already
    /// has a name in <see cref="RecordNames"/>, the key is that name.
    /// </summary>
    internal static class NodKeys
    {
        /// <summary>Prefix of the per-prefix add-tile naming keys.</summary>
        public const string Doc = "DOC_";

        /// <summary>
        /// Each alias takes RecordNames' value at compile time, which requires those fields to be
        /// constants. A record saved under the RecordNames name is the same record as one saved
        /// under this key.
        /// </summary>
        public const string WorkflowMode = RecordNames.WorkflowMode;
        public const string IsControlDrawing = RecordNames.IsControlDrawing;
        public const string IsProjectControl = RecordNames.ProjectControlMode;
        public const string ProjectControlVpMode = RecordNames.ProjectControlVpMode;
        public const string UnitSystem = RecordNames.UnitSystem;
        public const string ModelUnit = RecordNames.ModelUnit;
        /// <summary>
        /// FormatGuid and ProjectGuid name the same record, so a search for either constant's uses
        /// should cover both.
        /// </summary>
        public const string FormatGuid = RecordNames.ProjectGuid;
        public const string DefPath = RecordNames.ProjectDefPath;
        public const string SourcePath = RecordNames.ProjectSourcePath;
        public const string SourceName = RecordNames.ProjectSourceName;
        public const string SourceFingerprint = RecordNames.ProjectSourceFingerprint;
        public const string CreatedAt = RecordNames.ProjectCreatedAt;
        public const string CreatedBy = RecordNames.ProjectCreatedBy;
        public const string IsClone = RecordNames.ProjectIsClone;
        public const string MetadataVersion = RecordNames.MetadataVersion;
        public const string MetadataChecksum = RecordNames.MetadataChecksum;
        public const string LastModified = RecordNames.LastModified;
        public const string LastComputed = RecordNames.LastComputedAt;
        public const string LastComputedBy = RecordNames.LastComputedBy;
        public const string LastUpdateSheets = RecordNames.LastUpdateSheetsAt;
        public const string LastUpdateSheetsBy = RecordNames.LastUpdateSheetsBy;
        /// <summary>
        /// AuditJson, PrevW and PrevH likewise differ from their RecordNames fields (Audit,
        /// PreviewVpMaxW, PreviewVpMaxH) while naming the same records.
        /// </summary>
        public const string AuditJson = RecordNames.Audit;
        public const string HashTolPrecision = RecordNames.HashTolerancePrecision;
        public const string HashTolMinor = RecordNames.HashToleranceMinor;
        public const string HashTolMajor = RecordNames.HashToleranceMajor;
        public const string PrevScale = RecordNames.PrevScale;
        public const string PrevOverlap = RecordNames.PrevOverlap;
        public const string PrevW = RecordNames.PreviewVpMaxW;
        public const string PrevH = RecordNames.PreviewVpMaxH;
        public const string VpMaxHandle = RecordNames.VpMaxHandle;
        public const string MasterXref = RecordNames.MasterXRef;
        public const string MasterXrefConfidence = RecordNames.MasterXRefConfidence;
        public const string PdfManifest = RecordNames.PdfManifest;
        public const string SubsetKeymapOnly = RecordNames.SubsetKeymapOnly;
        public const string StandardizationDirty = RecordNames.StandardizationDirty;
        public const string StandardizeDismissed = RecordNames.StandardizationDismissed;
        public const string StandardizeApplied = RecordNames.StandardizeApplied;
        public const string StandardProfile = RecordNames.StandardsProfile;

        /// <summary>
        /// From here on the values are literal. Two keys with the same string would share one
        /// record, so a new key needs a string no other key uses.
        /// </summary>
        public const string MaxVpWidth = "MAX_VP_W";
        public const string MaxVpHeight = "MAX_VP_H";
        public const string ScaleReference = "SCALE_REF";
        public const string MvNbMaxLv = "MV_NB_MAX_LV";
        public const string SheetPrefix = "SHEET_PREFIX";
        public const string SheetSeparator = "SHEET_SEPARATOR";
        public const string SheetStartNumber = "SHEET_START_NUMBER";
        public const string SheetCounter = "SHEET_COUNTER";
        public const string SheetName = "SHEET_NAME";
        public const string SheetNumberDigits = "SHEET_NUMBER_DIGITS";
        public const string IncludeStations = "INCLUDE_STATIONS";
        public const string StationReplace = "STATION_REPLACE";
        public const string Reverse = "REVERSE";
        public const string PdfPrefix = "PDF_PREFIX";
        public const string PdfSeparator = "PDF_SEPARATOR";
        public const string PdfStartNumber = "PDF_START_NUMBER";
        /// <summary>
        /// FreeArrayOrientation is stored under the plain "ORIENTATION", not a name built from the
        /// constant.
        /// </summary>
        public const string FreeArrayOrientation = "ORIENTATION";
        public const string ArrayGridDirection = "ARRAY_GRID_DIRECTION";
        public const string CoverOrientation = "COVER_ORIENTATION";
        public const string CoverViewTwist = "COVER_VIEW_TWIST";
        public const string ArrangementMode = "ARRANGEMENT_MODE";
        public const string TilePattern = "TILE_PATTERN";
        public const string VpLabelMode = "VP_LABEL_MODE";
        /// <summary>
        /// NodDocumentState.Keys matches by ordinal StartsWith. A scan for "MV_" therefore returns
        /// every key here that begins that way, MvNbMaxLv included, along with any other stored
        /// record that begins so.
        /// </summary>
        public const string MvMode = "MV_MODE";
        public const string MvDupBase = "MV_DUP_BASE";
        public const string MvArrangement = "MV_ARRANGEMENT";
        public const string MvGridRows = "MV_GRID_ROWS";
        public const string MvGridCols = "MV_GRID_COLS";
        public const string MvLen = "MV_LEN";
        public const string MvOv = "MV_OV";
        public const string MvPath = "MV_PATH";
        public const string MvScale = "MV_SCALE";
        public const string MvScaleAnchor = "MV_SCALE_ANCHOR";
        public const string MvNbVps = "MV_NB_VPS";
        public const string MvVpW = "MV_VP_W";
        public const string MvVpH = "MV_VP_H";
        public const string MvMinX = "MV_MIN_X";
        public const string MvMinY = "MV_MIN_Y";
        public const string MvStackedGap = "MV_STACKED_GAP";
        public const string MvStackedBot = "MV_STACKED_BOT";
        public const string MvSbsGap = "MV_SBS_GAP";
        public const string MvSbsBot = "MV_SBS_BOT";
        public const string SupLabelMode = "SUP_LABEL_MODE";
        public const string SupLabelBlock = "SUP_LABEL_BLOCK";
        public const string SupLabelTitleTag = "SUP_LABEL_TITLE_TAG";
        public const string SupLabelScaleTag = "SUP_LABEL_SCALE_TAG";
        public const string SupLabelCallout = "SUP_LABEL_CALLOUT";

        /// <summary>The support-viewport keys share the prefixes of the collections in NodProjectStateRepository.</summary>
        public const string SupportVpScale = "SUPPORT_VP_SCALE";
        /// <summary>
        /// SupportVpApplied and SupportVpScaleFor end in an underscore and act as prefixes. A
        /// per-viewport key is the prefix plus a name, and a NodDocumentState.Keys scan by the
        /// prefix finds them all; neither prefix starts the other.
        /// </summary>
        public const string SupportVpApplied = "SUP_VP_APPLIED_";
        public const string SupportVpScaleFor = "SUP_VP_SCALE_";

        /// <summary>
        /// Builds "SUPPORT_VP_" plus the name, so "Main" gives "SUPPORT_VP_Main". The name "SCALE"
        /// gives the SupportVpScale key, and a Keys scan for "SUPPORT_VP_" also returns
        /// SUPPORT_VP_SCALE.
        /// </summary>
        public static string SupportVpDefKey(string name) => "SUPPORT_VP_" + name;
    }
}
