using System.Drawing;
using System.Windows.Forms;
using DSize = System.Drawing.Size;

namespace JalraTix.Tool
{
    // Small scope chooser -- AutoCAD-native compact shape instead of a
    // WinForms MessageBox. Returns the 0-based index of the button chosen (0 = All
    // Sheets). Title/intro/per-button captions are caller-supplied so every
    // operation reads the same way.
    internal class PaperSpaceElementsScopeDialog : ChoiceButtonDialog
    {
        internal const int AllSheets = 0;
        /// <summary>
        /// Index 1 is the second button. CoverIncluded is false for it and for any later index.
        /// </summary>
        internal const int AllSheetsExcludingCover = 1;

        // Button order is part of the contract: index 0 includes the cover sheet.
        public bool CoverIncluded => SelectedIndex == AllSheets;
    }
}
