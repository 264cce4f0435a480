/*
 * Two-option choice dialog that offers either to fill gaps along the current path or to tile along
 * a newly picked polyline. Picked casts the base SelectedIndex to Choice, with 1 for Fill Gaps and
 * 2 for Pick New, matching the order of Options.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    internal class MvAddTileModeDialog : ChoiceButtonDialog
    {
        private static readonly List<(string Title, string Description)> Options =
            new List<(string, string)>
            {
                ("Fill Gaps",
                    "Add tiles to fill the empty sections of the current path,\nkeeping the existing tiles."),
                ("Pick New",
                    "Pick a different polyline and tile along it,\nadding to the existing sheet set."),
            };

                public Choice Picked { get { return (Choice)SelectedIndex; } }
        internal enum Choice
        {
            Cancelled = 0,
            FillGaps = 1,   
            PickNew = 2,   
        }
    }
}
