/*
 * Declares the integer-backed enums shared across the tool. The default of any enum is its zero
 * member, so an unset field of these types reads as the first listed member:
 * WorkflowMode.SingleViewport rather than WorkflowMode.Unset, and SingleVpTilePattern.Unset.
 */
namespace JalraTix.Tool
{
    internal enum ProfileShiftSource
    {
        Record = 0,
        Sibling = 1,
        Computed = 2,
        None = 3,
    }

    internal enum ProjectState
    {
        NONE = 0,
        TITLEBLOCK_IMPORTED = 1,
        VPMAX_SET = 2,
        PREVIEW_CREATED = 3,
        /// <summary>
        /// PREVIEW is a second name for value 3, so it equals PREVIEW_CREATED and ToString on that
        /// value may give either name; the stages otherwise number 0 to 5 in list order.
        /// </summary>
        PREVIEW = PREVIEW_CREATED,
        TOPOLOGY_COMMITTED = 4,
        SHEETS_BUILT = 5,
    }

    internal enum RepairAction
    {
        None = 0,
        RebindHandle = 1,
        UpdateFingerprint = 2,
        MintNewGuid = 3,
        DetachOrphan = 4,
        MigrateVersion = 5,
    }

    internal enum ScaleSeries
    {
        Standard = 0,
        PlanProfile = 1,
        Overview = 2,
    }

    internal enum SheetOrientation
    {
        ReadLeftToRight = 0,
        FollowModelSpace = 1,
        Unset = 2,
    }

    internal enum SheetState
    {
        Preview = 0,
        Built = 1,
        Stale = 2,
        Error = 3,
    }

    internal enum SheetType
    {
        Plan = 0,
        MultiVp = 1,
        Pdf = 2,
        Overview = 3,
        /// <summary>
        /// PLN and MVD are values of their own, not aliases of Plan or MultiVp, so a switch must
        /// cover them separately.
        /// </summary>
        PLN = 4,
        MVD = 5,
    }

    internal enum SingleVpTilePattern
    {
        Unset = 0,
        Array = 1,
        Path = 2,
        Alignment = 3,
        Free = 4,
        Unknown = 5,
    }

    internal enum SweepCatch
    {
        Swallow = 0,
        LogWarning = 1,
        Propagate = 2,
        Handler = 3,
        None = 4,
    }

    internal enum UnitSystem
    {
        Imperial = 0,
        Metric = 1,
    }

    internal enum WorkflowMode
    {
        SingleViewport = 0,
        MultiViewport = 1,
        PdfDetails = 2,
        Unset = 3,
        Unknown = 4,
        None = 5,
        NotStarted = 6,
        Begin = 7,
        BoundEdit = 8,
        Match = 9,
        AlterCut = 10,
        Redraw = 11,
        MultiSheet = 12,
        SingleSheetFile = 13,
        TollchangePath = 14,
        WarlockPath = 15,
    }
}
