/*
 * Gathers command-name strings as internal const fields, so other code in the assembly names a
 * command by its identifier instead of repeating the text. Every value starts with JALRATIX_ and
 * is upper case, and sub-prefixes such as PDF_, MV_ and PROBE_ mark families. Because they are
 * const, each value is copied into the using code at compile time, so the string is the real
 * identity. Renaming an identifier changes nothing at run time, while editing a value changes the
 * text that must match, and copies of the old text kept elsewhere will not follow. No two values
 * here repeat.
 */
using Autodesk.AutoCAD.Runtime;

namespace JalraTix.Tool
{
    /// <summary>
    /// Every AutoCAD command SheetAgent registers, in one place.
    /// </summary>
    internal static class Commands
    {
        /// <summary>
        /// The base sheet command. PdfBuildSheets and MvBuildSheets hold different strings, so
        /// comparing against this value never matches the PDF_ or MV_ forms.
        /// </summary>
        public const string BuildSheets = "JALRATIX_BUILD_SHEETS";
        public const string UpdateSheets = "JALRATIX_UPDATE_SHEETS";
        public const string UpdateKeymaps = "JALRATIX_UPDATE_KEYMAPS";
        public const string UpdateMatchlines = "JALRATIX_UPDATE_MATCHLINES";
        public const string UpdateAlignmentTiles = "JALRATIX_UPDATE_ALIGNMENT_TILES";
        public const string UpdateSheetAttributes = "JALRATIX_UPDATE_SHEET_ATTRIBUTES";
        /// <summary>
        /// JALRATIX_RETILE is a leading part of JALRATIX_RETILE_SECONDARY_VP, so any prefix or
        /// StartsWith test on this value would also accept the secondary-viewport command; compare
        /// whole strings.
        /// </summary>
        public const string Retile = "JALRATIX_RETILE";
        public const string RenameSheets = "JALRATIX_RENAME_SHEETS";
        public const string AddTile = "JALRATIX_ADD_TILE";
        /// <summary>
        /// The value runs PREVIEW and TILES together with no underscore, unlike the identifier and
        /// most other values, so text searches must use PREVIEWTILES.
        /// </summary>
        public const string PreviewTiles = "JALRATIX_PREVIEWTILES";
        public const string TrimMatchlines = "JALRATIX_TRIM_MATCHLINES";
        public const string AssignSector = "JALRATIX_ASSIGN_SECTOR";
        public const string ImportStandards = "JALRATIX_IMPORT_STANDARDS";
        public const string Standardize = "JALRATIX_STANDARDIZE";
        public const string StandardsProfile = "JALRATIX_STANDARDS_PROFILE";
        public const string AdoptLayouts = "JALRATIX_ADOPT_LAYOUTS";
        public const string AdoptClassify = "JALRATIX_ADOPT_CLASSIFY";
        public const string AdoptPickAlign = "JALRATIX_ADOPT_PICK_ALIGN";
        public const string ConfigAttributes = "JALRATIX_CONFIG_ATTRIBUTES";
        public const string ConfigKeymapHatch = "JALRATIX_CONFIG_KEYMAP_HATCH";
        public const string ConfigKeymapNa = "JALRATIX_CONFIG_KEYMAP_NA";
        /// <summary>
        /// The identifier ends in LocOpt but the value ends in MATCHLINE_LOCATION; look the command
        /// up by value, not by the identifier's spelling.
        /// </summary>
        public const string ConfigMatchlineLocOpt = "JALRATIX_CONFIG_MATCHLINE_LOCATION";
        public const string ConfigMatchlineStyle = "JALRATIX_CONFIG_MATCHLINE_STYLE";
        public const string ConfigNorthArrow = "JALRATIX_CONFIG_NORTH_ARROW";
        public const string ConfigScaleBar = "JALRATIX_CONFIG_SCALE_BAR";
        public const string ConfigSupportBlocks = "JALRATIX_CONFIG_SUPPORT_BLOCKS";
        public const string VpLabelBlock = "JALRATIX_VP_LABEL_BLOCK";
        public const string SupportVpLabel = "JALRATIX_SUPPORT_VP_LABEL";
        public const string PickNorthArrow = "JALRATIX_PICK_NORTH_ARROW";
        public const string PickScaleBar = "JALRATIX_PICK_SCALE_BAR";
        public const string ApplyLayersKeymaps = "JALRATIX_APPLY_LAYERS_KEYMAPS";
        public const string ApplyLayersProfileVp = "JALRATIX_APPLY_LAYERS_PROFILE_VP";
        public const string ApplyLayersVp = "JALRATIX_APPLY_LAYERS_VP";
        public const string KeymapLabel = "JALRATIX_KEYMAP_LABEL";
        public const string ResyncKeyplan = "JALRATIX_RESYNC_KEYPLAN";
        public const string SetKeymapArea = "JALRATIX_SET_KEYMAP_AREA";
        public const string SubsetKeymaps = "JALRATIX_SUBSET_KEYMAPS";
        public const string PaperSpaceElements = "JALRATIX_PAPER_SPACE_ELEMENTS";
        public const string AcceptProfilePositions = "JALRATIX_ACCEPT_PROFILE_POSITIONS";
        /// <summary>
        /// JALRATIX_PROFILE_SPLIT is a leading part of JALRATIX_PROFILE_SPLIT_SYNC, so only an
        /// exact comparison tells the two apart.
        /// </summary>
        public const string ProfileSplit = "JALRATIX_PROFILE_SPLIT";
        public const string ProfileSplitSync = "JALRATIX_PROFILE_SPLIT_SYNC";
        public const string DatumSplitFinetune = "JALRATIX_DATUM_SPLIT_FINETUNE";
        /// <summary>
        /// The value ends in SHEET_SET, while its neighbours SsmUpdate, PdfSsm and MvSsm use SSM,
        /// so the related names do not share one spelling.
        /// </summary>
        public const string SheetSet = "JALRATIX_SHEET_SET";
        public const string SsmUpdate = "JALRATIX_SSM_UPDATE";
        public const string EditSheetNames = "JALRATIX_EDIT_SHEET_NAMES";
        public const string ImportSheetData = "JALRATIX_IMPORT_SHEET_DATA";
        public const string ImportTb = "JALRATIX_IMPORT_TB";
        public const string SetTbFromDrawing = "JALRATIX_SET_TB_FROM_DRAWING";
        public const string SyncLabels = "JALRATIX_SYNC_LABELS";
        public const string SetSupportVp = "JALRATIX_SET_SUPPORT_VP";
        public const string RefreshSupportVp = "JALRATIX_REFRESH_SUPPORT_VP";
        public const string PreviewSupportVp = "JALRATIX_PREVIEW_SUPPORT_VP";
        public const string ApplySupportBlocks = "JALRATIX_APPLY_SUPPORT_BLOCKS";
        public const string SyncVpmax = "JALRATIX_SYNC_VPMAX";
        public const string SetSecondaryVp = "JALRATIX_SET_SECONDARY_VP";
        public const string PreviewSecondaryVp = "JALRATIX_PREVIEW_SECONDARY_VP";
        public const string RetileSecondaryVp = "JALRATIX_RETILE_SECONDARY_VP";
        public const string RevertCoverVp = "JALRATIX_REVERT_COVER_VP";
        public const string RevertMatchline = "JALRATIX_REVERT_MATCHLINE";
        public const string HealthCheck = "JALRATIX_HEALTH_CHECK";
        public const string HealthPanel = "JALRATIX_HEALTH_PANEL";
        public const string Repair = "JALRATIX_REPAIR";
        public const string VerifyNa = "JALRATIX_VERIFY_NA";
        /// <summary>
        /// Word order differs from the MV_ family, where the matching value is JALRATIX_MV_RESET
        /// rather than MV_RESET_PROJECT.
        /// </summary>
        public const string ResetProject = "JALRATIX_RESET_PROJECT";
        public const string ProjectNew = "JALRATIX_PROJECT_NEW";
        public const string ProjectScan = "JALRATIX_PROJECT_SCAN";
        public const string ProjectBuildOverview = "JALRATIX_PROJECT_BUILD_OVERVIEW";
        public const string ProjectUpdateOverview = "JALRATIX_PROJECT_UPDATE_OVERVIEW";
        public const string ProjectAddSubset = "JALRATIX_PROJECT_ADD_SUBSET";
        public const string ProjectManageSubsets = "JALRATIX_PROJECT_MANAGE_SUBSETS";
        /// <summary>
        /// From here through PdfUpdateSheets the values carry JALRATIX_PDF_. PdfBuildSheets,
        /// PdfUpdateSheets and PdfSsmUpdate mirror base commands, while PdfDetailVp, PdfImport and
        /// PdfReshuffle have no unprefixed twin in this class.
        /// </summary>
        public const string PdfBuildSheets = "JALRATIX_PDF_BUILD_SHEETS";
        public const string PdfDetailVp = "JALRATIX_PDF_DETAIL_VP";
        public const string PdfImport = "JALRATIX_PDF_IMPORT";
        public const string PdfReshuffle = "JALRATIX_PDF_RESHUFFLE";
        /// <summary>
        /// The value writes VPSIZE as one word, whereas MvSetVpSize uses JALRATIX_MV_SET_VP_SIZE
        /// with an underscore, so the two families cannot share one suffix match.
        /// </summary>
        public const string PdfSetVpSize = "JALRATIX_PDF_SET_VPSIZE";
        public const string PdfSsm = "JALRATIX_PDF_SSM";
        public const string PdfSsmUpdate = "JALRATIX_PDF_SSM_UPDATE";
        public const string PdfUpdateSheets = "JALRATIX_PDF_UPDATE_SHEETS";
        /// <summary>
        /// Counterparts of the sheet commands for the multi-view workflow. They use the JALRATIX_MV_
        /// prefix.
        /// </summary>
        public const string MvAddTile = "JALRATIX_MV_ADD_TILE";
        /// <summary>
        /// Not every MV_ value has a base twin: MvSetVpCount, MvToggleGapPreview and
        /// MvLayoutAdjustment have none here. Paired ones can be spelled differently, for example
        /// MvConfigAttr's CONFIG_ATTR against CONFIG_ATTRIBUTES and MvKeymapArea's KEYMAP_AREA
        /// against SET_KEYMAP_AREA.
        /// </summary>
        public const string MvApplySupportBlocks = "JALRATIX_MV_APPLY_SUPPORT_BLOCKS";
        public const string MvBuildSheets = "JALRATIX_MV_BUILD_SHEETS";
        public const string MvConfigAttr = "JALRATIX_MV_CONFIG_ATTR";
        public const string MvConfigNa = "JALRATIX_MV_CONFIG_NA";
        public const string MvConfigSb = "JALRATIX_MV_CONFIG_SB";
        public const string MvImportNames = "JALRATIX_MV_IMPORT_NAMES";
        public const string MvImportTb = "JALRATIX_MV_IMPORT_TB";
        public const string MvKeymapArea = "JALRATIX_MV_KEYMAP_AREA";
        public const string MvKeymapHatch = "JALRATIX_MV_KEYMAP_HATCH";
        public const string MvKeymapLabel = "JALRATIX_MV_KEYMAP_LABEL";
        public const string MvKeymapNa = "JALRATIX_MV_KEYMAP_NA";
        public const string MvLayoutAdjustment = "JALRATIX_MV_LAYOUT_ADJUSTMENT";
        public const string MvMatchlineStyle = "JALRATIX_MV_MATCHLINE_STYLE";
        public const string MvPreview = "JALRATIX_MV_PREVIEW";
        public const string MvPreviewPlanDuplicate = "JALRATIX_MV_PREVIEW_PLAN_DUPLICATE";
        public const string MvPreviewPlanProfile = "JALRATIX_MV_PREVIEW_PLAN_PROFILE";
        public const string MvProfileVpLabel = "JALRATIX_MV_PROFILE_VP_LABEL";
        public const string MvReset = "JALRATIX_MV_RESET";
        public const string MvRetile = "JALRATIX_MV_RETILE";
        public const string MvSetVpCount = "JALRATIX_MV_SET_VP_COUNT";
        public const string MvSetVpSize = "JALRATIX_MV_SET_VP_SIZE";
        public const string MvSplitProfileViews = "JALRATIX_MV_SPLIT_PROFILE_VIEWS";
        public const string MvProfileSplitRoundTrip = "JALRATIX_MV_PROFILE_SPLIT_ROUND_TRIP";
        public const string MvRevertProfileSplit = "JALRATIX_MV_REVERT_PROFILE_SPLIT";
        public const string MvSsm = "JALRATIX_MV_SSM";
        public const string MvSsmUpdate = "JALRATIX_MV_SSM_UPDATE";
        public const string MvToggleGapPreview = "JALRATIX_MV_TOGGLE_GAP_PREVIEW";
        public const string MvUpdateKeymaps = "JALRATIX_MV_UPDATE_KEYMAPS";
        public const string MvUpdateMatchlines = "JALRATIX_MV_UPDATE_MATCHLINES";
        public const string MvUpdateSheets = "JALRATIX_MV_UPDATE_SHEETS";
        public const string MvViewLabel = "JALRATIX_MV_VIEW_LABEL";
        public const string MvVpLabelBlock = "JALRATIX_MV_VP_LABEL_BLOCK";
        /// <summary>
        /// From here the values have no PDF_ or MV_ forms in this class; they cover account,
        /// diagnostics, external references, the panel, settings and the PROBE_ group.
        /// </summary>
        public const string ChangeAccount = "JALRATIX_CHANGE_ACCOUNT";
        public const string DebugXrefScan = "JALRATIX_DEBUG_XREF_SCAN";
        public const string DiagLicense = "JALRATIX_DIAG_LICENSE";
        public const string XrefPreflight = "JALRATIX_XREF_PREFLIGHT";
        public const string BatchXrefs = "JALRATIX_BATCH_XREFS";
        /// <summary>
        /// The identifier shortens the word to Pc, but the value spells it PROJECTCTRL.
        /// </summary>
        public const string PcAssign = "JALRATIX_PROJECTCTRL_ASSIGN";
        public const string ListAlignments = "JALRATIX_LIST_ALIGNMENTS";
        public const string NaOverride = "JALRATIX_NA_OVERRIDE";
        public const string NormalizeVp = "JALRATIX_NORMALIZE_VP";
        /// <summary>
        /// JALRATIX_PANEL is a leading part of PANEL_HIDE, PANEL_TOGGLE and PANEL_AUTOHIDE, so a
        /// StartsWith test on it would match all four; compare exact strings.
        /// </summary>
        public const string Panel = "JALRATIX_PANEL";
        public const string PanelHide = "JALRATIX_PANEL_HIDE";
        public const string PanelToggle = "JALRATIX_PANEL_TOGGLE";
        /// <summary>
        /// AUTOHIDE is one word in the value, unlike the identifier's Auto/Hide split.
        /// </summary>
        public const string PanelAutoHide = "JALRATIX_PANEL_AUTOHIDE";
        public const string Settings = "JALRATIX_SETTINGS";
        public const string ReportBug = "JALRATIX_REPORT_BUG";
        public const string ProbeDatumSplit = "JALRATIX_PROBE_DATUM_SPLIT";
        public const string ProbeDatumInputs = "JALRATIX_PROBE_DATUM_INPUTS";
        public const string ProbeLabels = "JALRATIX_PROBE_LABELS";
        public const string ProbeLabelDrag = "JALRATIX_PROBE_LABEL_DRAG";
        public const string ProbeLocalProfiles = "JALRATIX_PROBE_LOCAL_PROFILES";
        public const string ProbeProfileDetection = "JALRATIX_PROBE_PROFILE_DETECTION";
        /// <summary>
        /// This value runs PVPART together, while ProbePvBounds, ProbePvInverse and ProbePvStyle
        /// keep PV_ separate, so a search for PROBE_PV_ misses this one.
        /// </summary>
        public const string ProbePvPart = "JALRATIX_PROBE_PVPART";
        public const string ProbePvBounds = "JALRATIX_PROBE_PV_BOUNDS";
        public const string ProbePvInverse = "JALRATIX_PROBE_PV_INVERSE";
        public const string ProbePvStyle = "JALRATIX_PROBE_PV_STYLE";
        public const string ProbeSourceProfiles = "JALRATIX_PROBE_SOURCE_PROFILES";
        public const string ProbeStructDragStates = "JALRATIX_PROBE_STRUCT_DRAG_STATES";
        public const string ProbeStructTxTest = "JALRATIX_PROBE_STRUCT_TX_TEST";
    }
}
