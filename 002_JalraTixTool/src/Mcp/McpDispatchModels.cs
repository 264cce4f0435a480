/*
 * Plain data carriers for dispatcher results: every type is a sealed class of public get/set
 * auto-properties with no methods, so values hold only what callers assign. The types nest into
 * trees, such as McpCapabilityInfo holding an McpProjectState that in turn holds jig readiness,
 * plan and sheet objects, and McpDiagnosticsInfo gathering most of the rest. Most list properties
 * start as empty lists and a few nested objects start as fresh instances, so callers can add to or
 * read them at once; every other reference property starts null. Unset value properties keep their
 * defaults: false, zero, or null for the nullable ones.
 */
using System.Collections.Generic;

namespace JalraTix.Tool.Mcp;

/// <summary>
/// State starts at McpLaneState.Usable, the enum's zero value, until a caller sets it, so a new
/// probe reads as usable with a null Reason.
/// </summary>
internal sealed class McpLaneProbe
{
    public McpLaneState State { get; set; }
    public string Reason { get; set; }
}

/// <summary>
/// A single snapshot of drawing and project facts; its nested objects (jig readiness, sheet size,
/// active sheet, plan, source, worktree accounting) are null until assigned, while
/// AvailablePdfPackages starts empty.
/// </summary>
internal sealed class McpProjectState
{
    public bool DrawingOpen { get; set; }
    public string ArtifactType { get; set; }
    public string SchemaVersion { get; set; }
    /// <summary>
    /// Nullable, so null is a third value beside true and false; TemplateRecognized works the same
    /// way.
    /// </summary>
    public bool? Approved { get; set; }
    public string BuiltFromHash { get; set; }
    public string DocumentMode { get; set; }
    public string MultipleViewportMode { get; set; }
    public bool WorktreeExists { get; set; }
    public string WorktreeLayout { get; set; }
    public string ClaimedArtifactType { get; set; }
    public string BearingEntrypoint { get; set; }
    public McpJigReadiness JigReadiness { get; set; }
    public bool? TemplateRecognized { get; set; }
    public string TemplateConfidence { get; set; }
    public bool CanRunActions { get; set; }
    public string AttachCheck { get; set; }
    public McpStandardSheetSize StandardSheetSize { get; set; }
    public bool MvHasViewports { get; set; }
    public string MaterialityConfigurationState { get; set; }
    /// <summary>
    /// Starts at 0 when never set, so a zero here cannot be told apart from an unset count.
    /// </summary>
    public int ChangedInputCount { get; set; }
    public bool LowFidelityRecoveryAvailable { get; set; }
    public string LowFidelityRecoveryBlockReason { get; set; }
    public bool LowFidelityRecoveryBackupEligible { get; set; }
    public bool SwappedRecordBlocked { get; set; }
    public string SwappedRecordReason { get; set; }
    public string SelectedMvSourceStatus { get; set; }
    public string PdfPackageState { get; set; }
    /// <summary>
    /// Starts as an empty list so callers may Add without a null check; assigning null through the
    /// setter removes that guarantee.
    /// </summary>
    public List<string> AvailablePdfPackages { get; set; } = new();
    public McpActiveSheet ActiveSheet { get; set; }
    public McpPlanInfo Plan { get; set; }
    public McpMvSource MvSource { get; set; }
    public string ApprovalStatus { get; set; }
    public int SheetLayoutCount { get; set; }
    public bool OutputManifestSaved { get; set; }
    public bool ApprovalComplete { get; set; }
    public McpWorktreeAccounting WorktreeAccounting { get; set; }
}

/// <summary>
/// Complete and the Unaccount count are set independently; nothing here ties a zero count to
/// Complete being true.
/// </summary>
internal sealed class McpWorktreeAccounting
{
    public bool Complete { get; set; }
    public int Unaccount { get; set; }
}

