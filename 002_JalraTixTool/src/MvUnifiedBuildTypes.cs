/*
 * Holds the named state packets that the multi-viewport build and update steps pass between them.
 * MvBuildContext covers a whole build run, MvBuildSheetContext and MvBuildSheetInput cover one
 * sheet, MvBuildVpContext and MvBuildVpInput cover one viewport, and MvUpdateContext covers an
 * update run. Each packet is a sealed class of public mutable fields with no constructor or
 * initializers, so every collection starts null, every number zero and every bool false until a
 * caller fills it. The sheet and viewport packets carry a Build reference, so several of them can
 * share one MvBuildContext and see each other's writes through it.
 */
namespace JalraTix.Tool {

    // ═══ CENTRAL STATE PACKETS ═══
    // Named fields replacing position-keyed locals in the extracted build/update
    // methods. No control flow; packets capture state only.

    /// <summary>
    /// Shared scope for a mv-build run: source, tiles, manifest and sheet plan.
    /// </summary>
    internal sealed class MvBuildContext {
        /// <summary>
        /// Db, Tr and Ed are references only; the class is not IDisposable, so ending the
        /// Transaction is left to the code that started it.
        /// </summary>
        public Autodesk.AutoCAD.DatabaseServices.Database Db;
        public Autodesk.AutoCAD.DatabaseServices.Transaction Tr;
        public Autodesk.AutoCAD.EditorInput.Editor Ed;

        // Tiling mode
        public MvTileMode TileMode;
        /// <summary>
        /// A bool field cannot tell "not yet set" apart from false; set these before any step reads
        /// them, or that step sees false.
        /// </summary>
        public bool IsPlanProfile;
        public bool IsDupAlignBased;
        /// <summary>
        /// VpCount is 0 until assigned, so a loop up to it runs no times, and an integer division
        /// by it throws DivideByZeroException.
        /// </summary>
        public int VpCount;
        public bool IsPathOrAlign;

        // Tiles
        public System.Collections.Generic.List<TileInfo> TileInfos;
        /// <summary>
        /// TilePolylines is a list separate from TileInfos; nothing in the type keeps their lengths
        /// or order matched, so pairing index i of one with index i of the other is up to the code
        /// that fills them.
        /// </summary>
        public System.Collections.Generic.List<Autodesk.AutoCAD.DatabaseServices.Polyline> TilePolylines;
        /// <summary>
        /// The Dictionary indexer throws KeyNotFoundException for an absent key, so TryGetValue is
        /// the way to look up a sheet id that may have no entry.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, Autodesk.AutoCAD.DatabaseServices.ObjectId> MvTilePolyBySheetId;
        /// <summary>
        /// Keyed by int; the type does not require every position in TileInfos to have an entry
        /// here.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, string> TileAlignGuids;
        public System.Collections.Generic.List<string> UniqueAlignGuids;
        public bool IsMultiAlignment;
        public string MatchlineModeMV;
        public bool IsDualVpSingleTile;

        // Sheet plan
        public int TilesPerSheet;
        public int N;
        /// <summary>
        /// Each element is a named tuple (start, end); the names exist only for the compiler, so
        /// swapping the element order would silently swap values in positional deconstruction.
        /// </summary>
        public System.Collections.Generic.List<(int start, int end)> SheetTileRanges;
        /// <summary>
        /// TotalSheets is stored apart from SheetTileRanges.Count, so the two disagree if only one
        /// of them is updated.
        /// </summary>
        public int TotalSheets;
        public Autodesk.AutoCAD.DatabaseServices.LayoutManager Lm;
        public System.Collections.Generic.List<SheetData> ImportedSheets;
        public System.Collections.Generic.Dictionary<string, SheetIndexEntry> Manifest;
        public System.Collections.Generic.List<string> BuiltLayouts;
        /// <summary>
        /// The default ObjectId has IsNull true, which is what this field holds until it is
        /// assigned.
        /// </summary>
        public Autodesk.AutoCAD.DatabaseServices.ObjectId XrefBtrId;
        public string TbLayer;

