/*
 * Sets the starting values of the static fields assigned here, in a static constructor that the
 * runtime runs once, before the type is first used. Lists and sets start empty or pre-filled, and
 * database handles start at IntPtr.Zero or ObjectId.Null. The three ApplyLayersKind descriptors
 * are built last, from role sets assigned earlier in the same constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;
public partial class SheetAgentCommands
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	static SheetAgentCommands()
	{
		_visretainOffNoted = new List<string>();
		_coverPressButton = "";
		_coverPressDb = IntPtr.Zero;
		// The set ignores case, so one viewport key written in different casings counts as a
		// single entry.
		_coverVpEscapedThisRun = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		_isShuttingDown = false;
		MvVerboseLog = false;
		_projectState = new NodProjectStateRepository();
		_buildWarnings = new List<SheetError>();
		_devBypassLicense = false;
		_testBypassLicense = false;
		_datumSplitSourceLogPath = "";
		_kmSkipLayoutSwitch = true;
		KeymapSlots = new string[] { "A", "B" };
		_mlLtScaleMemory = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
		_mlLtScaleMemoryDb = IntPtr.Zero;
		_testOverrideMatchlineMode = null;
		_mlSnapWarnings = new List<string>();
		_mlProfileGapWarnings = new List<string>();
		_mlSnapLabelForWarning = "round";
		_mvOptimizeDb = IntPtr.Zero;
		_mvOptimizePath = ObjectId.Null;
		_mvOptimizeBuildDb = IntPtr.Zero;
		MvPerVpRoles = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "MV_NA", "MV_VIEW_LABEL", "MV_SCALE_LABEL", "MV_STATION_LABEL" };
		MasterXRefNamePatterns = new string[] { "SURVEY", "BASE", "TOPO", MvDupVp1TitleDefault, "EX_", "EXIST", "BASEMAP", "CONTROL", "BOUNDARY", "PROP", "RIGHT_OF_WAY", "ROW" };
		_testKeepDetachedBaselines = false;
		_pcRunPaperTroubles = new List<string>();
		_pcRunState = PcRunState.Idle;
		_pcRunSavedFiledia = 1;
		_pcRunSavedProxynotice = 1;
		_pcRunSavedSsmAutoOpen = 1;
		// -1 is below every valid zero-based index, so it cannot match a real entry.
		_pcRunWatchdogWarnedIndex = -1;
		_pcRunProfileMissingDrawings = new List<string>();
		_pcRunSupportVpTroubles = new List<string>();
		_pcLegendOwnAcross = new List<string>();
		_pcRunKeptOwn = new List<ValueTuple<string, string>>();
		_pcRunKeptOwnFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		_pcRunPaperOwnDrawing = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		_pcRunRenames = new List<PcRenamePlan>();
		PcRunSsmWarnings = new List<string>();
		_pcRunSupportVpOwnDrawing = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		_profCovWarnings = new List<string>();
		_splitPvJsonOpts = new JsonSerializerOptions
		{
			WriteIndented = true,
			PropertyNamingPolicy = JsonNamingPolicy.CamelCase
		};
		_splitSyncScalePasses = 0;
		RoundTripSourceNotes = new List<string>();
		_layerZeroSaid = new List<string>();
		_projJsonOpts = new JsonSerializerOptions
		{
			WriteIndented = true,
			PropertyNamingPolicy = JsonNamingPolicy.CamelCase
		};
		// Entries are keyed case-insensitively and hold the time the result was taken, the raw
		// output text and whether the call succeeded.
		_ssmPresenceCache = new Dictionary<string, (DateTime At, string RawOutput, bool Success)>(StringComparer.OrdinalIgnoreCase);
		// This array is read together with SupportVpHighCorner by index. Index 0 gives far=false,
		// high=false; 1 gives true, false; 2 gives true, true; 3 gives false, true. Consecutive
		// indices therefore step around the four corners.
		SupportVpFarCorner = new bool[] { false, true, true, false };
		SupportVpHighCorner = new bool[] { false, false, true, true };
		_canaryToken = -7046029254386353131L;
		MvBuildSessionCeremony = false;
		_mvBuildLane = false;
		_userAnnotationFragments = new string[] { "MATCHLINE", "MATCH LINE", "MTCH", "MLINE", "M-LINE", "M_LINE", "VIEWPORT TITLE", "VP TITLE", "TITLE" };
		// Role lookups ignore case, so a role stored as "mv_vp" still matches "MV_VP".
		OwnedVpRoles = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "VP", "MV_VP", "MV_PROFILE_VP", "MV_TPL_VP", "KEYMAP_VP", "KEYMAP_VP_2", "PDF_VP", "SUPPORT_VP", "SECONDARY_VP" };
		PlanVpRoles = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "VP", "MV_VP" };
		ProfileVpRoles = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "MV_PROFILE_VP" };
		// These descriptors must come after PlanVpRoles and ProfileVpRoles are assigned, because
		// TargetRoles takes the set reference at this point. Built earlier, they would hold null.
		ApplyLayersViewportKind = new ApplyLayersKind
		{
			ModeName = "Viewports",
			CommandName = "JALRATIX_APPLY_LAYERS_VP",
			ConfirmEntitlement = false,
			SourceNoun = "viewport",
			RefuseSource = RefuseViewportLayerSource,
			CaptureName = "TransientCapture",
			CapturedFromPrefix = " from '",
			TargetRoles = PlanVpRoles,
			KeymapTargets = false,
			TrackErrorTelemetry = true,
			ErrorLogCategory = "VpFreeze.ApplyLayers"
		};
		ApplyLayersProfileKind = new ApplyLayersKind
		{
			ModeName = "Profile Viewports",
			CommandName = "JALRATIX_APPLY_LAYERS_PROFILE_VP",
			ConfirmEntitlement = false,
			SourceNoun = "viewport",
			RefuseSource = RefuseProfileLayerSource,
			CaptureName = "TransientCapture",
			CapturedFromPrefix = " from '",
			TargetRoles = ProfileVpRoles,
			KeymapTargets = false,
			TrackErrorTelemetry = true,
			ErrorLogCategory = "VpFreeze.ApplyLayers"
		};
		// Keymap mode passes no role set and sets KeymapTargets instead. It is the only kind here
		// with ConfirmEntitlement on and error telemetry off.
		ApplyLayersKeymapsKind = new ApplyLayersKind
		{
			ModeName = "Keymaps",
			CommandName = "JALRATIX_APPLY_LAYERS_KEYMAPS",
			ConfirmEntitlement = true,
			SourceNoun = "keymap viewport",
			RefuseSource = RefuseKeymapLayerSource,
			CaptureName = "TransientKeymapCapture",
			CapturedFromPrefix = " from keymap in '",
			TargetRoles = null,
			KeymapTargets = true,
			TrackErrorTelemetry = false,
			ErrorLogCategory = "VpFreeze.ApplyKeymaps"
		};
	}
}
