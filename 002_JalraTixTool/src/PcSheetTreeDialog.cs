namespace JalraTix.Tool
{
    /// <summary>The project's drawings and sheets as a tree, from which a sheet set can be chosen.</summary>
    internal sealed class PcSheetTreeDialog : SheetAgentDialogBase
    {
        /// <summary>The sheet set chosen here; null when none was.</summary>
        public string SsmPath { get; private set; }

        public PcSheetTreeDialog(string drawingPath, string defaultSsmDir, string projectName, ProjectDefinition def)
            : base("Sheet Tree", 640, 480)
        {
            Controls.Add(BuildOkCancelRow());
        }
    }
}
