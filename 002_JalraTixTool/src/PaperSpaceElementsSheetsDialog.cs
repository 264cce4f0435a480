namespace JalraTix.Tool
{
    /// <summary>The sheet-list dialog the support viewport pickers build on.</summary>
    internal class PaperSpaceElementsSheetsDialog : SheetAgentDialogBase
    {
    }

    /// <summary>One sheet in the list, by name.</summary>
    internal sealed class PaperSpaceElementsSheetRow
    {
        public PaperSpaceElementsSheetRow(string name) { Name = name; }

        public string Name { get; }
    }
}
