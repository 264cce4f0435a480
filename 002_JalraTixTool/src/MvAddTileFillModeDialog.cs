/*
 * Two-option choice dialog for filling tile gaps. Options is a method so that onPath can select
 * the description shown for the first option. Picked maps index 1 to Optimized, the polyline
 * option, and 2 to SimpleGapFill.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    internal class MvAddTileFillModeDialog : ChoiceButtonDialog
    {
        private static List<(string Title, string Description)> Options(bool onPath) =>
            new List<(string, string)>
            {
                ("Select a Polyline",
                 onPath ? "Draws the route along the unfilled part of this polyline." :
                          "Pick a straight, arc, or rectangle path to fill the gaps along."),
                ("Simple Gap Fill",
                 "A single mode that automatically finds and fills any gaps"),
            };

        public Choice Picked { get { return (Choice)SelectedIndex; } }
        internal enum Choice
        {
            Cancelled   = 0,
            Optimized = 1,
            SimpleGapFill = 2,
        }
    }
}
