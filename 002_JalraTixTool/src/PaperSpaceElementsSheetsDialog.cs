using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>Base of the dialogs that list sheets to pick from.</summary>
    internal class PaperSpaceElementsSheetsDialog : Form
    {
    }

    internal sealed class PaperSpaceElementsSheetRow
    {
        public PaperSpaceElementsSheetRow(string name) { Name = name; }

        public string Name { get; }
    }
}