/// <summary>
/// Both parts are created with the object, so Cleanup.Outputs or LayoutSync.Status can be read or
/// set at once without null checks.
/// </summary>
internal sealed class McpJigReadiness
{
    public McpJigCleanup Cleanup { get; set; } = new();
    public McpJigLayoutSync LayoutSync { get; set; } = new();
}

/// <summary>
/// The flags such as Safe and PendingProof default to false, so an instance never filled in reads
/// as not safe and with no proof pending.
/// </summary>
internal sealed class McpJigCleanup
{
    public int Outputs { get; set; }
    public bool Safe { get; set; }
    public string Note { get; set; }
    public bool EligibleForR6 { get; set; }
    public bool ClosesR6ExecutableProof { get; set; }
    public bool PendingProof { get; set; }
    public string ProofRef { get; set; }
    public string ProofResult { get; set; }
}

/// <summary>
/// Status is free text and UnsyncedOutputCount a separate count; neither is derived from the other
/// here.
/// </summary>
internal sealed class McpJigLayoutSync
{
    public string Status { get; set; }
    public int UnsyncedOutputCount { get; set; }
}

internal sealed class McpActiveSheet
{
    public string Name { get; set; }
    public int TabOrder { get; set; }
    public bool Active { get; set; }
}

/// <summary>
/// The hash and counts are stored as given; no hashing or counting happens in this class.
/// </summary>
internal sealed class McpPlanInfo
{
    public int SheetEntries { get; set; }
    public string DrawingScopeKind { get; set; }
    public string DrawingScopePath { get; set; }
    public int AggregateExcludeCount { get; set; }
    public string Hash { get; set; }
    public bool TitleBlockDefined { get; set; }
}

internal sealed class McpMvSource
{
    public string DeclaredRef { get; set; }
    public bool Resolvable { get; set; }
}

/// <summary>
/// Keeps paper, rotation and viewport sizes as raw strings, unlike McpMvChecklist, which holds
/// paper size and rotation as doubles; nothing here converts between the two.
/// </summary>
internal sealed class McpStandardSheetSize
{
    public string TemplatePath { get; set; }
    public string PaperWidthRaw { get; set; }
    public string PaperHeightRaw { get; set; }
    public string PlotRotationRaw { get; set; }
    public bool ViewportPresent { get; set; }
    public string ViewportWidthRaw { get; set; }
    public string ViewportHeightRaw { get; set; }
}

/// <summary>
/// State starts as a fresh McpProjectState and Recoveries as an empty list, so a new instance
/// already carries a project state with all default values.
/// </summary>
internal sealed class McpCapabilityInfo
{
    public string ServerName { get; set; }
    public string ServerVersion { get; set; }
    public string ProtocolVersion { get; set; }
    public string Session { get; set; }
    public string ActiveDocument { get; set; }
    public string Provenance { get; set; }
    public string BearingEntrypoint { get; set; }
    public string AttachCheck { get; set; }
    public McpProjectState State { get; set; } = new();
    public List<McpRecoveryObservation> Recoveries { get; set; } = new();
}

internal sealed class McpRecoveryObservation
{
    public string ExecutedCommand { get; set; }
    public string ObservedArtifactState { get; set; }
    public string DetailRef { get; set; }
    public string Notes { get; set; }
}

/// <summary>
/// ObservedFacts, Missing, Evidence and BlockedOrDeferred start empty, while the recommended
/// command, tool and args are strings left null until set.
/// </summary>
internal sealed class McpGuideInfo
{
    public string Stage { get; set; }
    public string StageNote { get; set; }
    public List<McpFact> ObservedFacts { get; set; } = new();
    public List<string> Missing { get; set; } = new();
    public string NextAction { get; set; }
    public string RecommendedCommand { get; set; }
    public string RecommendedMcpTool { get; set; }
    public string RecommendedMcpArgs { get; set; }
    public bool RequiredUserConfirmation { get; set; }
    public string ResultWatchpoint { get; set; }
    public List<McpEvidence> Evidence { get; set; } = new();
    public List<McpDeferredStep> BlockedOrDeferred { get; set; } = new();
}

