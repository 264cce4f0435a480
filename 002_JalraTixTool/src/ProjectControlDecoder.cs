namespace JalraTix.Tool;

internal static class ProjectControlDecoder
{
	/// <summary>The overview mode a project definition starts in.</summary>
	public const string OverviewModeCovered = "COVERED";
}
