/*
 * Choice dialog that ends with a station range: either the detected gap held in _gapStart and
 * _gapEnd, or a From/To range typed into two text boxes. AcceptChoice validates the chosen option
 * and fills RangeStart and RangeEnd before the choice is accepted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    internal class MvGapRangeDialog : ChoiceButtonDialog
    {
        public Choice Picked { get { return (Choice)SelectedIndex; } }
        internal enum Choice
        {
            Cancelled    = 0,
            RemainingGap = 1,
            CustomRange  = 2,
        }

                private static readonly List<(string Title, string Description)> Options =
            new List<(string, string)>
            {
                ("Remaining Gap", "Fill the first detected gap exactly as shown above."),
                ("Custom Range",  "Fill the From/To station range entered above (prefilled with the first gap)."),
            };

        private readonly double _gapStart;
        private readonly double _gapEnd;
        private readonly TextBox _txtStart;
        private readonly TextBox _txtEnd;

        public double RangeStart { get; private set; }
        public double RangeEnd { get; private set; }

        /// <summary>
        /// Returning false rejects the choice. Custom values must both parse, and From must be
        /// strictly below To, so 120 to 120 is refused. Any other choice copies the gap range
        /// without reading the boxes.
        /// </summary>
        protected override bool AcceptChoice(int index)
        {
            if (index == (int)Choice.CustomRange)
            {
                if (!double.TryParse(_txtStart.Text.Trim(), out double s) ||
                    !double.TryParse(_txtEnd.Text.Trim(), out double e))
                {
                    MessageBox.Show(this, "Please enter valid numbers for ",
                        "Invalid Range", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if (s >= e)
                {
                    MessageBox.Show(this, "'From' must be less than 'To'.",
                        "Invalid Range", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                RangeStart = s;
                RangeEnd = e;
            }
            else
            {
                                RangeStart = _gapStart;
                RangeEnd   = _gapEnd;
            }
            return true;
        }
    }
}