/// <summary>
/// Value is a nullable bool, so a fact can record true, false or null beside its Key and Note.
/// </summary>
internal sealed class McpFact
{
    public string Key { get; set; }
    public bool? Value { get; set; }
    public string Note { get; set; }
}

internal sealed class McpEvidence
{
    public string Claim { get; set; }
    public string EvidenceRef { get; set; }
    public string Verification { get; set; }
}

internal sealed class McpDeferredStep
{
    public string Step { get; set; }
    public string Note { get; set; }
}

/// <summary>
/// TopicCount is stored apart from the four lists, so adding lanes, commands, concepts or laws does
/// not change it.
/// </summary>
internal sealed class McpHelpIndex
{
    public int TopicCount { get; set; }
    public List<McpLaneInfo> Lanes { get; set; } = new();
    public List<McpCommandInfo> Commands { get; set; } = new();
    public List<McpConceptInfo> Concepts { get; set; } = new();
    public List<McpLawInfo> Laws { get; set; } = new();
}

internal sealed class McpTopicRef
{
    public string Slug { get; set; }
    public string Title { get; set; }
}

internal sealed class McpSheetImpact
{
    public string Code { get; set; }
    public string Fix { get; set; }
    public string Detail { get; set; }
}

/// <summary>
/// Layouts starts empty; PlanBasisAppliedHash is a plain string beside it.
/// </summary>
internal sealed class McpImpactsView
{
    public string PlanBasisAppliedHash { get; set; }
    public List<McpSheetInfo> Layouts { get; set; } = new();
}

/// <summary>
/// Checks and Warnings start empty, but JigReadiness starts null here, even though an
/// McpJigReadiness creates its own Cleanup and LayoutSync when constructed.
/// </summary>
internal sealed class McpHealthInfo
{
    public string Lane { get; set; }
    public string OverallState { get; set; }
    public string Lifecycle { get; set; }
    public string MutationRuleState { get; set; }
    public string DrawingAccountingState { get; set; }
    public McpJigReadiness JigReadiness { get; set; }
    public string BearingEntrypoint { get; set; }
    public string Provenance { get; set; }
    public List<McpHealthCheck> Checks { get; set; } = new();
    public List<McpHealthWarning> Warnings { get; set; } = new();
    public string DurableProof { get; set; }
    public string RepairSlashCommand { get; set; }
}

/// <summary>
/// Nothing limits Level to known names; if it is ranked with HealthTools.SeverityRank, "WARN" or
/// "warn" gives 2, while an unknown text such as "ERROR" finds no index (-1) and Math.Max lifts it
/// to 0, the same rank as OK.
/// </summary>
internal sealed class McpHealthCheck
{
    public string Id { get; set; }
    public string Level { get; set; }
    public string State { get; set; }
    public string Observation { get; set; }
}

/// <summary>
/// SheetInventory and the Facts, EntityInventory, ConfigProviders, ObservationTimings,
/// CompiledOutputs, ViewportGeometry and Exclusions lists start non-null; each other nested object,
/// such as AcceptanceRecord or StateDiff, stays null until set.
/// </summary>
internal sealed class McpDiagnosticsInfo
{
    public string Lane { get; set; }
    public string Lifecycle { get; set; }
    public string OverallState { get; set; }
    public string BearingEntrypoint { get; set; }
    public List<McpFact> Facts { get; set; } = new();
    public McpSheetInventory SheetInventory { get; set; } = new();
    public List<McpEntityCount> EntityInventory { get; set; } = new();
    public McpAcceptanceRecord AcceptanceRecord { get; set; }
    public McpCompiledHash CompiledHash { get; set; }
    public McpOutputCatalog DeclaredOutputCatalog { get; set; }
    public McpRectType RectType { get; set; }
    public McpExpectation DetermineExpectation { get; set; }
    public McpRevisionGuard PlanRevisionGuard { get; set; }
    public McpConfigValidity ConfigValidity { get; set; }
    public McpTitleFieldBinding TitleFieldBinding { get; set; }
    public List<McpConfigProvider> ConfigProviders { get; set; } = new();
    public List<McpTiming> ObservationTimings { get; set; } = new();
    public McpRecentRuns RecentRuns { get; set; }
    public List<McpCompiledOutput> CompiledOutputs { get; set; } = new();
    public McpStandardSheetSize StandardSheetSize { get; set; }
    public McpMvChecklist MultiViewportChecklist { get; set; }
    public McpViewportAssertion SelectedViewportAssertion { get; set; }
    public List<McpViewportGeometry> ViewportGeometry { get; set; } = new();
    public McpStateDiff StateDiff { get; set; }
    public McpSemanticDiff SemanticDiff { get; set; }
    public McpImpactDiff ImpactDiff { get; set; }
    public McpExclusionMask ExclusionMask { get; set; }
    public List<McpExclusionRect> Exclusions { get; set; } = new();
}

