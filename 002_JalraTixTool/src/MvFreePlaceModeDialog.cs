/*
 * Two-option choice dialog between Single and Multiple, with no descriptions; Picked casts
 * SelectedIndex so that 1 is Single, 2 is Multiple and 0 is Cancelled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    internal class MvFreePlaceModeDialog : ChoiceButtonDialog
    {
        private static readonly List<(string Title, string Description)> Options =
            new List<(string, string)>
            {
                ("Single", (string)null),
                ("Multiple", (string)null),
            };

        public Choice Picked { get { return (Choice)SelectedIndex; } }
        internal enum Choice
        {
            Cancelled = 0,
            Single    = 1,
            Multiple  = 2,
        }
    }
}