        // Viewport area
        public double VpMinX;
        /// <summary>
        /// VpMinX and VpMinY default to 0.0, which is also a valid coordinate, so an unset value
        /// cannot be told apart by the number alone.
        /// </summary>
        public double VpMinY;
        public double OrigMvVpW;
        public double OrigMvVpH;
        /// <summary>
        /// A single SheetData reference, null until set.
        /// </summary>
        public SheetData OverviewSheet;
    }

    /// <summary>
    /// Per-sheet scope for a mv-build orchestrator (BuildUnifiedMultiViewport):
    /// everything that varies per viewport-set.
    /// </summary>
    internal sealed class MvBuildSheetContext {
        /// <summary>
        /// Points to the run-wide context; any number of sheet packets may hold the same
        /// MvBuildContext object.
        /// </summary>
        public MvBuildContext Build;

        // Per-viewport-set locals
        public string LayoutName;
        public int SheetIdx;
        /// <summary>
        /// StartTile and EndTile are two ints with no order check, so EndTile below StartTile can
        /// be stored.
        /// </summary>
        public int StartTile;
        public int EndTile;

        // Per-set viewport-derived render intent
        public double FirstVpTwistAngle;
        public int FirstVpEffectiveScale;

        // Per-set view overlay
        public string ViewFormat;
        public string ViewMode;
        public double OverlapModel;

        /// <summary>
        /// The flag and the two Dup titles are filled independently; the titles stay null unless
        /// assigned, even when the flag is true.
        /// </summary>
        public bool IsPlanDuplicate;
        public string DupVp1Title;
        public string DupVp2Title;
    }

    /// <summary>
    /// Inputs to the per-sheet build step of BuildUnifiedMultiViewport.
    /// </summary>
    internal sealed class MvBuildSheetInput {
        // Required
        public MvBuildContext Build;
        /// <summary>
        /// These are fields of their own, separate from the same-named fields on Build; assigning
        /// one does not set the other, though both point at one list object if the caller copies
        /// the reference across.
        /// </summary>
        public System.Collections.Generic.List<(int start, int end)> SheetTileRanges;
        public string TbLayoutName;
        /// <summary>
        /// Scale is an int, so a fractional scale cannot be held here.
        /// </summary>
        public int Scale;
        public System.Collections.Generic.List<SheetData> ImportedSheets;

        // Behavior
        public bool UseMvTitleCounter;

        public double Overlap;
        /// <summary>
        /// Enum fields such as Arrangement, TileMode and DupBasePattern start at their zero value
        /// until set.
        /// </summary>
        public MvArrangement Arrangement;
        public double VpW;
        public double HSpacingBuild;
        public double SingleVpH;
        public double OrigMvVpAreaCenterX;
        public double VpGap;
        public double SbsBottomBuild;
        public double TitleStripH;
        public bool UseTemplate;
        /// <summary>
        /// UseTemplate and TemplateSlots are set separately; UseTemplate true with TemplateSlots
        /// null can be stored.
        /// </summary>
        public System.Collections.Generic.List<MvTemplateSlot> TemplateSlots;
        public bool IsAlignMode;
        public bool PpPlanOnTop;
        public double PlanVpH_build;
        public double ProfileVpH_build;
        /// <summary>
        /// BuildGridCols and BuildGridRows both default to 0 until set.
        /// </summary>
        public int BuildGridCols;
        public int BuildGridRows;
        public string ViewFormat;
        public string ViewMode;
        /// <summary>
        /// MlAlignObjMV is an Alignment and MlPathPlineObjMV a Polyline, held as two separate
        /// references; either or both may be null.
        /// </summary>
        public Autodesk.Civil.DatabaseServices.Alignment MlAlignObjMV;
        public Autodesk.AutoCAD.DatabaseServices.Polyline MlPathPlineObjMV;
        public double MlStoredTileLengthMV;
        public bool IsPlanDuplicate;
        public string DupVp1Title;
        public string DupVp2Title;
        public bool IsPathOrAlignMV;
        public MvTileMode TileMode;
        public MvDupBasePattern DupBasePattern;

