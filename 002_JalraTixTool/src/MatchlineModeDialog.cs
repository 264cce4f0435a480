/*
 * Two-option choice dialog between Model Space and Paper Space, with no descriptions. Picked casts
 * the base SelectedIndex to Mode, whose values 1 and 2 follow the order of Options, with 0 as
 * Cancelled.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    internal class MatchlineModeDialog : ChoiceButtonDialog
    {
                private static readonly List<(string Title, string Description)> Options =
            new List<(string, string)>
            {
                ("Model Space", (string?)null),
                ("Paper Space", (string?)null),
            };

        public Mode Picked { get { return (Mode)SelectedIndex; } }
        internal enum Mode
        {
            Cancelled  = 0,
            ModelSpace = 1,
            PaperSpace = 2,
        }
    }
}