/// <summary>
/// Declared, Realized and Bound are three counts stored beside Outputs; none is computed from the
/// list, so they can differ from its Count.
/// </summary>
internal sealed class McpSheetInventory
{
    public int Declared { get; set; }
    public int Realized { get; set; }
    public int Bound { get; set; }
    public List<McpInventoryOutput> Outputs { get; set; } = new();
}

/// <summary>
/// Expected and observed runtime owner types are held as two strings; nothing here compares them,
/// and ArtifactBinding starts null.
/// </summary>
internal sealed class McpInventoryOutput
{
    public string Name { get; set; }
    public string Lane { get; set; }
    public string RecordPath { get; set; }
    public string ExpectedRuntimeOwnerType { get; set; }
    public string ObservedRuntimeOwnerType { get; set; }
    public McpArtifactBinding ArtifactBinding { get; set; }
}

internal sealed class McpArtifactBinding
{
    public string SheetCarrier { get; set; }
    public string ArtifactType { get; set; }
    public string ArtifactRef { get; set; }
    public string BindingState { get; set; }
    public string Convention { get; set; }
}

/// <summary>
/// Count defaults to 0 and ArtifactBinding to null; the binding type is the same one
/// McpInventoryOutput carries.
/// </summary>
internal sealed class McpEntityCount
{
    public string Type { get; set; }
    public string Path { get; set; }
    public int Count { get; set; }
    public McpArtifactBinding ArtifactBinding { get; set; }
}

/// <summary>
/// Outputs starts empty; each McpAcceptedOutput keeps its StructureHash as a string.
/// </summary>
internal sealed class McpAcceptanceRecord
{
    public string State { get; set; }
    public string Path { get; set; }
    public string Detail { get; set; }
    public List<McpAcceptedOutput> Outputs { get; set; } = new();
}

internal sealed class McpAcceptedOutput
{
    public string Name { get; set; }
    public string StructureHash { get; set; }
    public string ArtifactType { get; set; }
    public string ArtifactRef { get; set; }
}

internal sealed class McpCompiledHash
{
    public string State { get; set; }
    public string Value { get; set; }
    public string Detail { get; set; }
}

/// <summary>
/// RecordCount and Unresolved are set independently of the Outputs list, which starts empty.
/// </summary>
internal sealed class McpOutputCatalog
{
    public string State { get; set; }
    public string Path { get; set; }
    public int RecordCount { get; set; }
    public int Unresolved { get; set; }
    public string Detail { get; set; }
    public List<McpDeclaredOutput> Outputs { get; set; } = new();
}

/// <summary>
/// StructureHashInputs starts empty, and planned and actual layout names are held as separate
/// strings.
/// </summary>
internal sealed class McpDeclaredOutput
{
    public string LayerName { get; set; }
    public string PlannedLayoutName { get; set; }
    public string ActualLayoutName { get; set; }
    public string RealizedDrawingClass { get; set; }
    public string AcceptedOutputArtifactType { get; set; }
    public string AcceptedOutputRef { get; set; }
    public string Materiality { get; set; }
    public string DeliveryClass { get; set; }
    public List<string> StructureHashInputs { get; set; } = new();
}

