/*
 * Holds the session-wide state for SheetAgentCommands, along with the fixed keys, role names,
 * messages and tolerances, kept as named constants. Every field is static, so one copy lasts for
 * the AutoCAD session and is shared by every document and command, except the two [ThreadStatic]
 * tuples, which each thread holds separately. Several run-state fields are volatile, so a write on
 * one thread is seen by reads on another without a lock. Three user32 imports read the cursor
 * position, convert screen points to window coordinates and post window messages. The three
 * methods give fixed answers (no manifest, a null summary with allBuilt false, and an empty
 * picture load), and NoInlining keeps each one a real call.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace JalraTix.Tool
{
    public partial class SheetAgentCommands
    {
        /// <summary>
        /// Static and readonly: the list object is created once per session and never replaced,
        /// though its entries can still be added or removed.
        /// </summary>
        private static readonly List<string> _visretainOffNoted = new List<string>();
        private static string _visretainOffPressing;
        private static Database _visretainOffPressingDb;

        /// <summary>
        /// A key string sits beside a dictionary, so one cached map can be tied to the key it was
        /// built for; both start null because neither has an initializer.
        /// </summary>
        private static string _pcSectorMapKey;
        private static Dictionary<string, string> _pcSectorMapCache;
        /// <summary>
        /// Volatile: a write on one thread is visible to later reads on other threads, and the JIT
        /// may not keep the value in a register across reads.
        /// </summary>
        private static volatile bool _civilApiKnownLoaded;
        /// <summary>
        /// A compile-time constant that starts with a lower-case word, so it reads as the
        /// continuation of a sentence rather than a sentence of its own.
        /// </summary>
        internal const string CivilNeededText =
            "the Civil 3D API (AeccDbMgd) did not load in this AutoCAD; Civil 3D or the Civil 3D Object Enabler is needed.";

        /// <summary>
        /// Two fixed words kept as constants, so a single spelling is used wherever they are
        /// compared or stored.
        /// </summary>
        internal const string CoverPressFit = "FIT";
        internal const string CoverPressRevert = "REVERT";
        private static string _coverPressButton;
        /// <summary>
        /// A native-sized integer rather than a Database reference: holding the number keeps no
        /// managed object alive, and comparing two such values is a plain integer comparison.
        /// </summary>
        private static nint _coverPressDb;
        /// <summary>
        /// A UTC time, which daylight-saving changes do not shift.
        /// </summary>
        private static DateTime _coverPressAtUtc;
        /// <summary>
        /// OrdinalIgnoreCase treats "Layout1" and "LAYOUT1" as the same entry, comparing character
        /// codes without culture rules.
        /// </summary>
        private static readonly HashSet<string> _coverVpEscapedThisRun = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        internal static bool _isShuttingDown;
        internal static bool MvVerboseLog;
        internal const string MvTileRole = "MV_TILE";
        private static readonly IProjectStateRepository _projectState;

        internal const string SplitPvRole = "MV_SPLIT_PV";
        internal const string SplitPvOutlineRole = "MV_SPLIT_OUTLINE";
        /// <summary>
        /// The suffix has two dots, so Path.GetExtension on "A.splitpv.json" returns only ".json",
        /// not the whole suffix.
        /// </summary>
        internal const string SplitPvJsonSuffix = ".splitpv.json";
        /// <summary>
        /// The d suffix makes this a double constant even though the value is whole.
        /// </summary>
        internal const double SplitPvStationBuffer = 10d;
        /// <summary>
        /// Each prefix ends in an underscore that separates it from any text placed after it. All
        /// of them begin with "MV_SPLIT_PV_", so a starts-with test on SplitPvRole + "_" matches
        /// every one.
        /// </summary>
        internal const string SplitPvAppliedPrefix = "MV_SPLIT_PV_APPLIED_";
        internal const string SplitPvCoveragePrefix = "MV_SPLIT_PV_COVERAGE_";
        internal const string SplitPvDirtyPrefix = "MV_SPLIT_PV_DIRTY_";
        internal const string SplitPvAlignFpPrefix = "MV_SPLIT_PV_ALIGN_FP_";
        internal const string SplitPvProfMlGapPrefix = "MV_SPLIT_PV_PROF_ML_GAP_";
        internal const string SplitPvLocalSrcPrefix = "MV_SPLIT_PV_LOCAL_SRC_";

        internal const string TbLayoutName = "_TEMPLATE_TB";
        private static readonly List<SheetError> _buildWarnings = new List<SheetError>();

        internal const string TileXDataAppName = "SHEETAGENT_TILE";
        internal const string TileTypePlan = "PLAN";
        internal const string TileTypeAlignment = "ALIGNMENT";
        internal const string TileTypeDual = "DUAL";
        internal const string TileTypePdf = "PDF";
        internal const string TwistModeComputed = "Computed";
        internal const string TwistModeLockedOverride = "LockedOverride";
        internal const string TwistModeFree = "Free";
        internal const string ScaleModeStandard = "Standard";
        internal const string ScaleModeCustom = "Custom";
        internal const string ExtentsModeAutoFit = "AutoFit";
        internal const string ExtentsModeManual = "Manual";
        /// <summary>
        /// As plain text the version sorts character by character, so "1.10.0" comes before
        /// "1.7.0"; System.Version compares the parts as numbers instead.
        /// </summary>
        internal const string CurrentMetadataVersion = "1.7.0";

        /// <summary>
        /// These are const, so each value is compiled into the code that uses it, and changing one
        /// means rebuilding that code.
        /// </summary>
        internal const double KeymapTitleTextHeight = 0.1;
        internal const double KeymapLabelGapFromVP = 0.12;
        internal const double KeymapLabelGapBetween = 0.05;
        internal const double TitleStripHeight = 0.5;
        internal const double VlbGapAboveLabel = 0.125;
        internal const double MvVpGapStacked = 1.5;

        internal static bool _devBypassLicense;
        internal static bool _testBypassLicense;
        /// <summary>
        /// An int rather than a bool, which allows Interlocked calls such as CompareExchange; those
        /// have no bool overload.
        /// </summary>
        private static int _activationDialogOpen;

        internal const string DatumSplitRequestPrefix = "MV_DATUM_SPLIT_REQ_";
        internal const string DatumSplitKind = "Datum";
        /// <summary>
        /// The datum split keeps its documents, paths, flags, handlers and stopwatches in static
        /// fields, so the state outlives any one method call and is still there for later event
        /// callbacks.
        /// </summary>
        private static Document _datumSplitLayoutDoc;
        private static string _datumSplitLayoutPath;
        private static string _datumSplitSourcePath;
        private static string _datumSplitAlignName;
        private static bool _datumSplitDrivenHorizontal;
        private static int _datumSplitScale;
        private static bool _datumSplitSourceOpened;
        private static bool _datumSplitScaleSwitched;
        private static bool _splitRerunPending;
        private static string _splitRerunAlignName;
        private static string _splitRerunLayoutDwg;
        private static string _splitRerunPvHandle;
        private static string _splitRerunSourceDwg;
        private static int _datumSplitDrivenGen;
        internal static string _datumSplitSourceLogPath;
        /// <summary>
        /// Keeping the handler delegates lets the same instances be passed to the matching remove,
        /// because an event unsubscribes only a delegate equal to the one it was given.
        /// </summary>
        private static DocumentCollectionEventHandler _datumSplitActivationHandler;
        private static EventHandler _datumSplitIdleHandler;
        private static EventHandler _datumSplitQuietHandler;
        /// <summary>
        /// The stopwatches start null and must be created or assigned before Start or Elapsed is
        /// used.
        /// </summary>
        private static Stopwatch _datumSplitQuietClock;
        private static Stopwatch _datumSplitSettleClock;
        private static int _datumSplitQuietTicks;
        private static Stopwatch _datumSplitIdleClock;

        internal static bool _kmSkipLayoutSwitch;
        private static readonly string[] KeymapSlots;
        internal const string KmLabelXDataAppName = "SHEETAGENT_KMLBL";
        internal const string KmLabelDictName = "SHEETAGENT_KM_LABEL";
        private static bool _warnedStandardsUnloaded;

        /// <summary>
        /// Uses the default ordinal comparer, so unlike the OrdinalIgnoreCase sets, keys here that
        /// differ only by letter case are separate entries.
        /// </summary>
        private static readonly Dictionary<string, double> _mlLtScaleMemory = new Dictionary<string, double>();
        /// <summary>
        /// Kept beside the dictionary as a native-sized integer, pairing the remembered scales with
        /// one drawing.
        /// </summary>
        private static nint _mlLtScaleMemoryDb;
        internal const string MlXDataAppName = "SHEETAGENT_ML";
        internal const string MlManualDictName = "SHEETAGENT_ML_MANUAL";
        internal const string MlLabelDictName = "SHEETAGENT_ML_LABEL";
        internal const double SeamMinSideFraction = 0.3;
        internal static string _testOverrideMatchlineMode;
        /// <summary>
        /// [ThreadStatic] gives every thread its own copy. Each thread starts with a tuple of three
        /// nulls, and a value stored on one thread cannot be seen from another.
        /// </summary>
        [ThreadStatic]
        private static (List<TileInfo>, Transaction, SeamContext) _svSeamCache;
        internal const string MlSheetsXDataAppName = "JALRATIX_ML_SHEETS";
        private static readonly List<string> _mlSnapWarnings = new List<string>();
        private static readonly List<string> _mlProfileGapWarnings = new List<string>();
        private static bool _mlSnapFlushArmed;
        private static string _mlSnapLabelForWarning;

        private static nint _mvOptimizeDb;
        private static ObjectId _mvOptimizePath;
        private static nint _mvOptimizeBuildDb;
        private static readonly HashSet<string> MvPerVpRoles;
        internal const string MvDupVp1TitleDefault = "EXISTING";
        internal const string MvDupVp2TitleDefault = "PROPOSED";
        internal const string CapitalizeNamesLabel = "Capitalize (all caps)";
        /// <summary>
        /// One millionth: a difference of 0.0000005 is smaller than this, and a difference of
        /// 0.000002 is larger.
        /// </summary>
        internal const double VpEditTolerance = 1e-06;

        private static readonly string[] MasterXRefNamePatterns;
        internal const double MasterXRefConfidenceCap = 0.95;
        internal static bool _testKeepDetachedBaselines;
        internal const string OneOrderAppName = "SHEETAGENT_ORDER";
        internal const string OverviewScalePinKey = "OVERVIEW_SCALE_PIN";
        internal const string OverviewScaleLastKey = "OVERVIEW_SCALE_LAST";
        /// <summary>
        /// The two \n characters leave an empty line between the first sentence and the second in
        /// the shown text.
        /// </summary>
        internal const string SettingsNotSavedText =
            "The DYNMODE setting could not be saved: Windows refused the write to your user settings.\n\nIt stays as it was.";

        private static readonly List<string> _pcRunPaperTroubles = new List<string>();
        /// <summary>
        /// Volatile makes each read see the latest write from any thread, but a read-then-write on
        /// these fields is still not atomic.
        /// </summary>
        private static volatile PcRunState _pcRunState;
        private static List<PcRunItem> _pcRunItems;
        private static volatile int _pcRunIndex;
        private static Document _pcRunAnchor;
        private static Document _pcRunCurrent;
        private static volatile bool _pcRunStepDone;
        private static volatile bool _pcRunOfflineBusy;
        private static bool _pcRunSuppressSummary;
        private static int _pcRunSkippedIndexes;
        private static Action<bool> _pcRunOnComplete;
        private static volatile int _pcRunStepSheets;
        private static volatile string _pcRunStepError;
        internal static volatile string _pcRunSyncError;
        internal static volatile bool _pcRunSyncNeedsClassic;
        private static bool _pcRunPumpBusy;
        private static string _pcRunSwitchPath;
        private static string _pcRunSwitchError;
        private static bool _pcRunSwitchOpenedByRun;
        /// <summary>
        /// A Windows Forms timer raises Tick on the thread that runs the message loop, so its
        /// handler runs in turn with UI work rather than in parallel with it.
        /// </summary>
        private static System.Windows.Forms.Timer _pcPostTimer;
        private static Stopwatch _pcRunClock;
        private static string _pcRunJsonPath;
        private static bool _pcRunKeepOpenSingle;
        private static bool _pcRunMultiVp;
        private static string _pcRunSsmDst;
        private static List<(string, string)> _pcRunSsmSkipped;
        private static List<string> _pcRunPublishSubsetIds;
        /// <summary>
        /// Kept as short, the Int16 type in which AutoCAD returns integer system variables, so a
        /// value read and written back needs no conversion.
        /// </summary>
        private static short _pcRunSavedFiledia;
        private static short _pcRunSavedProxynotice;
        private static short _pcRunSavedSsmAutoOpen;
        private static PcRunLedger _pcRunLedger;
        private static string _pcRunLedgerPath;
        private static bool _pcRunSsmPaletteWasOpen;
        private static double _pcRunCloseoutSeconds;
        private static bool _pcRunSavedSuspend;
        private static bool _pcRunPaletteWasVisible;
        /// <summary>
        /// System.Threading.Timer runs its callback on a thread-pool thread, where AutoCAD objects
        /// are not meant to be used. The timer must stay referenced, as this field does, or it can
        /// be collected and stop firing.
        /// </summary>
        private static System.Threading.Timer _pcRunWatchdog;
        private static int _pcRunWatchdogWarnedIndex;
        private static PcRunProgressForm _pcRunProgress;
        private static Stopwatch _pcRunTotalClock;
        internal static Stopwatch _pcPressClock;
        private static double _pcRunAvgSecPerSheet;
        private static int _pcRunSheetsPlanned;
        private static int _pcRunSheetsDone;
        private static object _pcRunMeter;
        private static double _pcRunCloseoutLearned;
        private static int _pcRunQuietTicks;
        private static Stopwatch _pcRunSettleClock;
        private static bool _pcRunClosePosted;
        private static bool _pcRunCloseDone;
        private static string _pcRunCloseError;
        private static bool _pcRunSettleAnnounced;

        internal const string PcEdgeTileRole = "PRJ_EDGE_TILE";
        /// <summary>
        /// U+001F is the ASCII unit separator, a control character that ordinary typed names do not
        /// contain. Joining two strings with it and splitting on it again therefore returns the
        /// original two parts.
        /// </summary>
        internal const char PcLabelPushKeySep = '\u001F';
        private static string _pcRunProfileMissingName;
        private static readonly List<string> _pcRunProfileMissingDrawings = new List<string>();
        private static readonly List<string> _pcRunSupportVpTroubles = new List<string>();
        private static readonly List<string> _pcLegendOwnAcross = new List<string>();
        private static readonly List<(string, string)> _pcRunKeptOwn = new List<(string, string)>();
        private static readonly HashSet<string> _pcRunKeptOwnFiles = new HashSet<string>();
        private static PcPaperElementsCapture _pcRunPaperElements;
        private static Dictionary<string, List<(int, string)>> _pcRunPaperFiles;
        private static readonly Dictionary<string, string> _pcRunPaperOwnDrawing = new Dictionary<string, string>();
        private static readonly List<PcRenamePlan> _pcRunRenames = new List<PcRenamePlan>();
        internal static readonly List<string> PcRunSsmWarnings = new List<string>();
        internal static bool PcBackgroundPublish;
        private static PcSupportVpCapture _pcRunSupportVps;
        private static readonly Dictionary<string, string> _pcRunSupportVpOwnDrawing = new Dictionary<string, string>();
        internal const string PcVpLayerName = "SHT-PC-VP";
        internal const string PcKeymapVpLayerName = "SHT-PC-VP-KEY";
        private static bool _pcPaletteRerouteNeeded;
        /// <summary>
        /// Each cache is a path, a tick count and a value, so a stored result can be tied to one
        /// file at one timestamp.
        /// </summary>
        private static string _pcHealthFpCachePath;
        private static long _pcHealthFpCacheTicks;
        private static string _pcHealthFpCacheValue;
        private static string _pcHealthDefCachePath;
        private static long _pcHealthDefCacheTicks;
        private static ProjectDefinition _pcHealthDefCacheValue;
        internal static bool _pcSyncRebuiltFresh;
        private static string _pcStaleFilesCachePath;
        private static long _pcStaleFilesCacheTicks;
        private static int _pcStaleFilesCacheValue;
        internal const string PcNotPcAppName = "SHEETAGENT_NOT_PC";

        private static string _pcTeardownStop;
        private static readonly List<string> _profCovWarnings = new List<string>();
        private static bool _profCovFlushArmed;
        /// <summary>
        /// Angle brackets are not allowed in Windows file names, so this marker cannot equal a real
        /// file name.
        /// </summary>
        internal const string ProfileSourceHostSentinel = "<HOST>";
        /// <summary>
        /// Stations 100.004 and 100.012 differ by 0.008, which is within 0.01; stations 100.00 and
        /// 100.02 are not.
        /// </summary>
        internal const double ProfileRecordStationTol = 0.01;
        /// <summary>
        /// WriteIndented puts each property on its own indented line. Reusing one options instance
        /// also lets System.Text.Json keep its cached type metadata.
        /// </summary>
        private static readonly System.Text.Json.JsonSerializerOptions _splitPvJsonOpts =
            new System.Text.Json.JsonSerializerOptions { WriteIndented = true };
        internal static int _splitSyncScalePasses;
        internal static bool SplitProfileViewsAutoAccept;
        internal static bool MvUpdateSaveLayoutAfter;
        internal static bool ProfileSplitUnattended;
        internal static readonly List<string> RoundTripSourceNotes = new List<string>();
        internal static string ProfileSplitRoundTripLayoutPath;
        private static Action _pcSplitTakeOverUndo;

        internal const string SplitIdLabelLayer = "SHT-SPLIT-ID";
        private static string _syncLabelsAskDoc;
        private static DateTime _syncLabelsAskUtc;
        internal const string SplitLabelsLayerZeroFix =
            "Give each label style its own layer in Toolspace > Settings > Profile > Label Styles (for example C-ROAD-PROF-TEXT), or set the default in Drawing Settings > Object Layers > Profile-Labeling.";
        private static readonly List<string> _layerZeroSaid = new List<string>();

        internal const string SplitDirtyHash = "SPLIT_DIRTY";

        /// <summary>
        /// A separate options object with the same indented setting as the split one.
        /// </summary>
        private static readonly System.Text.Json.JsonSerializerOptions _projJsonOpts =
            new System.Text.Json.JsonSerializerOptions { WriteIndented = true };

        internal static string _pcIndexPresetSheetNo;
        internal static string _pcIndexPresetSheetName;

        internal const string SecondaryTemplateNotePrefix =
            "SECONDARY VP AREA NO LONGER CONTROLS";
        /// <summary>
        /// Built from the prefix at compile time, so the full note always begins with
        /// SecondaryTemplateNotePrefix and a starts-with test on the prefix matches it.
        /// </summary>
        internal const string SecondaryTemplateNoteText =
            SecondaryTemplateNotePrefix + " VP LOCATION ON SHEETS - SHEETS DIFFER";
        internal const string SecondaryVpClipRole = "SECONDARY_VP_CLIP";
        private static bool _ssmStampAddedRows;
        internal const string SsmPagePropName = "PageNumber";
        internal const string SsmTotalPropName = "TotalSheets";
        /// <summary>
        /// Case-insensitive keys, so paths that differ only in letter case share one entry; each
        /// value pairs a time with a string and a flag.
        /// </summary>
        private static readonly Dictionary<string, (DateTime, string, bool)> _ssmPresenceCache
            = new Dictionary<string, (DateTime, string, bool)>(System.StringComparer.OrdinalIgnoreCase);

        internal const string StandardsProfileSetOnTheControlMessage =
            "This drawing follows its Project Control. The standards profile is changed on the Project Control drawing; the discipline drawings follow at the next Build Set > Update.";
        internal const string StandardsProfileNoStandardsMessage =
            "No Company Standards are loaded.\nUse Import Standards on the Welcome tab first.";
        internal const string StandardsProfileNoProfilesMessage =
            "The loaded Company Standards have no profiles.\nThis drawing follows the Company Default.\nProfiles are added in the Company Standards workbook.";

        internal const double SupportVpPaperSizeTol = 0.01;
        private static readonly bool[] SupportVpFarCorner;
        private static readonly bool[] SupportVpHighCorner;
        internal const double SupportVpMinPaperSide = 0.1;
        /// <summary>
        /// A second per-thread tuple like the seam cache, but holding a path-route context; each
        /// thread sees only what it stored itself.
        /// </summary>
        [ThreadStatic]
        private static (List<TileInfo>, Transaction, PathRouteContext) _svPathRouteCache;

        private static bool _trimAfterUpdate;
        private static long _canaryToken;
        internal static bool UpdateCancelledByRefusal;
        internal static bool MvuLayoutTouchedInRun;
        internal static string MvuLayoutAtStart;
        internal static bool MvBuildSessionCeremony;
        internal static bool _mvBuildLane;
        /// <summary>
        /// These static readonly fields have no initializer here, and a static readonly field can
        /// be assigned only at its declaration or in the static constructor.
        /// </summary>
        private static readonly string[] _userAnnotationFragments;
        private static readonly HashSet<string> OwnedVpRoles;
        private static readonly HashSet<string> PlanVpRoles;
        private static readonly HashSet<string> ProfileVpRoles;
        private static readonly ApplyLayersKind ApplyLayersViewportKind;
        private static readonly ApplyLayersKind ApplyLayersProfileKind;
        private static readonly ApplyLayersKind ApplyLayersKeymapsKind;

        /// <summary>
        /// GetCursorPos fills the point with the cursor position in screen pixels and returns false
        /// on failure.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetCursorPos")]
        private static extern bool Win32GetCursorPos(ref Win32Point pt);

        /// <summary>
        /// ScreenToClient converts a screen point, in place, into coordinates relative to the
        /// client area of window hWnd.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ScreenToClient")]
        private static extern bool Win32ScreenToClient(nint hWnd, ref Win32Point pt);

        /// <summary>
        /// PostMessage queues the message on the window's thread and returns at once, without
        /// waiting for it to be handled.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool Win32PostMessage(nint hWnd, int msg, nint wParam, nint lParam);

        /// <summary>The drawing's sheet manifest, keyed by sheet id; null when it has none.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Dictionary<string, SheetIndexEntry> LoadProjectManifest(Document doc) => null;

        /// <summary>The palette's line about the project control's sheets; allBuilt when every one is built.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string GetPcTileSummary(Transaction tr, Dictionary<string, SheetIndexEntry> manifest, out bool allBuilt)
        {
            // An out parameter must be assigned on every return path, and setting it to false
            // means a caller never gets allBuilt true from this method.
            allBuilt = false;
            // Returns null, the same as the manifest loader, so no summary text comes back
            // whatever manifest is passed in.
            return null;
        }

        /// <summary>Loads the palette's picture once, on first show.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void EnsurePictureLoaded() { }
    }
}
