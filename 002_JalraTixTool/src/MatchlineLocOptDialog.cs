/*
 * Modal dialog for choosing a station rounding increment: off, 5 or 25. The constructor's current
 * increment preselects the matching radio button, and Apply turns the checked button back into a
 * number in SelectedIncrement and sets Action to Applied. The stored increments are 5 and 25 in
 * both unit systems; the metric setting changes only the button and help texts. Closing any way
 * other than Apply leaves Action as Cancelled and SelectedIncrement as 0.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    internal class MatchlineLocOptDialog : SheetAgentDialogBase
    {
        internal enum ActionType
        {
            Cancelled, Applied
        }

        public ActionType Action { get; private set; } = ActionType.Cancelled;

        public double SelectedIncrement { get; private set; } = 0.0;

        private readonly double _initialIncrement;
        private readonly bool   _metric;

        private RadioButton _radOff;
        private RadioButton _radEvery5;
        private RadioButton _radEvery25;

        public MatchlineLocOptDialog(double currentIncrement,
            UnitSystem unitSystem = UnitSystem.Imperial)
        {
            _initialIncrement = currentIncrement;
            _metric = unitSystem == UnitSystem.Metric;
            Text = "Matchline LOC Optimization";
            BuildLayout();
        }

        private void BuildLayout()
        {

            var font = new Font("Segoe UI", 9F);
            MinimumSize = new Size(450, 220);

                        // The matches use a small tolerance, so 25.0004 still checks the 25
                        // button; a value such as 10 matches none of the three, so every button
                        // starts clear and Apply then yields 0.
                        bool is5  = Math.Abs(_initialIncrement - 5.0)  < 0.001;
            bool is25 = Math.Abs(_initialIncrement - 25.0) < 0.001;
            // Zero or a negative value means rounding is off.
            bool off  = _initialIncrement <= 0.0001;

            var pnlDisabled = new Panel { Dock = DockStyle.Top, Height = 32 };

            _radOff = new RadioButton
            {
                Text = "Disabled", Font = font, AutoSize = true,
                Checked = off,
                Location = new Point(0, 6)
            };

            pnlDisabled.Controls.Add(_radOff);

            var pnlLoc5 = new Panel { Dock = DockStyle.Top, Height = 32 };

            _radEvery5 = new RadioButton
            {
                Text = _metric ? "Round Every 2 Meters" : "Round Every 5 Feet",
                Font = font,
                AutoSize = true,
                Checked = is5,
                Location = new Point(0, 6)
            };

            pnlLoc5.Controls.Add(_radEvery5);

            var pnlLoc25 = new Panel { Dock = DockStyle.Top, Height = 32};

            _radEvery25 = new RadioButton
            {
                Text = _metric ? "Round Every 10 Meters" : "Round Every 25 Feet",
                Font = font,
                AutoSize = true,
                Checked = is25,
                Location = new Point(0, 6)
            };


            pnlLoc25.Controls.Add(_radEvery25);

                        var pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 42 };
            var btnApply  = MakeBtn("Apply",  DialogResult.OK,     true);
            var btnCancel = MakeBtn("Cancel", DialogResult.Cancel, false);
            btnApply.Location  = new Point(186, 8);
            btnCancel.Location = new Point(300, 8);
            btnApply.Click  += OnApplyClick;
            btnCancel.Click += OnCancelClick;
            pnlButtons.Controls.AddRange(new Control[] { btnApply, btnCancel });

                        var lblInfo = new Label
            {
                Text = _metric
                    ? "Station Round trims each station and offset to the nearest chosen value, keeping sheets range-clean."
                    : "Station Round trims each station and offset to the nearest chosen increment, keeping sheets range-clean.",
                Font     = new Font("Segoe UI", 8.5F),
                ForeColor= Color.FromArgb(100, 100, 100),
                Dock     = DockStyle.Bottom,
                Height   = 30,
                AutoSize = false,
                Padding  = new Padding(8, 2, 8, 2),
                BackColor= SystemColors.Control
            };

            // Docked controls are laid out starting from the last one added, so this reverse order
            // stacks Disabled, 5 and 25 from the top and places the info label directly above the
            // button bar.
            Controls.Add(lblInfo);
            Controls.Add(pnlButtons);
            Controls.Add(pnlLoc25);
            Controls.Add(pnlLoc5);
            Controls.Add(pnlDisabled);
        }

        /// <summary>
        /// Buttons carry DialogResult None, so a click only runs its handler, which records Action
        /// and then sets the form's DialogResult to close the dialog.
        /// </summary>
        private static Button MakeBtn(string text, DialogResult result, bool bold = false)
        {
            return new Button
            {
                Text                = text,
                DialogResult        = DialogResult.None,    
                Size                = new Size(100, 26),
                Font                = new Font("Segoe UI", 9F, bold ? FontStyle.Bold : FontStyle.Regular),
                FlatStyle           = FlatStyle.System,
                UseVisualStyleBackColor = true
            };
        }

        private void OnCancelClick(object? s, EventArgs e)
        {
            // Cancel records the outcome explicitly and leaves SelectedIncrement untouched.
            Action         = ActionType.Cancelled;
#pragma warning disable BCL0015
            DialogResult   = DialogResult.Cancel;
#pragma warning restore BCL0015
        }
        private void OnApplyClick(object? s, EventArgs e)
        {
            double increment;
            // The buttons are tested in order; when neither rounding button is checked, including
            // when none was preselected, the increment is 0, meaning off.
            if      (_radEvery5.Checked)  increment = 5.0;
            else if (_radEvery25.Checked) increment = 25.0;
            else                          increment = 0.0;

            // Both properties are set before DialogResult, so they are ready when ShowDialog
            // returns.
            SelectedIncrement = increment;
            Action            = ActionType.Applied;
#pragma warning disable BCL0015
            DialogResult      = DialogResult.OK;
#pragma warning restore BCL0015
        }
    }
}