/// <summary>
/// Facts has no initializer and stays null until set, unlike the Facts list on McpDiagnosticsInfo,
/// which starts empty.
/// </summary>
internal sealed class McpRectType
{
    public string State { get; set; }
    public string Detail { get; set; }
    public List<McpFact> Facts { get; set; }
}

internal sealed class McpExpectation
{
    public string State { get; set; }
    public string Subject { get; set; }
    public string Expectation { get; set; }
    public string Confirmation { get; set; }
    public List<string> ClearedByActions { get; set; } = new();
}

/// <summary>
/// Entries starts null, so readers must allow for null as well as an empty list.
/// </summary>
internal sealed class McpRevisionGuard
{
    public string State { get; set; }
    public string Detail { get; set; }
    public List<McpRevisionEntry> Entries { get; set; }
}

/// <summary>
/// Match is stored, not derived from CurrentHash and AcceptedHash; it holds whatever value was
/// assigned.
/// </summary>
internal sealed class McpRevisionEntry
{
    public string LayoutName { get; set; }
    public string OutputName { get; set; }
    public string CurrentHash { get; set; }
    public string AcceptedHash { get; set; }
    public bool Match { get; set; }
}

/// <summary>
/// Issues starts empty, and each McpConfigIssue carries its own Fields list, also starting empty.
/// </summary>
internal sealed class McpConfigValidity
{
    public string State { get; set; }
    public string Report { get; set; }
    public string Detail { get; set; }
    public List<McpConfigIssue> Issues { get; set; } = new();
}

internal sealed class McpConfigIssue
{
    public string Severity { get; set; }
    public string File { get; set; }
    public List<string> Fields { get; set; } = new();
    public string Code { get; set; }
    public string Detail { get; set; }
}

/// <summary>
/// Json, JsonKey and Attribute appear both on the binding and on each McpTitleField in Fields,
/// which starts empty.
/// </summary>
internal sealed class McpTitleFieldBinding
{
    public string State { get; set; }
    public string Json { get; set; }
    public string JsonKey { get; set; }
    public string Attribute { get; set; }
    public string Detail { get; set; }
    public List<McpTitleField> Fields { get; set; } = new();
}

internal sealed class McpTitleField
{
    public string Json { get; set; }
    public string JsonKey { get; set; }
    public string Attribute { get; set; }
    public string Completeness { get; set; }
    public string ObservedValue { get; set; }
    public string Detail { get; set; }
}

/// <summary>
/// Coverage and Evidence start empty; Protected defaults to false and EntityCount to 0.
/// </summary>
internal sealed class McpConfigProvider
{
    public string ProviderId { get; set; }
    public string Kind { get; set; }
    public bool Protected { get; set; }
    public int EntityCount { get; set; }
    public string Detail { get; set; }
    public List<McpProviderCoverage> Coverage { get; set; } = new();
    public List<McpProviderEvidence> Evidence { get; set; } = new();
}

internal sealed class McpProviderCoverage
{
    public string OwnerCoverage { get; set; }
    public bool DeclaresExposures { get; set; }
    public string Protection { get; set; }
    public string WritePath { get; set; }
    public string Detail { get; set; }
}

internal sealed class McpProviderEvidence
{
    public string Name { get; set; }
    public string Version { get; set; }
    public string Source { get; set; }
    public string Detail { get; set; }
}

/// <summary>
/// ElapsedMs is a long, so durations past int's limit of 2,147,483,647 milliseconds, about 24.8
/// days, still fit.
/// </summary>
internal sealed class McpTiming
{
    public string Phase { get; set; }
    public long ElapsedMs { get; set; }
}