        // Placement carriers
        public bool StationsGoRightPhysical;
        public bool StationsGoRight;
        public bool IsPathReversed;
        public double FirstTileRotation;
        /// <summary>
        /// HashSet.Add returns false and stores nothing for a key already present, so a key added
        /// twice is kept once.
        /// </summary>
        public System.Collections.Generic.HashSet<string> MvModelMatchlineDedup;
        /// <summary>Alignment instances by GUID.</summary>
        public System.Collections.Generic.Dictionary<string, Autodesk.Civil.DatabaseServices.Alignment> AlignmentsByGuid;
    }

    /// <summary>
    /// Per-viewport loop context of the sheet build, in named-field form.
    /// </summary>
    internal sealed class MvBuildVpContext {
        /// <summary>
        /// Holds the shared MvBuildContext reference, like the sheet packets do.
        /// </summary>
        public MvBuildContext Build;

        // Per-viewport
        public Autodesk.AutoCAD.DatabaseServices.Viewport Vp;
        public TileInfo Tile;
        public bool IsProfileVp;
        public bool IsDupVp;
        public bool IsDualVpSingleTile;
        public string LayoutName;
        public string MvBuildSheetName;
        public string MvBuildSheetArea;
        public int MvBuildEffectiveScale;
        public double VpW;
        public double TitleStripH;

        // Placement of the viewport and its strip
        public string Designation;
        /// <summary>
        /// TplSlot is a single MvTemplateSlot and TemplateSlots the whole list; the type does not
        /// check that TplSlot is in TemplateSlots.
        /// </summary>
        public MvTemplateSlot TplSlot;
        public System.Collections.Generic.List<MvTemplateSlot> TemplateSlots;
        public double VpCenterX;
        public double VpCenterY;
        /// <summary>
        /// VpWLocal and SingleVpHLocal are fields distinct from VpW here and from SingleVpH on the
        /// inputs.
        /// </summary>
        public double VpWLocal;
        public double SingleVpHLocal;
        /// <summary>
        /// No order check ties these two, so StripLeftX greater than StripRightX can be stored.
        /// </summary>
        public double StripLeftX;
        public double StripRightX;
        /// <summary>
        /// Vi defaults to 0, the same value as a first index, so an unset Vi reads as the first
        /// position.
        /// </summary>
        public int Vi;
        /// <summary>
        /// EffectiveScale and MvBuildEffectiveScale are two separate int fields and may differ.
        /// </summary>
        public int EffectiveScale;
        public MvArrangement Arrangement;
        public bool IsPlanDuplicate;
        public double SbsBottomBuild;
        public string DupVp1Title;
        public string DupVp2Title;
    }

    /// <summary>
    /// Inputs to the per-viewport inner loop of the sheet build.
    /// </summary>
    internal sealed class MvBuildVpInput {
        /// <summary>
        /// Shares the run-wide MvBuildContext; StartTile is 0 until set.
        /// </summary>
        public MvBuildContext Build;
        public int StartTile;
        public MvArrangement Arrangement;

