/*
 * Static helpers that each build one Windows Forms control for layout-adjustment dialogs: section
 * panels, field grids, labels, hints, text boxes, letter badges and buttons.
 */
using System.Windows.Forms;

namespace JalraTix.Tool
{
internal static class LayoutAdjustmentDialogHelpers
    {
        public static FlowLayoutPanel MakeSection(string title)
        {
            return null;
        }

        /// <summary>
        /// Takes the column count before the row count.
        /// </summary>
        public static TableLayoutPanel MakeFieldGrid(int cols, int rows)
        {
            return null;
        }

        public static Label MakeFieldLabel(string text)
        {
            return null;
        }

        public static Label MakeFieldHint(string text)
        {
            return null;
        }

        public static TextBox MakeFieldText(string initialValue)
        {
            return null;
        }

        public static Label MakeLetterBadge(string letter)
        {
            return null;
        }

        /// <summary>
        /// The DialogResult passed in is the one the button carries; bold is optional and defaults
        /// to false.
        /// </summary>
        public static Button MakeBtn(string text, DialogResult result, bool bold = false)
        {
            return null;
        }
    }
}