/// <summary>
/// HasErrors and HasWarnings are stored flags, not computed from Events, which starts empty.
/// </summary>
internal sealed class McpRecentRuns
{
    public bool HasErrors { get; set; }
    public bool HasWarnings { get; set; }
    public string Detail { get; set; }
    public List<McpRunEvent> Events { get; set; } = new();
}

internal sealed class McpRunEvent
{
    public string Event { get; set; }
    public string Outcome { get; set; }
    public long ElapsedMs { get; set; }
    public string Action { get; set; }
    public string Stage { get; set; }
    public string FaultKind { get; set; }
    public string ErrReason { get; set; }
    public string Observed { get; set; }
}

/// <summary>
/// ViewHeights starts as an empty list of doubles.
/// </summary>
internal sealed class McpCompiledOutput
{
    public string Name { get; set; }
    public string Kind { get; set; }
    public string File { get; set; }
    public string Sheet { get; set; }
    public string LayoutBinding { get; set; }
    public List<double> ViewHeights { get; set; } = new();
}

/// <summary>
/// PaperWidth, PaperHeight and PlotRotation are doubles defaulting to 0, while McpStandardSheetSize
/// holds the same kinds of values as raw strings.
/// </summary>
internal sealed class McpMvChecklist
{
    public string PlanMode { get; set; }
    public string SheetScope { get; set; }
    public double PaperWidth { get; set; }
    public double PaperHeight { get; set; }
    public double PlotRotation { get; set; }
    public bool SingleViewport { get; set; }
}

internal sealed class McpViewportAssertion
{
    public string State { get; set; }
    public string Path { get; set; }
    public string Detail { get; set; }
}

/// <summary>
/// Holds both a 2D Center (Xin, Yin and a Unit string) and a Center3D point, each null until set;
/// HiddenLayers starts empty.
/// </summary>
internal sealed class McpViewportGeometry
{
    public string Designator { get; set; }
    public int ViewportNumber { get; set; }
    public string ViewportStatus { get; set; }
    public McpFrameCenter Center { get; set; }
    public double WidthIn { get; set; }
    public double HeightIn { get; set; }
    public bool Partial { get; set; }
    public string RealizedScale { get; set; }
    public bool ClipRectDeclared { get; set; }
    public string SourceMetadataStatus { get; set; }
    public string BindingStatus { get; set; }
    public McpSourceRef SourceRef { get; set; }
    /// <summary>
    /// SourceRef and BoundSourceRef share the McpSourceRef type, so declared and bound sources
    /// carry the same three fields.
    /// </summary>
    public McpSourceRef BoundSourceRef { get; set; }
    public List<string> HiddenLayers { get; set; } = new();
    public McpPoint3 Center3D { get; set; }
}

internal sealed class McpFrameCenter
{
    public double Xin { get; set; }
    public double Yin { get; set; }
    public string Unit { get; set; }
}

internal sealed class McpSourceRef
{
    public string Kind { get; set; }
    public string FileName { get; set; }
    public string FilePath { get; set; }
}

internal sealed class McpPoint3
{
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
}

/// <summary>
/// HashMatch and Matched are two separate flags stored as given; neither is computed from
/// ExpectedHash, ObservedHash or the counts here.
/// </summary>
internal sealed class McpStateDiff
{
    public int PriorMarksWritten { get; set; }
    public string ExpectedHash { get; set; }
    public string ObservedHash { get; set; }
    public bool HashMatch { get; set; }
    public int MutationCallsThisSession { get; set; }
    public bool Matched { get; set; }
    public string Detail { get; set; }
}

/// <summary>
/// StructurallyEqual, BytesEqual and SemanticallyEqual are independent flags; setting one changes
/// none of the others.
/// </summary>
internal sealed class McpSemanticDiff
{
    public string Accepted { get; set; }
    public string Current { get; set; }
    public bool StructurallyEqual { get; set; }
    public bool BytesEqual { get; set; }
    public int MutationCallsThisSession { get; set; }
    public bool SemanticallyEqual { get; set; }
    public string Reason { get; set; }
}