        // Sheet-band locals the inner loop reads
        public double VpW;
        public double SingleVpH;
        public double OrigMvVpAreaCenterX;
        public double HSpacingBuild;
        public double VpGap;
        /// <summary>
        /// VpAreaBottom and SbsStartX are carried by this input and not by MvBuildSheetInput.
        /// </summary>
        public double VpAreaBottom;
        public double SbsStartX;
        public double SbsBottomBuild;
        public double TitleStripH;
        public bool UseTemplate;
        public System.Collections.Generic.List<MvTemplateSlot> TemplateSlots;
        public bool IsAlignMode;
        public bool PpPlanOnTop;
        public double PlanVpH_build;
        public double ProfileVpH_build;
        public int BuildGridCols;
        public int BuildGridRows;
        public int Scale;
        public string ViewFormat;
        public string ViewMode;
        public Autodesk.Civil.DatabaseServices.Alignment MlAlignObjMV;
        /// <summary>
        /// With the default string comparer, keys compare case-sensitively, so the same GUID
        /// written in upper and lower case would be two keys.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, Autodesk.Civil.DatabaseServices.Alignment> AlignmentsByGuid;
        public Autodesk.AutoCAD.DatabaseServices.Polyline MlPathPlineObjMV;
        public double MlStoredTileLengthMV;
        public bool IsPlanDuplicate;
        public string DupVp1Title;
        public string DupVp2Title;
        public string LayoutName;
        public string MvBuildSheetName;
        public string MvBuildSheetArea;
        public int MvBuildEffectiveScale;
    }

    /// <summary>
    /// Named locals of the mv-update orchestration. Capture groups:
    /// SOURCE / STATE.
    /// </summary>
    internal sealed class MvUpdateContext {
        /// <summary>
        /// References only; this class does not dispose the Database, Transaction or Editor it
        /// holds.
        /// </summary>
        public Autodesk.AutoCAD.DatabaseServices.Database Db;
        public Autodesk.AutoCAD.DatabaseServices.Transaction Tr;
        public Autodesk.AutoCAD.EditorInput.Editor Ed;

        // ═══ Capture (SOURCE): viewport + sheet-tool stamps (main Update spine) ═══
        public double VpMinX;
        public double VpMinY;
        public double VpW;
        public double VpH;
        public int VpCount;
        /// <summary>
        /// ScaleStr and Scale are a string and an int side by side; the type keeps nothing that
        /// ties one to the other.
        /// </summary>
        public string ScaleStr;
        public int Scale;
        public double Overlap;
        public MvTileMode TileMode;
        public double OrigMvVpW;
        public double OrigMvVpH;
        public double OrigMvVpAreaCenterX;
        public MvArrangement Arrangement;
        public string ViewFormatEarly;
        public string ViewModeEarly;
        public string OldFmt;
        public string OldMode;
        public double StoredTileLength;
        public bool IsPlanDuplicateU;
        public bool IsDualVpSingleTileU;
        public bool IsAlignMode;
        public string DupVp1TitleU;
        public string DupVp2TitleU;
        public bool PpPlanOnTopU;
        public double TitleStripH;
        public double VpGap;
        public double HSpacingBuild;
        public double SingleVpH;
        public int UpdateGridRows;
        public int UpdateGridCols;
        /// <summary>
        /// N is 0 until set.
        /// </summary>
        public int N;
        /// <summary>
        /// MaxSlotH_plan and MaxSlotH_prof are fields separate from MaxSlotH.
        /// </summary>
        public double MaxSlotW;
        public double MaxSlotH;
        public double MaxSlotH_plan;
        public double MaxSlotH_prof;
        public MvDupBasePattern DupBasePatternU;
        public bool IsDupAlignBasedU;
        public bool IsPathMode;
        public bool IsFreeMode;
        public string TbPath;
        public string TbLayer;
        public string TbXrefName;
        public string TbLayoutName;
        /// <summary>
        /// Manifest and the ManifestedSheetIds set below are separate collections, so they can hold
        /// different keys.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, SheetIndexEntry> Manifest;
        public bool IsPathOrAlign;
        public System.Collections.Generic.List<TileInfo> AllTileInfos;
        public System.Collections.Generic.List<Autodesk.AutoCAD.DatabaseServices.Polyline> AllTilePolylines;
        public System.Collections.Generic.Dictionary<string, Autodesk.AutoCAD.DatabaseServices.ObjectId> MvTilePolyBySheetId;
        public System.Collections.Generic.HashSet<string> ManifestedSheetIds;
        public System.Collections.Generic.Dictionary<int, string> UpdateTileAlignGuids;
        /// <summary>
        /// A List keeps order and duplicates; MvTotalDeletedCount is its own int and is not tied to
        /// this list's Count.
        /// </summary>
        public System.Collections.Generic.List<string> MvLayoutsToDelete;
        public int MvTotalDeletedCount;
        /// <summary>
        /// Add throws ArgumentException on a repeated key, while the indexer overwrites the earlier
        /// value.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> MvRenameMap;
        public System.Collections.Generic.List<string> MvDeadSheetIds;
        public bool MvRenamesPending;
        public System.Collections.Generic.HashSet<string> MvSlotRepairLayouts;
        public bool MvRenumberAfterDeletion;
        /// <summary>
        /// Two independent flags; both may be true at once.
        /// </summary>
        public bool MvAbortAfterDeleteRefusal;
        public bool MvAbortAfterEscape;
        /// <summary>
        /// Has the same type as MvTilePolyBySheetId but is a separate field.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, Autodesk.AutoCAD.DatabaseServices.ObjectId> MvUpdateTilePolyBySheetId;

