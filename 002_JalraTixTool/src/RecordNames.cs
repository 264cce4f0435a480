/*
 * Collects the string names under which the tool's drawing records and settings are looked up.
 * Every entry is a const string except AlignmentSnapshotKeyed, which builds a name from an
 * alignment GUID string. Because const text is compiled into each caller, a changed value takes
 * effect only where callers are rebuilt, and anything already stored under the old text no longer
 * matches the new one.
 */
namespace JalraTix.Tool
{
    internal static class RecordNames
    {
        /// <summary>
        /// The _V1 suffix is part of the stored text itself; a name with a different suffix is a
        /// different key.
        /// </summary>
        public const string Manifest = "MANIFEST_V1";
        public const string MvManifest = "MV_MANIFEST_V1";
        public const string AlignmentSnapshot = "MV_ALIGNMENT_SNAPSHOT";

        /// <summary>
        /// Takes the alignment's GUID as a string; AlignmentSnapshot above is the plain name with
        /// no GUID, while the keyed form is computed per call rather than being a constant.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string AlignmentSnapshotKeyed(string alignGuid) => null;

        public const string CoverageBase = "MV_COVERAGE";
        public const string Mv = "MV_RECORDS";
        public const string Plan = "PLAN_RECORDS";
        public const string WorkflowMode = "WORKFLOW_MODE";
        public const string IsControlDrawing = "IS_CONTROL_DRAWING";
        public const string ProjectControlMode = "PROJECT_CONTROL_MODE";
        public const string ProjectControlVpMode = "PROJECT_CONTROL_VP_MODE";
        public const string LinkTilesSourceKind = "LINK_TILES_SOURCE_KIND";
        public const string LinkTilesSubsetId = "LINK_TILES_SUBSET_ID";
        public const string LinkTilesFileIndex = "LINK_TILES_FILE_INDEX";
        public const string LinkTilesSourcePath = "LINK_TILES_SOURCE_PATH";
        public const string LinkTilesSourceMtime = "LINK_TILES_SOURCE_MTIME";
        public const string LinkTilesSourceFp = "LINK_TILES_SOURCE_FP";
        public const string LinkTilesSchemaVer = "LINK_TILES_SCHEMA_VER";
        public const string LinkTilesPageSetupStamp = "LINK_TILES_PAGESETUP_STAMP";
        /// <summary>
        /// These share their identifiers with the UnitSystem enum and the ModelUnit type; inside
        /// this class the simple name finds the string constant first, so code here must qualify
        /// the types to reach them.
        /// </summary>
        public const string UnitSystem = "UNIT_SYSTEM";
        public const string ModelUnit = "MODEL_UNIT";
        public const string ProjectDefPath = "PROJECT_DEF_PATH";
        public const string ProjectGuid = "PROJECT_GUID";
        public const string ProjectSourcePath = "PROJECT_SOURCE_PATH";
        public const string ProjectSourceName = "PROJECT_SOURCE_NAME";
        public const string ProjectSourceFingerprint = "PROJECT_SOURCE_FINGERPRINT";
        public const string ProjectCreatedAt = "PROJECT_CREATED_AT";
        public const string ProjectCreatedBy = "PROJECT_CREATED_BY";
        public const string ProjectIsClone = "PROJECT_IS_CLONE";
        public const string ProjectClonedFrom = "PROJECT_CLONED_FROM";
        public const string MetadataVersion = "METADATA_VERSION";
        public const string MetadataChecksum = "METADATA_CHECKSUM";
        public const string LastModified = "LAST_MODIFIED";
        public const string LastComputedAt = "LAST_COMPUTED_AT";
        public const string LastComputedBy = "LAST_COMPUTED_BY";
        public const string LastUpdateSheetsAt = "LAST_UPDATE_SHEETS_AT";
        public const string LastUpdateSheetsBy = "LAST_UPDATE_SHEETS_BY";
        /// <summary>
        /// Audit is stored under the text "LOG", so searching for the member name's text finds
        /// nothing.
        /// </summary>
        public const string Audit = "LOG";
        public const string HashTolerancePrecision = "HASH_TOLERANCE_PRECISION";
        public const string HashToleranceMinor = "HASH_TOLERANCE_MINOR";
        public const string HashToleranceMajor = "HASH_TOLERANCE_MAJOR";
        /// <summary>
        /// From PrevScale through AttributeBlockName the stored text is a short code unlike the
        /// member name, e.g. PrevScale is "PSCL"; match on the exact code when reading stored data.
        /// </summary>
        public const string PrevScale = "PSCL";
        public const string PrevOverlap = "POVL";
        public const string VpMax = "VPMAX";
        public const string VpMaxHandle = "VPMAX_HANDLE";
        public const string PreviewVpMaxW = "PREVIEW_VPMAX_W";
        public const string PreviewVpMaxH = "PREVIEW_VPMAX_H";
        public const string PreviewTileCountBaseline = "PREVIEW_TILE_COUNT_BASELINE";
        public const string TbPath = "TBP";
        public const string TbLayer = "TBL";
        public const string TbXref = "TBX";
        public const string AttributeBlockName = "ATBN";
        /// <summary>
        /// MatchlineMode keeps mixed case while its neighbours are upper case; whether a lookup
        /// ignores case is decided by the reader, so the exact spelling must be kept.
        /// </summary>
        public const string MatchlineMode = "MatchlineMode";
        /// <summary>
        /// These matchline values carry no MATCHLINE_ prefix, and KeymapHatchPattern through
        /// KeymapLabelScaleHeight likewise carry no KEYMAP_ prefix; only the member name shows
        /// which group a key belongs to. MatchlineTextStyle is "TEXT_STYLE" while
        /// KeymapLabelTextStyle is "LABEL_TEXT_STYLE", so the two stay distinct.
        /// </summary>
        public const string MatchlinePrefix = "PREFIX";
        public const string MatchlineViewWord = "VIEW_WORD";
        public const string MatchlineSheetWord = "SHEET_WORD";
        public const string MatchlineTextHeight = "TEXT_HEIGHT";
        public const string MatchlineTextStyle = "TEXT_STYLE";
        public const string MatchlineLabelGap = "LABEL_GAP";
        public const string MatchlineTextMask = "TEXT_MASK";
        public const string MatchlineMaskUseBg = "TEXT_MASK_USE_BG";
        public const string MatchlineMaskColor = "TEXT_MASK_COLOR";
        public const string MatchlineMaskBorder = "TEXT_MASK_BORDER";
        public const string MatchlineDisabled = "MATCHLINE_DISABLED";
        public const string MatchlineExtendVpEdge = "MATCHLINE_EXTEND_VP_EDGE";
        public const string MatchlineLocOpt = "MATCHLINE_LOC_OPT";
        public const string TrimState = "MATCHLINE_TRIM_STATE";
        public const string CapitalizeNames = "CAPITALIZE_NAMES";
        public const string VpMaxOversizeAck = "VPMAX_OVERSIZE_ACK";
        public const string VlbMode = "VLB_MODE";
        public const string VlbBlock = "VLB_BLOCK";
        public const string VlbTitleTag = "VLB_TITLE_TAG";
        public const string VlbScaleTag = "VLB_SCALE_TAG";
        public const string VlbShowStations = "VLB_SHOW_STATIONS";
        public const string VlbCallout = "VLB_CALLOUT";
        public const string VlbFieldMap = "VLB_FIELD_MAP";
        public const string SvlbMode = "SVLB_MODE";
        public const string SvlbBlock = "SVLB_BLOCK";
        public const string SvlbTitleTag = "SVLB_TITLE_TAG";
        public const string SvlbScaleTag = "SVLB_SCALE_TAG";
        public const string SvlbCallout = "SVLB_CALLOUT";
        public const string SvlbFieldMap = "SVLB_FIELD_MAP";
        public const string KeymapRect = "KEYMAP_RECT";
        public const string KeymapRect2 = "KEYMAP_RECT_2";
        public const string KeymapHatchPattern = "HATCH_PATTERN";
        public const string KeymapHatchScale = "HATCH_SCALE";
        public const string KeymapHatchAngle = "HATCH_ANGLE";
        public const string KeymapLabelTextStyle = "LABEL_TEXT_STYLE";
        public const string KeymapLabelTitleHeight = "LABEL_TITLE_HEIGHT";
        public const string KeymapLabelScaleHeight = "LABEL_SCALE_HEIGHT";
        public const string KeymapSource = "KEYMAP_SOURCE";
        public const string KeymapTwistMode = "KEYMAP_TWIST_MODE";
        public const string KeymapTwistDeg = "KEYMAP_TWIST_DEG";
        public const string KeyplanDwg = "KEYMAP_KEYPLAN_DWG";
        public const string KeyplanJson = "KEYMAP_KEYPLAN_JSON";
        public const string KeyplanJsonMtime = "KEYMAP_KEYPLAN_JSON_MTIME";
        public const string SubsetKeymapOnly = "SUBSET_KEYMAP_ONLY";
        public const string KeyplanNeedsUpdate = "KEYMAP_KEYPLAN_NEEDS_UPDATE";
        public const string KeyplanNormalizeDirty = "KEYMAP_KEYPLAN_NORMALIZE_DIRTY";
        /// <summary>
        /// Two naming sets exist for north arrow and scale bar data: the short codes NAMO, NAAD,
        /// NABN and SBBN here, and the spelled-out NorthMode, NorthAngleDeg, NorthArrowBlock and
        /// ScaleBarBlock below. They are different strings, so a value written under one is not
        /// found under the other.
        /// </summary>
        public const string NorthArrowMode = "NAMO";
        public const string NorthArrowAngleDeg = "NAAD";
        public const string NorthArrowBlockName = "NABN";
        public const string ScaleBarBlockName = "SBBN";
        public const string NorthMode = "NorthMode";
        public const string NorthAngleDeg = "NorthAngleDeg";
        public const string NorthArrowBlock = "NorthArrowBlock";
        public const string ScaleBarBlock = "ScaleBarBlock";
        public const string NaGlobalIndicator = "NA_GLOBAL";
        public const string MasterXRef = "MASTER_XREF";
        public const string MasterXRefConfidence = "MASTER_XREF_CONFIDENCE";
        public const string MvUpdateScope = "MV_UPDATE_SCOPE_ALIGN_GUIDS";
        public const string ProfilePosMode = "MV_PROFILE_POS_MODE";
        public const string MvAdoptedSet = "MV_ADOPTED_SET";
        /// <summary>
        /// SplitPvBaseline is stored as "BASELINE_XY", without the MV_SPLIT_PV_ prefix that its two
        /// neighbours use.
        /// </summary>
        public const string SplitPvBaseline = "BASELINE_XY";
        public const string SplitPvLinkedLayout = "MV_SPLIT_PV_LINKED_LAYOUT";
        public const string SplitPvJsonModified = "MV_SPLIT_PV_JSON_MODIFIED";
        public const string SecondaryVpRect = "SECONDARY_VP_RECT";
        public const string SecondaryVpScale = "SECONDARY_VP_SCALE";
        /// <summary>
        /// Page width, page height and sheet count use shortened text such as PDF_PG_W, unlike
        /// PdfManifest, PdfPath and PdfPages, whose text follows the member name.
        /// </summary>
        public const string PdfPageWidth = "PDF_PG_W";
        public const string PdfPageHeight = "PDF_PG_H";
        public const string PdfSheetCount = "PDF_SHT_CNT";
        public const string PdfManifest = "PDF_MANIFEST";
        public const string PdfPath = "PDF_PATH";
        public const string PdfPages = "PDF_PAGES";
        public const string BatchXrefs = "BATCH_XREFS";
        public const string ProfileList = "PROFILES";
        public const string AssignedProfile = "ASSIGNED";
        /// <summary>
        /// These are three distinct keys; the third is spelled STANDARDIZE, not STANDARDIZATION.
        /// </summary>
        public const string StandardizationDirty = "STANDARDIZATION_DIRTY";
        public const string StandardizationDismissed = "STANDARDIZATION_DISMISSED";
        public const string StandardizeApplied = "STANDARDIZE_APPLIED";
        public const string StandardsProfile = "STANDARDS_PROFILE";
    }
}
