/*
 * Shows a drawing's layer conflicts and divergent environment variables from a divergence result,
 * and records which way the user closed the prompt. The constructor stores the divergence and
 * calls BuildLayout. BuildLayout creates both grids, fills them through PopulateGrids and then
 * lays out one of two layouts: a banner, a count line, a checkbox and two buttons when the
 * divergence is dirty, or a heading and a single Ignore button when it is not. Each click handler
 * sets Action and DialogResult before closing. OnApply first copies the ticked variable keys into
 * the list that SelectedVariableKeys exposes, so callers should read it only after the dialog
 * closes with Applied.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool
{
    /// <summary>
    /// Prompt shown when an opened drawing diverges from the standards:
    /// Cancel / Ignore this drawing / choose what to standardize.
    /// </summary>
    internal class StandardizeDialog : SheetAgentDialogBase
    {
        /// <summary>
        /// Cancelled is value 0 and also the starting value of Action, so a close that bypasses the
        /// click handlers leaves Action at Cancelled.
        /// </summary>
        internal enum ActionType { Cancelled = 0, Dismissed, Applied }
        public ActionType Action { get; private set; } = ActionType.Cancelled;
        /// <summary>
        /// Hands out the backing list itself rather than a copy; it stays empty until OnApply runs
        /// CollectSelected, which clears and refills it.
        /// </summary>
        public List<string> SelectedVariableKeys => _selectedKeys;

        private DataGridView _gridLayers;
        private DataGridView _gridVariables;
        /// <summary>
        /// Kept as a field so the tooltip handlers can compare a cell's column index against this
        /// column's index.
        /// </summary>
        private DataGridViewCheckBoxColumn _colApply;
        private readonly List<string> _selectedKeys = new List<string>();

        // The divergence decides both what the dialog shows and whether the
        // standardize action is offered.
        private readonly StandardizationDirtyDetector.Divergence _div;

        /// <summary>
        /// The divergence must be non-null, because BuildLayout reads its members straight away.
        /// </summary>
        public StandardizeDialog(StandardizationDirtyDetector.Divergence divergence)
        {
            _div = divergence;

            Text = "SheetAgent — GALVALIA Standards sync";
            // This 400x300 size only seeds the layout math: every control width is derived from
            // ClientSize.Width, and BuildLayout later replaces the height with a computed one
            // while keeping the width at 400.
            ClientSize = new System.Drawing.Size(400, 300);
            BuildLayout();
        }

        private void BuildLayout()
        {
            var sectionLayers = MakeSectionLabel("LAYERS WITH CONFLICTS");
            _gridLayers = MakeReadOnlyGrid();
            _gridLayers.Columns.Add("LayerName", "Layer Name");
            _gridLayers.Columns.Add("Diff", "Difference");
            // Left editable here, but PopulateGrids resets ReadOnly from the row count, so an
            // empty layer grid ends up read-only.
            _gridLayers.ReadOnly = false;

            var sectionVars = MakeSectionLabel("ENVIRONMENT VARIABLES WITH CONFLICTS");
            _gridVariables = MakeReadOnlyGrid();
            // Editable so the Apply check boxes can be toggled.
            _gridVariables.ReadOnly = false;
            
            _colApply = new DataGridViewCheckBoxColumn();
            _colApply.HeaderText = "Apply";
            _colApply.Name = "Apply";
            // Apply is added first, so it is column 0; PopulateGrids passes row values in this
            // same column order, and CollectSelected finds cells by the names "Apply" and "Key".
            _gridVariables.Columns.Add(_colApply);
            
            _gridVariables.Columns.Add("Variable", "Variable");
            _gridVariables.Columns.Add("Key", "Key");
            _gridVariables.Columns.Add("Current", "Current Value");
            _gridVariables.Columns.Add("Standard", "Standard Value");

            // Filled before layout so that the row counts are already known when the banner or
            // heading text is built.
            PopulateGrids();

            // y runs down the form. With PadX unchanged: the label sits at 12 and the grid at 32
            // with height 100, so y becomes 144; the second label sits at 144 and its grid at 164,
            // so y ends at 284.
            int y = 12;
            sectionLayers.Location = new System.Drawing.Point(PadX, y); y += 20;
            _gridLayers.Location = new System.Drawing.Point(PadX, y);
            _gridLayers.Size = new System.Drawing.Size(ClientSize.Width - PadX * 2, 100);
            y = _gridLayers.Bottom + 12;

            sectionVars.Location = new System.Drawing.Point(PadX, y); y += 20;
            _gridVariables.Location = new System.Drawing.Point(PadX, y);
            _gridVariables.Size = new System.Drawing.Size(ClientSize.Width - PadX * 2, 100);
            // y now marks where the banner (dirty) or the heading (clean) begins.
            y = _gridVariables.Bottom + 20;

            Controls.Add(sectionLayers);
            Controls.Add(_gridLayers);
            Controls.Add(sectionVars);
            Controls.Add(_gridVariables);

            // Buttons
            var btnIgnore = MakeBtn("Not this drawing", DialogResult.Ignore);
            // MakeBtn already gives this button DialogResult.Ignore; the handler also sets Action
            // to Dismissed.
            btnIgnore.Click += OnIgnore;
            // The heal action is gated on the drawing actually diverging.
            var btnStandardize = MakeBtn("Standardize now", DialogResult.Yes);
            btnStandardize.Click += OnApply;
            // Starts disabled for a clean drawing; the clean branch re-enables the button and
            // rewires it as an Ignore button.
            btnStandardize.Enabled = _div.Dirty;
            // The banner shows the detected state next to the stored one.
            if (_div.Dirty)
            {
                var banner = new Label
                {
                    Text = _div.DetectionSource + " = " + _div.AfterStart + "  (stored = " + _div.Stored + ")",
                    Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 8f, FontStyle.Bold),
                    ForeColor = _div.AfterStart == "page" ? Color.Orange : Color.DarkRed,
                    Location = new System.Drawing.Point(PadX, y),
                    Size = new System.Drawing.Size(ClientSize.Width - PadX * 2, 28),
                    TextAlign = ContentAlignment.MiddleLeft,
                };
                Controls.Add(banner);
                int yy = banner.Bottom + Gap;
                // Counts rows in both grids. For example, 3 variable diffs and 2 layer conflicts
                // give "There are 5 standards…".
                int remoteCount = _gridVariables.Rows.Count + _gridLayers.Rows.Count;
                var thead = new Label
                {
                    Text = "There are " + remoteCount + " standards remaining that are different from last time\nSelect all that need updating.",
                    Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 9.5f),
                    ForeColor = Color.White,
                    Location = new System.Drawing.Point(PadX, yy),
                    Size = new System.Drawing.Size(ClientSize.Width - PadX * 2, 50),
                    TextAlign = ContentAlignment.MiddleLeft,
                };
                Controls.Add(thead);
                yy = thead.Bottom + Gap;

                // The box starts ticked and sits between the count line and the button row.
                var cbAccurate = new CheckBox
                {
                    Text = "Standard is Galnedor Seed (Highest Accuracy)",
                    Font = SystemFonts.MessageBoxFont,
                    Checked = true,
                    Location = new System.Drawing.Point(PadX, yy),
                    Size = new System.Drawing.Size(ClientSize.Width - PadX * 2, Control.DefaultFont.Height + 8),
                };
                Controls.Add(cbAccurate);
                yy = cbAccurate.Bottom + Gap;

                // The button row sits directly below the checkbox.
                int btnY = yy;
                
                // Each grid keeps its laid-out height, at least 30 pixels, so it stays above the
                // controls placed below it.
                _gridVariables.Size = new System.Drawing.Size(ClientSize.Width - PadX * 2, Math.Max(30, _gridVariables.Height));
                _gridLayers.Size = new System.Drawing.Size(ClientSize.Width - PadX * 2, Math.Max(30, _gridLayers.Height));

                // The buttons are right-aligned. Ignore's left edge is at Width − standardize −
                // ignore − 32, so Ignore.Right is Width − standardize − 32. Standardize starts 8
                // px after that and ends 24 px from the right edge.
                btnIgnore.Location = new System.Drawing.Point(ClientSize.Width - (btnStandardize.Width + btnIgnore.Width + 16) - 16, btnY);
                btnStandardize.Location = new System.Drawing.Point(btnIgnore.Right + 8, btnY);

                Controls.Add(btnIgnore);
                Controls.Add(btnStandardize);

                // Only Apply cells of data rows get this tooltip; the header row has RowIndex −1
                // and is excluded.
                _gridVariables.CellToolTipTextNeeded += (s, e) =>
                {
                    if (e.ColumnIndex == _colApply.Index && e.RowIndex >= 0)
                    {
                        e.ToolTipText = "Check to Standardize to the Galnedor Seed";
                    }
                };

                // The form height is the bottom of the button row plus Gap plus 56 px of bottom
                // margin.
                int targetHeight = btnIgnore.Bottom + Gap + 36 + 20;

                // Height and width are assigned together so the buttons
                // never end up below the visible area.
                ClientSize = new System.Drawing.Size(400, targetHeight);
            }
            else
            {
                // Clean drawing: a single confirmation heading and one
                // centered "Ignore" button; the grids stay visible.
                int varCount = _selectedKeys.Count + _gridVariables.Rows.Count;
                int layCount = _gridLayers.Rows.Count;
                // _selectedKeys is still empty while the dialog is being built, because only
                // OnApply fills it, so varCount here equals the variable row count. With zero rows
                // in both grids, validated is false and the orange "Never color-validated" text is
                // shown.
                bool validated = varCount + layCount > 0;

                var heading = new Label
                {
                    Text = (validated
                            ? varCount + " drawing variables + " + layCount + " pen layers."
                              + " All verified to meet standard."
                            : "Never color-validated. "
                              + varCount + " environment variables + " + layCount + " pen layers"
                              + " are not verified.\n(re)validate from the Galnedor Seed first."),
                    Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 9.5f, FontStyle.Bold),
                    ForeColor = validated ? Color.White : Color.Orange,
                    Location = new System.Drawing.Point(PadX, y),
                    Size = new System.Drawing.Size(ClientSize.Width - PadX * 2, 46),
                    TextAlign = ContentAlignment.MiddleLeft,
                };
                Controls.Add(heading);
                int yy = heading.Bottom + Gap;

                // The button sits directly under the heading.
                int btnY = yy;

                _gridVariables.Size = new System.Drawing.Size(ClientSize.Width - PadX * 2, Math.Max(30, _gridVariables.Height));
                _gridLayers.Size = new System.Drawing.Size(ClientSize.Width - PadX * 2, Math.Max(30, _gridLayers.Height));

                // Single-button row; the button's tooltip explains what it does.
                btnStandardize.Text = "Ignore";
                // The click runs OnIgnore instead of OnApply, so this button reports Dismissed
                // with DialogResult.Ignore.
                btnStandardize.Click -= OnApply;
                btnStandardize.Click += OnIgnore;
                btnStandardize.DialogResult = DialogResult.Ignore;
                btnStandardize.Enabled = true;
                // Centered horizontally: with a client width of 400 the left edge is 200 minus
                // half the button width.
                btnStandardize.Location = new System.Drawing.Point(
                    ClientSize.Width / 2 - btnStandardize.Width / 2, btnY);

                // btnIgnore is not added in this branch, so this relabeled button is the only one
                // shown.
                Controls.Add(btnStandardize);

                _gridVariables.CellToolTipTextNeeded += (s, e) =>
                {
                    if (e.ColumnIndex == _colApply.Index && e.RowIndex >= 0)
                    {
                        e.ToolTipText = "Check to Standardize to the Galnedor Seed";
                    }
                };

                // The clean layout is shorter: the button bottom plus Gap plus 20 px.
                int targetHeight = btnStandardize.Bottom + Gap + 20;

                ClientSize = new System.Drawing.Size(400, targetHeight);
            }

            // Tooltips drawn from live content.
            var keyList = string.Join(", ", _div.VariableDiffs.Select(diff => diff.Key));
            // The tooltip texts are fixed here from the divergent variables, all ticked while the
            // dialog is built. Ticking Apply boxes later does not update them.
            string betaText;
            // In the clean case this text goes onto the button now labeled "Ignore", so it
            // describes leaving the drawing out of checks instead of listing changes.
            if (_div.Dirty)
            {
                betaText = "Trims/Extends your drawing to the Galnedor Seed.\nChanges: " + keyList + ".";
                // The guide path line is appended only when a standards path is present.
                if (!string.IsNullOrEmpty(_div.StandardsPath))
                    betaText += "\nGuide path: " + _div.StandardsPath;
            }
            else
            {
                betaText = "Leave this drawing out of project wide color checks.";
            }
            // A single ToolTip instance serves both buttons and both grids.
            var _tt = new ToolTip();
            _tt.ToolTipIcon = ToolTipIcon.None;
            _tt.SetToolTip(btnStandardize, betaText);
            // Set in both branches, but btnIgnore is only placed on the form in the dirty branch.
            _tt.SetToolTip(btnIgnore, _div.Dirty
                ? "Forgive this drawing so it no longer needs to be updated. Changes: " + keyList
                : "Marks the drawing as checked so it stops appearing in QC checklists. If any standards need updating, reset from the Galnedor Seed first using Insert > Layout.");

            // Grid tooltips:
            //  - Dirty:       standards come from the Galnedor Seed
            //  - Clean + 0:   never color-validated
            //  - Clean + N:   locked since the stored state
            string dvTip;
            // Three cases: a dirty drawing, a clean drawing with no variable rows, and a clean
            // drawing that does have rows. The last case quotes the stored state.
            if (_div.Dirty)
            {
                dvTip = "Pulls the standards from the Galnedor Seed " + _div.StandardsPath + "."
                    + "\nThese standards will be used to Standardize the current drawing.";
            }
            else if (_selectedKeys.Count + _gridVariables.Rows.Count == 0)
            {
                dvTip = "This drawing was never color-validated — no variable values are on record."
                    + "\nValidate or update from the Galnedor Seed with Standardize or Forgive in View.";
            }
            else
            {
                dvTip = "These standards were locked since " + _div.Stored
                    + "."
                    + "\nThe values shown will not affect this drawing.";
            }
            _tt.SetToolTip(_gridVariables, dvTip);
            // The layer grid gets a tooltip only when a standards path exists.
            if (!string.IsNullOrEmpty(_div.StandardsPath))
                _tt.SetToolTip(_gridLayers, "Guide path: " + _div.StandardsPath);
        }

        /// <summary>
        /// Clears each grid before refilling it, so a repeated call does not duplicate rows.
        /// </summary>
        private void PopulateGrids()
        {
            _gridLayers.Rows.Clear();
            foreach (var row in _div.LayerConflicts)
            {
                _gridLayers.Rows.Add(row.LayerName, row.Diff);
            }

            // One value per column: Apply, Variable, Key, Current, Standard.
            _gridVariables.Rows.Clear();
            foreach (var diff in _div.VariableDiffs)
            {
                // Every variable row starts ticked. The key fills both the Variable and the Key
                // columns, and CollectSelected reads the Key column.
                _gridVariables.Rows.Add(true, diff.Key, diff.Key, diff.CurrentDisplay, diff.TargetDisplay);
            }
            bool layersReadable = _gridLayers.Rows.Count > 0;
            // Read-only when there are no layer conflicts, editable when there is at least one.
            _gridLayers.ReadOnly = !layersReadable;
        }

        /// <summary>
        /// Rebuilds the key list from scratch on each call. The bool cast relies on every Apply
        /// cell holding a boxed bool, which PopulateGrids seeds as true. Rows whose Key cell is
        /// null are skipped.
        /// </summary>
        private void CollectSelected()
        {
            _selectedKeys.Clear();
            foreach (DataGridViewRow row in _gridVariables.Rows)
            {
                var cell = row.Cells["Apply"];
                if ((bool)cell.Value)
                {
                    var keyCell = row.Cells["Key"];
                    if (keyCell.Value != null)
                        _selectedKeys.Add(keyCell.Value.ToString());
                }
            }
        }

        private static Label MakeSectionLabel(string text) => new()
        {
            Text = text,
            ForeColor = System.Drawing.Color.LightSkyBlue,
            Font = new System.Drawing.Font(SystemFonts.MessageBoxFont.FontFamily, 9.5f, System.Drawing.FontStyle.Bold),
            AutoSize = true,
        };

        /// <summary>
        /// Grids start read-only and callers unlock them. Because AllowUserToAddRows is false,
        /// there is no placeholder new row, so Rows.Count equals the number of data rows the counts
        /// above use.
        /// </summary>
        private static DataGridView MakeReadOnlyGrid()
        {
            var grid = new DataGridView
            {
                ReadOnly = true,
                BackgroundColor = SystemColors.Window,
                BorderStyle = BorderStyle.FixedSingle,
                RowHeadersVisible = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                Font = SystemFonts.MessageBoxFont,
                ScrollBars = ScrollBars.Vertical,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize,
            };
            grid.EnableHeadersVisualStyles = true;
            grid.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            grid.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            return grid;
        }

        /// <summary>
        /// The width is the measured text plus two 3D border widths plus 24 px; the height is the
        /// font height plus two border heights plus 8 px. The preset DialogResult closes a modal
        /// form with that result on click.
        /// </summary>
        private static Button MakeBtn(string text, DialogResult result) => new()
        {
            Text = text,
            Size = new System.Drawing.Size(TextRenderer.MeasureText(text, Control.DefaultFont).Width
                + SystemInformation.Border3DSize.Width * 2 + 24,
                Control.DefaultFont.Height
                + SystemInformation.Border3DSize.Height * 2 + 8),
            DialogResult = result,
        };

        private void OnIgnore(object s, EventArgs e)
        {
            Action = ActionType.Dismissed;
            DialogResult = DialogResult.Ignore;
            OnClose(s!, null!);
        }

        /// <summary>
        /// CollectSelected runs before closing, so SelectedVariableKeys is already filled when the
        /// caller sees Applied.
        /// </summary>
        private void OnApply(object s, EventArgs e)
        {
            CollectSelected();
            Action = ActionType.Applied;
            DialogResult = DialogResult.Yes;
            OnClose(s!, null!);
        }

        private void OnClose(object s, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Resets Action and DialogResult to the cancelled pair before closing.
        /// </summary>
        private void OnCancel(object s, EventArgs e)
        {
            Action = ActionType.Cancelled;
            DialogResult = DialogResult.Cancel;
            OnClose(s!, null!);
        }
    }
}