        // ═══ Capture (SOURCE): per-VP artifacts + decisions (CreateSheets_ArtifactsPlanning) ═══
        public bool IsPlanProfileU;
        public bool ProfilePosManual;
        public int NewCount;
        public System.Collections.Generic.HashSet<string> ProfileTileHealedSheetIds;
        /// <summary>
        /// Each HashSet here is its own set; adding a key to one does not add it to another.
        /// </summary>
        public System.Collections.Generic.HashSet<string> UnchangedVpSheetIds;
        public bool HasNewTiles;
        public int DetailManifestCount;
        public bool HasChangedTiles;
        public System.Collections.Generic.HashSet<string> PerVpWoundedLayouts;
        /// <summary>
        /// A key mapped to an empty list and an absent key are two different states.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> SheetAddOnGaps;

        // ═══ Capture (SOURCE): vestigial tail carrier (RENUMBER migration) ═══
        public bool MvRouteRenumberWanted;
        public System.Collections.Generic.HashSet<string> MvHandRenamedLayouts;
        public System.Collections.Generic.List<string> MvRouteNewSheets;
        public bool MvRouteForeignPrefix;
        public bool MvRouteGapFill;
        /// <summary>
        /// Each element pairs an ObjectId with three strings; the element names exist only for the
        /// compiler.
        /// </summary>
        public System.Collections.Generic.List<(Autodesk.AutoCAD.DatabaseServices.ObjectId id, string origName, string piecewiseName, string key)> MvHandRenameReverts;
        public bool MvUpdFreeMatchlineFire;
        public int MvUpdFreeMatchlineScale;
        public System.Collections.Generic.List<TileInfo> MvUpdFreeMatchlineTileInfos;
        public System.Collections.Generic.Dictionary<string, Autodesk.AutoCAD.DatabaseServices.ObjectId> MvUpdFreeMatchlineTilePolyById;

        // ═══ Capture (SOURCE): new-build-region tile data ═══
        public System.Collections.Generic.List<TileInfo> NewTileInfos;
        public System.Collections.Generic.Dictionary<int, string> NewTileAlignGuids;
        public Autodesk.AutoCAD.DatabaseServices.LayoutManager Lm;
        public System.Collections.Generic.List<MvTemplateSlot> TemplateSlots;
        public bool UseTemplate;
        public bool TemplateIsChecker;
        public bool AdoptedSet;
        public Autodesk.AutoCAD.DatabaseServices.ObjectId XrefBtrId;
        public System.Collections.Generic.List<SheetData> ImportedSheets;