/// <summary>
/// Entities has no initializer, so it starts null.
/// </summary>
internal sealed class McpImpactDiff
{
    public string Baseline { get; set; }
    public string Current { get; set; }
    public string BaselinePath { get; set; }
    public int MutationCallsThisSession { get; set; }
    public string Detail { get; set; }
    public List<McpImpactEntity> Entities { get; set; }
}

internal sealed class McpImpactEntity
{
    public string Path { get; set; }
    public bool BaselineIndexed { get; set; }
    public string BaselineFingerprint { get; set; }
    public string CurrentFingerprint { get; set; }
    public string Status { get; set; }
}

/// <summary>
/// Windows is a count of its own, apart from any list of McpExclusionRect; CoveragePercent is a
/// double, with Unit and WarningState as text.
/// </summary>
internal sealed class McpExclusionMask
{
    public string State { get; set; }
    public int Windows { get; set; }
    public double CoveragePercent { get; set; }
    public string WarningState { get; set; }
    public string Unit { get; set; }
    public string Detail { get; set; }
}

/// <summary>
/// Bounds and Area are stored independently: for XMin 0, XMax 2, YMin 0 and YMax 3, Area still
/// reads 0 until a caller sets it, since nothing here computes it from the bounds.
/// </summary>
internal sealed class McpExclusionRect
{
    public string RectId { get; set; }
    public string Kind { get; set; }
    public string Source { get; set; }
    public string Provider { get; set; }
    public string State { get; set; }
    public string CoverageState { get; set; }
    public string Unit { get; set; }
    public string LayoutName { get; set; }
    public string OutputName { get; set; }
    public string Layer { get; set; }
    public double XMin { get; set; }
    public double YMin { get; set; }
    public double XMax { get; set; }
    public double YMax { get; set; }
    public double Area { get; set; }
}

/// <summary>
/// Applied defaults to false and Refusal to null.
/// </summary>
internal sealed class McpPlateauResult
{
    public bool Applied { get; set; }
    public string Refusal { get; set; }
}

/// <summary>
/// Safe is a nullable bool, so a view can report true, false or null; Breached and Rows have no
/// initializers and start null.
/// </summary>
internal sealed class McpSnapView
{
    public string Lane { get; set; }
    public string Sheet { get; set; }
    public string Designator { get; set; }
    public bool? Safe { get; set; }
    public string Basis { get; set; }
    public string Source { get; set; }
    public string Mtime { get; set; }
    public string Unit { get; set; }
    public McpSnapBand Band { get; set; }
    public McpSnapSlot Slot { get; set; }
    public McpSnapDistances Distances { get; set; }
    public string CompoundShape { get; set; }
    public McpCheckedClearance Checked { get; set; }
    public string[] Breached { get; set; }
    public List<McpSnapRow> Rows { get; set; }
    public string Refusal { get; set; }
}

/// <summary>
/// Two rectangles, sheet and viewport, each as four separate min and max doubles, sharing one Unit
/// and Designator.
/// </summary>
internal sealed class McpSnapBand
{
    public string Unit { get; set; }
    public string Designator { get; set; }
    public double SheetXMin { get; set; }
    public double SheetYMin { get; set; }
    public double SheetXMax { get; set; }
    public double SheetYMax { get; set; }
    public double ViewportXMin { get; set; }
    public double ViewportYMin { get; set; }
    public double ViewportXMax { get; set; }
    public double ViewportYMax { get; set; }
}

/// <summary>
/// ContainmentBox is created with the slot, so its four bounds read 0 until set instead of the box
/// being null.
/// </summary>
internal sealed class McpSnapSlot
{
    public string Designator { get; set; }
    public McpBox ContainmentBox { get; set; } = new();
}

internal sealed class McpBox
{
    public double XMin { get; set; }
    public double YMin { get; set; }
    public double XMax { get; set; }
    public double YMax { get; set; }
}

