/*
 * Shows a modal list of alignments as radio buttons in a scrolling panel, sorted by letter, each
 * with a colour-coded status and its name. The constructor stores the list, title and optional
 * note and calls BuildLayout. The three button handlers each set Action and close the form: OK
 * needs a checked radio and fills SelectedAlignment, Pick on Map returns PickRequested with
 * DialogResult Cancel, and Cancel returns Cancelled. The caller must therefore branch on Action,
 * not on DialogResult alone.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace JalraTix.Tool
{
    /// <summary>
    /// Native WinForms modal for alignment selection. Replaces the
    /// v1 RichTextBox+keyboard-prompt flow which silently truncated the
    /// alignment list. RadioButton list with no cap, exposes <see cref="Action"/> with
    /// Applied / PickRequested / Cancelled so the "Pick on Map" handoff
    /// disposes the modal BEFORE entering the canvas selection loop.
    ///
    /// Closing the modal mid-pick would leave the user with no visible selection
    /// target, so the dialog stashes its state, closes, and returns
    /// Action=PickRequested. Caller dispatches.
    /// </summary>
    internal class AlignmentPickDialog : SheetAgentDialogBase
    {
        public enum ActionType { Cancelled = 0, Applied = 1, PickRequested = 2 }
        /// <summary>
        /// Defaults to Cancelled, so closing with the close box reports Cancelled.
        /// </summary>
        public ActionType Action { get; private set; } = ActionType.Cancelled;
        /// <summary>
        /// Set only by BtnApply_Click; it stays null for the other outcomes.
        /// </summary>
        public AdoptionAlignPickOrchestrator.LetteredAlignment SelectedAlignment { get; private set; }

        private readonly List<AdoptionAlignPickOrchestrator.LetteredAlignment> _alignments;
        private readonly string _title;
        private readonly string _noteText;
        /// <summary>
        /// Pairs each radio with its alignment so OK can find the checked one without reading Tag.
        /// </summary>
        private readonly List<Row> _rows = new List<Row>();

        public AlignmentPickDialog(List<AdoptionAlignPickOrchestrator.LetteredAlignment> alignments, string title = "Pick Alignment", string noteText = null)
        {
            // A null list gives an empty dialog with only headers and buttons.
            _alignments = alignments ?? new List<AdoptionAlignPickOrchestrator.LetteredAlignment>();
            _title = title;
            _noteText = noteText;
            BuildLayout();
        }

        private void BuildLayout()
        {
            this.Width = 640;
            this.Height = 560;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = _title;
            this.MinimumSize = new System.Drawing.Size(560, 400);

            var root = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(8) };
            int snappedRow = AddSnappedBanner(this);
            if (snappedRow > 0) root.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // Runs after the snapped banner helper, so their row counts add up to the first free
            // row index.
            int pickedRow = AddPickedUpRow(this);
            if (pickedRow > 0) root.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // Three content rows: note, scroll panel and button strip.
            root.RowCount = snappedRow + (pickedRow > 0 ? 1 : 0) + 3;
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));     // banner
            root.RowStyles.Add(new RowStyle(SizeType.Percent, 100)); // scroll region
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));     // buttons

            int row = snappedRow + (pickedRow > 0 ? 1 : 0);
            if (!string.IsNullOrWhiteSpace(_noteText))
            {
                root.Controls.Add(new Label { Text = _noteText, AutoSize = true, Padding = new Padding(4) }, 0, row++);
            }
            else
            {
                // A 1-pixel placeholder keeps the note row occupied, so the scroll panel still
                // lands in the Percent row.
                root.Controls.Add(new Label { Text = "", Height = 1, AutoSize = false }, 0, row++);
            }

            // Rows are placed by absolute position inside this panel, and AutoScroll adds a
            // scrollbar when they run past its height.
            var scroll = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BorderStyle = BorderStyle.FixedSingle, BackColor = System.Drawing.SystemColors.Window };
            root.Controls.Add(scroll, 0, row++);

            // Header row
            int y = 10;
            var hdrValues = MakeHeaderLabel("Values");
            hdrValues.Location = new System.Drawing.Point(8, y);
            scroll.Controls.Add(hdrValues);
            var hdrStatus = MakeHeaderLabel("Status");
            hdrStatus.Location = new System.Drawing.Point(220, y);
            scroll.Controls.Add(hdrStatus);
            var hdrAlignment = MakeHeaderLabel("Alignment");
            hdrAlignment.Location = new System.Drawing.Point(360, y);
            scroll.Controls.Add(hdrAlignment);
            // Each row advances y by 26; for example, the third alignment sits at y = 10 + 26 + 2
            // × 26 = 88.
            y += 26;

            // Ordered by Letter with the default string comparison, not in input order.
            foreach (var t in _alignments.OrderBy(x => x.Letter))
            {
                // All radios share the scroll panel as their container, so checking one clears the
                // others, and none starts checked.
                var r = new RadioButton
                {
                    Text = t.Letter,
                    Tag = t,
                    Left = 8,
                    Top = y,
                    AutoSize = true,
                };
                scroll.Controls.Add(r);
                _rows.Add(new Row { Alignment = t, Radio = r });

                // Text colour is green for "Ready", red for "No Profile" and goldenrod for any
                // other value.
                var lblStatus = new Label
                {
                    Text = t.Status ?? "Ready",
                    Left = 220,
                    Top = y + 2,
                    AutoSize = true,
                    ForeColor = (t.Status == "Ready") ? System.Drawing.Color.DarkGreen
                              : (t.Status == "No Profile") ? System.Drawing.Color.Firebrick
                              : System.Drawing.Color.Goldenrod
                };
                scroll.Controls.Add(lblStatus);

                // Fixed width with ellipsis, so long names are cut visually rather than widening
                // the row.
                var lblName = new Label
                {
                    Text = t.Name,
                    Left = 360,
                    Top = y + 2,
                    AutoSize = false,
                    Width = 240,
                    Height = 22,
                    AutoEllipsis = true
                };
                scroll.Controls.Add(lblName);
                y += 26;
            }

            // Button strip
            var btnPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(0, 4, 0, 0) };
            root.RowStyles[root.RowStyles.Count - 1].SizeType = SizeType.AutoSize;
            // The OK button's DialogResult would close the form, so BtnApply_Click resets it to
            // None when nothing is checked.
            var btnApply = new Button { Text = "OK", Width = 110, Height = 30, DialogResult = DialogResult.OK };
            // DialogResult None keeps the button from closing the form on its own; its handler
            // does the closing.
            var btnPick = new Button { Text = "Pick on Map", Width = 110, Height = 30, DialogResult = DialogResult.None };
            var btnCancel = new Button { Text = "Cancel", Width = 110, Height = 30, DialogResult = DialogResult.Cancel };

            btnApply.Click += BtnApply_Click;
            btnPick.Click += BtnPick_Click;
            btnCancel.Click += BtnCancel_Click;

            btnPanel.Controls.Add(btnApply);
            btnPanel.Controls.Add(btnPick);
            btnPanel.Controls.Add(btnCancel);
            root.Controls.Add(btnPanel, 0, row++);

            this.Controls.Add(root);
        }

        private static Label MakeHeaderLabel(string text)
        {
            return new Label
            {
                Text = text,
                Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point),
                AutoSize = true,
            };
        }

        private void BtnApply_Click(object s, EventArgs e)
        {
            // At most one radio can be checked, so the first checked one is the selection.
            var checkedRow = _rows.FirstOrDefault(r => r.Radio.Checked);
            if (checkedRow == null)
            {
                // Stay open; user pressed OK without selecting
                DialogResult = DialogResult.None;
                return;
            }
            SelectedAlignment = checkedRow.Alignment;
            Action = ActionType.Applied;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnPick_Click(object s, EventArgs e)
        {
            Action = ActionType.PickRequested;
            // Cancel is returned as the DialogResult even for a pick request, so only Action tells
            // the two apart.
            DialogResult = DialogResult.Cancel;  // signal to caller; caller dispatches
            Close();
        }

        private void BtnCancel_Click(object s, EventArgs e)
        {
            Action = ActionType.Cancelled;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private sealed class Row
        {
            public AdoptionAlignPickOrchestrator.LetteredAlignment Alignment;
            public RadioButton Radio;
        }
    }
}
