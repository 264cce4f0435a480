/*
 * Shows a fixed-size modal with a sector text box, a "Capitalize names" checkbox and a checked
 * list of sheet rows. After it closes, the caller reads SectorText, CapitalizeChecked and
 * IsSheetChecked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>
    /// Dialog for assigning a sector name to a set of sheets.
    /// </summary>
    internal sealed class AssignSectorDialog : SheetAgentDialogBase
    {
        private readonly System.Windows.Forms.TextBox _txtSector;
        private readonly System.Windows.Forms.CheckedListBox _clb;
        private readonly System.Windows.Forms.CheckBox _chkCaps;

        /// <summary>
        /// Trimmed on every read, so surrounding spaces never reach the caller.
        /// </summary>
        public string SectorText { get { return _txtSector.Text.Trim(); } }
        public bool CapitalizeChecked { get { return _chkCaps.Checked; } }

        /// <summary>
        /// Out-of-range indexes return false instead of throwing, so a caller may probe beyond the
        /// list.
        /// </summary>
        public bool IsSheetChecked(int index)
        {
            if (index < 0 || index >= _clb.Items.Count) return false;
            return _clb.GetItemChecked(index);
        }

        public AssignSectorDialog(IEnumerable<string> sheetRows, bool capitalizeNames)
        {
            Text = "Assign Sector + Sheets";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            Width = 460;
            Height = 360;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Font = new Font(this.Font.FontFamily, 9.75f);

            var lblSector = new Label  { AutoSize = true, Left = 12, Top = 12, Text = "Sector:" };
            _txtSector    = new TextBox { Left = 70, Top = 8, Width = 360 };
            _chkCaps      = new CheckBox  { AutoSize = false, Left = 12, Top = 40, Width = 430, Height = 24, Text = "Capitalize names" };
            _chkCaps.Checked = capitalizeNames;

            _clb = new CheckedListBox { Left = 12, Top = 70, Width = 420, Height = 220, CheckOnClick = true };
            // A null sequence gives an empty list, and every sheet starts checked.
            foreach (var s in sheetRows ?? Array.Empty<string>())
                _clb.Items.Add(s, CheckState.Checked);

            // Neither button sets its own DialogResult and no AcceptButton is assigned, so Enter
            // does not confirm. Each Click handler sets the result and closes the form.
            var ok     = new Button { Text = "OK", Left = 270, Width = 80, Top = 300 };
            var cancel = new Button { Text = "Cancel", Left = 352, Width = 80, Top = 300 };

            ok.Click     += Ok_Click;
            cancel.Click += Cancel_Click;

            Controls.Add(lblSector);
            Controls.Add(_txtSector);
            Controls.Add(_chkCaps);
            Controls.Add(_clb);
            Controls.Add(ok);
            Controls.Add(cancel);
        }

        /// <summary>
        /// Returns OK without checking the input, so an empty sector or no checked sheets is left
        /// for the caller to handle.
        /// </summary>
        private void Ok_Click(object s, EventArgs ev)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Cancel_Click(object s, EventArgs ev)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