        // ═══ Capture (STATE): post-build settled state (main Update spine + UnifiedUpdate) ═══
        public string MatchlineModeMVU;
        public System.Collections.Generic.HashSet<string> TileSourceGuids;
        public int MvUpdNewCount;
        public System.Collections.Generic.HashSet<string> ChangedLayouts;
        public Autodesk.Civil.DatabaseServices.Alignment MlAlignObjMVU;
        public Autodesk.AutoCAD.DatabaseServices.Polyline MlPathPlineObjMVU;
        public double MlStoredTileLengthMVU;
        public System.Collections.Generic.Dictionary<string, Autodesk.Civil.DatabaseServices.Alignment> AlignmentsByGuidU;
        public bool IsMultiAlignmentU;
        public bool HasConfigDirty;
        public bool CoverFitPressed;
        public bool CoverRevertPressed;
        public bool MvKeymapRectMoved;
        public bool HasKeymapHatchRefresh;
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> PreserveVpLayers;
        public bool RestoreLayersAfterUpdate;
        public System.Collections.Generic.HashSet<string> MvModelMatchlineDedupU;
        public bool StationsGoRightPhysicalU;
        public bool StationsGoRightU;
        public bool IsPathReversedU;
        public double FirstTileRotationU;
        /// <summary>
        /// The array's length is fixed once it is created; HasStationsU is a separate bool, and the
        /// type does not keep it in step with whether TileStationsU is null or empty.
        /// </summary>
        public double[] TileStationsU;
        public bool HasStationsU;
        public double AdjThresholdU;
        /// <summary>
        /// Each key maps to a list of SheetIndexEntry, so one key can carry several entries, unlike
        /// Manifest, which holds one per key.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<SheetIndexEntry>> LayoutGroups;
        public int UpdatedCount;
        public System.Collections.Generic.HashSet<string> MvSupportVpDirtyLayouts;
        /// <summary>
        /// Each element packs a layout name, four doubles, a view mode string, a list of slice
        /// anchors and a set of purged layer names; Keymap2RefreshData has the same element type,
        /// so an element can move between the two lists unchanged.
        /// </summary>
        public System.Collections.Generic.List<(string layoutName, double offsetPull, double tileLengthModel, double stationStart, double overlapModel, string viewMode,
            System.Collections.Generic.List<string> sliceAnchors,
            System.Collections.Generic.HashSet<string> purgedLayerNames)> KeymapRefreshData;
        public System.Collections.Generic.List<(string layoutName, double offsetPull, double tileLengthModel, double stationStart, double overlapModel, string viewMode,
            System.Collections.Generic.List<string> sliceAnchors,
            System.Collections.Generic.HashSet<string> purgedLayerNames)> Keymap2RefreshData;
        public bool MvUpdOverviewFire;
        public System.Collections.Generic.List<string> MvUpdOverviewLayoutNames;
        /// <summary>
        /// Each element is a layout name, seven doubles and an int; positional deconstruction
        /// depends on that order.
        /// </summary>
        public System.Collections.Generic.List<(string layoutName,
            double overText, double tileLengthModel, double labelTopModel, double titleHeightModel, double insetModel,
            double alignStartModel, double alignEndModel, int overScale)> MvUpdSupportVpData;
        public System.Collections.Generic.List<string> MvUpdSupportVpLayouts;
        public System.Collections.Generic.HashSet<string> ScopeAlignGuids;

        // ═══ Xref-backed alignment transaction registry ═══
        private static readonly System.Collections.Generic.List<Autodesk.AutoCAD.DatabaseServices.Transaction> _xrefAlignTrs =
            new System.Collections.Generic.List<Autodesk.AutoCAD.DatabaseServices.Transaction>();

        /// <summary>
        /// _xrefAlignTrs is static readonly, so one list is shared by every MvUpdateContext;
        /// readonly stops the field being pointed at another list but not Add or Clear on it, and
        /// List&lt;T&gt; is not safe for concurrent writers.
        /// </summary>
        internal static void TakeXrefAlignTr(Autodesk.AutoCAD.DatabaseServices.Transaction t) {
            // no-op
        }

        internal static void DisposeXrefAlignTrs() {
            // no-op
        }
    }
}