/// <summary>
/// Each of the six distances is its own McpDistance, null until set, so a missing distance stays
/// distinct from a Value of 0.
/// </summary>
internal sealed class McpSnapDistances
{
    public McpDistance InnerEdge { get; set; }
    public McpDistance OuterEdge { get; set; }
    public McpDistance WidthInner { get; set; }
    public McpDistance WidthOuter { get; set; }
    public McpDistance HeightInner { get; set; }
    public McpDistance HeightOuter { get; set; }
}

internal sealed class McpDistance
{
    public double Value { get; set; }
}

/// <summary>
/// CheckedClearances.Names lists built-in, contractual, published and observed, but nothing here
/// limits Name to those four.
/// </summary>
internal sealed class McpCheckedClearance
{
    public string Kind { get; set; }
    public string Name { get; set; }
    public double Value { get; set; }
    public bool Calibratable { get; set; }
}

/// <summary>
/// Inside is a stored flag beside X and Y, defaulting to false.
/// </summary>
internal sealed class McpSnapRow
{
    public string Sheet { get; set; }
    public string Designator { get; set; }
    public double X { get; set; }
    public double Y { get; set; }
    public bool Inside { get; set; }
}

internal sealed class McpSeamEnd
{
    public string Sheet { get; set; }
    public string Designator { get; set; }
}

/// <summary>
/// PairInches is an array with no initializer, null until set; Glued defaults to false and Residual
/// to 0.
/// </summary>
internal sealed class MatchlineProposal
{
    public string Pair { get; set; }
    public double[] PairInches { get; set; }
    public bool Glued { get; set; }
    public double ViaSeamInches { get; set; }
    public string Direction { get; set; }
    public double Residual { get; set; }
}

/// <summary>
/// Reasons starts empty; Seam stays null until set.
/// </summary>
internal sealed class MatchlineBlockedSeam
{
    public McpSeamInfo Seam { get; set; }
    public List<MatchlineBlockReason> Reasons { get; set; } = new();
}

/// <summary>
/// Value is a nullable double, so a reason can leave it null rather than 0, with UnitKind as text
/// beside it.
/// </summary>
internal sealed class MatchlineBlockReason
{
    public string Code { get; set; }
    public string Detail { get; set; }
    public string UnitKind { get; set; }
    public double? Value { get; set; }
}

internal sealed class MatchlineAvoided
{
    public string Sheet { get; set; }
    public string Designator { get; set; }
    public double Station { get; set; }
    public string Why { get; set; }
}

/// <summary>
/// Components and Adjustments both start as empty string lists.
/// </summary>
internal sealed class MatchlineGlueConflict
{
    public List<string> Components { get; set; } = new();
    public List<string> Adjustments { get; set; } = new();
}

/// <summary>
/// StationStart and StationEnd are stored separately; nothing here requires start to be at or below
/// end.
/// </summary>
internal sealed class MatchlinePlateau
{
    public string Sheet { get; set; }
    public string FromDesignator { get; set; }
    public string ToDesignator { get; set; }
    public double StationStart { get; set; }
    public double StationEnd { get; set; }
    public string Why { get; set; }
}

/// <summary>
/// DesignatorsTouched is an array with no initializer, null until set.
/// </summary>
internal sealed class MatchlineStage
{
    public string Sheet { get; set; }
    public double ChainTarget { get; set; }
    public string[] DesignatorsTouched { get; set; }
}

internal sealed class MatchlineStop
{
    public string Sheet { get; set; }
    public string Designator { get; set; }
    public double Station { get; set; }
}

/// <summary>
/// Path and Sheets start empty, Columns at 0, and SpineComplete and Cycle at false.
/// </summary>
internal sealed class MatchlineComponent
{
    public List<string> Path { get; set; } = new();
    public int Columns { get; set; }
    public List<string> Sheets { get; set; } = new();
    public bool SpineComplete { get; set; }
    public bool Cycle { get; set; }
}

