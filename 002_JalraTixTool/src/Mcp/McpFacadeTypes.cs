namespace JalraTix.Tool
{
    /// <summary>A help topic of the support palette; the facade maps it to McpHelpTopic.</summary>
    internal sealed class SupportTopic
    {
    }

    /// <summary>The reader of workflow state the facade keeps (WorkflowStatusService).</summary>
    internal interface IWorkflowStatusService
    {
    }
}
