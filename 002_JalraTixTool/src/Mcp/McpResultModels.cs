/*
 * Plain result holders for status counts, project, license, sheet, health-warning, situation and
 * help-topic data, with no methods and no shared state, so they can be filled in any order. Most
 * members are get/set properties. Some are read-only aliases that return another property's value,
 * so each alias always reads the same as its backing property. McpHelpMatch groups one
 * McpHelpTopic as Best with a list of further topics.
 */
using System.Collections.Generic;

namespace JalraTix.Tool.Mcp
{
    /// <summary>
    /// Counts default to zero and strings to null until set; nothing here ties MvHasSheets to
    /// MvSheetCount, so callers must keep them consistent themselves.
    /// </summary>
    internal sealed class McpStatusInfo
    {
        public int SheetCount { get; set; }
        public int OverviewCount { get; set; }
        public int TileCount { get; set; }
        public string UnitSystem { get; set; }
        public string ModelUnit { get; set; }
        public bool MvHasSheets { get; set; }
        public int MvSheetCount { get; set; }
        public int MvTileCount { get; set; }
        public bool HasTitleBlock { get; set; }
        public bool HasVpMax { get; set; }
        public bool OverviewExists { get; set; }
    }

    internal sealed class McpProjectInfo
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public int SubsetCount { get; set; }
        public string ControlDrawingName { get; set; }
    }

    internal sealed class McpLicenseInfo
    {
        public bool Authorized { get; set; }
        public string Status { get; set; }
    }

    internal sealed class McpSheetInfo
    {
        public string SheetId { get; set; }
        public string SheetNo { get; set; }
        public string LayoutName { get; set; }
        public string Title { get; set; }
        public string Area { get; set; }
        public string Scale { get; set; }
        public bool IsOverview { get; set; }
        public bool HasTile { get; set; }
        public bool HasViewport { get; set; }
        /// <summary>
        /// Flags has no initializer and stays null unless assigned, unlike Impacts, which starts as
        /// an empty list.
        /// </summary>
        public List<string> Flags { get; set; }
        public string Stations { get; set; }
        public string SsmAgreedTitle { get; set; }
        public McpTileState TileState { get; set; }
        public McpViewportState ViewportState { get; set; }
        public bool ProfileChanged { get; set; }
        public string Fingerprint { get; set; }
        public int TabOrder { get; set; }
        public bool Active { get; set; }
        public bool IsEmpty { get; set; }
        public string ExclusionStatus { get; set; }
        /// <summary>
        /// Impacts starts as an empty list so callers can add to it without a null check, though
        /// the setter can still replace it, even with null.
        /// </summary>
        public List<McpSheetImpact> Impacts { get; set; } = new List<McpSheetImpact>();
    }

    internal sealed class McpHealthWarning
    {
        public string Category { get; set; }
        public string Severity { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Id and Observation have no setters; they read Category and Message, so assigning those
        /// also changes what these report.
        /// </summary>
        public string Id => Category;
        public string Observation => Message;
        public string Lane { get; set; }
        public string ArtifactType { get; set; }
        public string EntityRef { get; set; }
        public string EntityPath { get; set; }
        public string SheetName { get; set; }
        public bool BlocksAction { get; set; }
        public string RecommendedCommand { get; set; }
        public string Provenance { get; set; }
    }

    internal sealed class McpSituationInfo
    {
        public string Id { get; set; }
        public string Tab { get; set; }
        public string Button { get; set; }
        public string Kind { get; set; }
        public string Diagnosis { get; set; }
        public string FixSteps { get; set; }
        public string Lane { get; set; }
        /// <summary>
        /// These three aliases mirror Kind, Diagnosis and FixSteps; to change what they report, set
        /// the backing properties.
        /// </summary>
        public string SituationClass => Kind;
        public string WhatIsHappening => Diagnosis;
        public string WhySafe { get; set; }
        public string SafeWorkflow => FixSteps;
        public string RecommendedNextAction { get; set; }
        public string RecommendedCommand { get; set; }
        public string DirectCommandWarning { get; set; }
        /// <summary>
        /// BlockedActions has no initializer and is null until assigned.
        /// </summary>
        public List<string> BlockedActions { get; set; }
        public bool RequiredConfirmation { get; set; }
        public string HelpTopic { get; set; }
    }

    internal sealed class McpHelpTopic
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string Answer { get; set; }
        public List<string> Steps { get; set; }
        public string LearnMoreUrl { get; set; }
        public List<string> FollowUps { get; set; }
        /// <summary>
        /// These aliases return the backing values unchanged; RelatedTopics and Procedure hand back
        /// the same list instances as FollowUps and Steps, so adding through an alias also changes
        /// the backing list.
        /// </summary>
        public string Slug => Id;
        public string Category => Type;
        public string Summary => Answer;
        public List<string> RelatedTopics => FollowUps;
        public List<string> Procedure => Steps;
        /// <summary>
        /// BodyMarkdown is the only alias that substitutes a value: with Answer null it reads as an
        /// empty string, while Summary reads null.
        /// </summary>
        public string BodyMarkdown => Answer ?? string.Empty;
        public string SemanticRole { get; set; }
        public string Lane { get; set; }
        /// <summary>
        /// Nullable, so an unset tier is distinct from a tier of 0.
        /// </summary>
        public int? PermissionTier { get; set; }
        public string RuntimeAvailability { get; set; }
        public string CommandRef { get; set; }
        public string DiagnosticClass { get; set; }
        public string ComprehensionMarkdown { get; set; }
        /// <summary>
        /// ProcedureFor, ProcessNodes and ProcedureSlugs start non-null (a new McpTopicRef and two
        /// empty lists), whereas Steps and FollowUps start null.
        /// </summary>
        public McpTopicRef ProcedureFor { get; set; } = new McpTopicRef();
        public string CommandDetail { get; set; }
        public string ProtocolStep { get; set; }
        public List<McpTopicRef> ProcessNodes { get; set; } = new List<McpTopicRef>();
        public List<McpTopicRef> ProcedureSlugs { get; set; } = new List<McpTopicRef>();
    }

    internal sealed class McpHelpMatch
    {
        public string WorkflowKey { get; set; }
        /// <summary>
        /// Best and Suggestions are independent; nothing here ensures Best appears in Suggestions
        /// or that either is set.
        /// </summary>
        public McpHelpTopic Best { get; set; }
        public List<McpHelpTopic> Suggestions { get; set; }
    }
}
