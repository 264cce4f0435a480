using Autodesk.AutoCAD.DatabaseServices;
using JalraTix.Tool;
namespace JalraTix.Tool.Mcp
{
    /// <summary>
    /// Gives an outside assistant a view of the open drawing: workflow state, sheets, frames,
    /// seams, health warnings and help topics. It also runs commands on the assistant's behalf.
    /// Drawing reads are typed on the AutoCAD Database and Transaction.
    /// </summary>
    internal sealed class McpDocumentFacade : IMcpDocumentFacade
    {
        /// <summary>
        /// This field is static, so every facade instance and every thread that reaches it shares
        /// one service. It is created once, in the static constructor.
        /// </summary>
        private static readonly WorkflowStatusService StatusService;
        /// <summary>
        /// The memo fields are static too, so a stored snapshot and its tick are shared by all
        /// facade instances rather than kept per instance.
        /// </summary>
        private static long _memoTick;
        private static WorkflowStatusSnapshot _memo;

        /// <summary>
        /// NoInlining keeps each accessor and method a real call. The JIT cannot fold it into
        /// callers, and it keeps its own frame in stack traces.
        /// </summary>
        public McpDocumentInfo Document { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static McpDocumentInfo Describe(string databaseFile, string windowName, bool titled)
        {
            return default(McpDocumentInfo);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool SafeExists(string path)
        {
            return true;
        }

        public McpWorkflowInfo Workflow { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public McpStatusInfo Status { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public McpProjectInfo Project { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public McpLicenseInfo License { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public bool IsLicensed { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }

        public bool HostEnabled { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }

        public bool IsShuttingDown { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }

        public bool IsBusy { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }

        public bool IsSafeNow { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }

        public string PluginVersion { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public string Host { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public string Os { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public McpLastCommand LastCommand { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyList<McpSheetInfo> LoadSheets(McpLane lane)
        {
            return default(System.Collections.Generic.IReadOnlyList<McpSheetInfo>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Collections.Generic.IReadOnlyList<McpSheetInfo> LoadPdfSheets()
        {
            return default(System.Collections.Generic.IReadOnlyList<McpSheetInfo>);
        }

        public McpUnitsInfo Units { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyList<McpSheetFrames> LoadFrames(McpLane lane)
        {
            return default(System.Collections.Generic.IReadOnlyList<McpSheetFrames>);
        }

        public string StationUnit { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyList<McpSeamInfo> LoadSeams(McpLane lane)
        {
            return default(System.Collections.Generic.IReadOnlyList<McpSeamInfo>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpCommandOutcome> ApplySeamsAsync(McpLane lane, System.Collections.Generic.IReadOnlyDictionary<string, double> stationsBySeamId, int ceilingMs)
        {
            return default(System.Threading.Tasks.Task<McpCommandOutcome>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasBuiltSheets(McpLane lane)
        {
            return true;
        }

        public McpLane BuiltLane { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public bool IsCurrentLayerLocked { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyList<McpHealthWarning> TryGetHealthWarnings()
        {
            return default(System.Collections.Generic.IReadOnlyList<McpHealthWarning>);
        }

        /// <summary>
        /// The values are nullable, so a fact can be present without a true or false answer.
        /// Consumers must treat null separately from false, not as false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyDictionary<string, bool?> GatherFacts()
        {
            return default(System.Collections.Generic.IReadOnlyDictionary<string, bool?>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool Mentions(McpHealthWarning w, string text)
        {
            return true;
        }

        /// <summary>
        /// This takes a dictionary of the same shape GatherFacts returns, so a caller can pass that
        /// output straight in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyList<McpSituationInfo> EvaluateSituations(System.Collections.Generic.IReadOnlyDictionary<string, bool?> facts)
        {
            return default(System.Collections.Generic.IReadOnlyList<McpSituationInfo>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public McpSituationInfo MatchSituation(string query)
        {
            return default(McpSituationInfo);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public McpHelpMatch SearchHelp(string query, string workflowKey, int max)
        {
            return default(McpHelpMatch);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyList<McpHelpTopic> HelpIndex()
        {
            return default(System.Collections.Generic.IReadOnlyList<McpHelpTopic>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public McpHelpTopic HelpTopic(string id)
        {
            return default(McpHelpTopic);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IReadOnlyList<string> LogTail(string which, int lines)
        {
            return default(System.Collections.Generic.IReadOnlyList<string>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<McpCommandOutcome> RunCommandAsync(string command, int ceilingMs)
        {
            return default(System.Threading.Tasks.Task<McpCommandOutcome>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static McpCommandOutcome NotInThisVersion()
        {
            return default(McpCommandOutcome);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static T Read<T>(System.Func<Autodesk.AutoCAD.DatabaseServices.Database, Autodesk.AutoCAD.DatabaseServices.Transaction, T> read, T fallback)
        {
            return default(T);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static WorkflowStatusSnapshot Snapshot(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            return default(WorkflowStatusSnapshot);
        }

        /// <summary>
        /// T is limited to DBObject types, so the call site names the type it expects. For example,
        /// Resolve&lt;Polyline&gt;(db, tr, handle) gives the polyline type that TileStateOf
        /// accepts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static T Resolve<T>(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr, string handle) where T : Autodesk.AutoCAD.DatabaseServices.DBObject
        {
            return default(T);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static McpTileState TileStateOf(SheetIndexEntry me, Autodesk.AutoCAD.DatabaseServices.Polyline tilePl)
        {
            return default(McpTileState);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string FormatStations(double a, double b)
        {
            return default(string);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Collections.Generic.IReadOnlyList<string> TailLines(string path, int lines)
        {
            return default(System.Collections.Generic.IReadOnlyList<string>);
        }

        /// <summary>
        /// Map is overloaded on parameter type, and the overload is picked by the argument's static
        /// type. A SupportSituation goes to this one; a SupportTopic goes to the one below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static McpSituationInfo Map(SupportSituation s)
        {
            return default(McpSituationInfo);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static McpHelpTopic Map(SupportTopic t)
        {
            return default(McpHelpTopic);
        }

        /// <summary>
        /// The runtime runs this once, before any static member is first used, so StatusService is
        /// already set whenever it is read. If this constructor throws, every later use of the type
        /// fails with TypeInitializationException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static McpDocumentFacade()
        {
            StatusService = new WorkflowStatusService();
            // The tick starts at -1 while _memo stays null, so the tick alone shows whether a
            // snapshot has been stored yet.
            _memoTick = -1L;
        }
    }
}
