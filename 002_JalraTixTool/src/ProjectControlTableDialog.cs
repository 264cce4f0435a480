/*
 * Collects the options for building the Project Control sheet index: the first drawing suffix,
 * sheets per drawing, numbering mode, sector source, capitalization and a grid of subset rows
 * (Choose, From, To, Print Range). The constructor normalizes its inputs. BuildLayout then creates
 * the controls, SeedRows fills the grid from the given subsets, and Revalidate colours the rows
 * and enables or disables OK. Each later cell edit or selection change runs Revalidate again,
 * except while the _loading flag is set during seeding. Clicking OK runs Capture, which copies the
 * control values back into the public properties; the caller reads those after the dialog closes
 * with OK. A small static gate policy class that reads a workflow status snapshot sits in the same
 * file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>
    /// Dialog for creating the Project Control Sheet Index subsets.
    /// Editable grid (Choose / From / To); Add / Remove; inline invalid-row
    /// highlight; Automatic vs From-Sectors numbering and per-drawing suffix.
    /// </summary>
    internal class ProjectControlTableDialog : SheetAgentDialogBase
    {
        /// <summary>
        /// Action keeps its default value, Cancelled, unless the OK click passes Capture and sets
        /// Applied.
        /// </summary>
        internal enum ActionType { Cancelled, Applied }

        public ActionType Action {
            get; private set;
        }
        public string SuffixStart {
            get; private set;
        }
        public int SheetsPerFile {
            get; private set;
        }
        public bool RenumberByRegion {
            get; private set;
        }
        /// <summary>
        /// The constructor normalizes this to exactly "alignment" or "region", and Capture maps the
        /// combo text back to one of those two values.
        /// </summary>
        public string SectorSource {
            get; private set;
        }                                                       // "alignment" | "region"
        public List<PcSectorStart> SectorStarts {
            get; private set;
        }  // manual per-sector starts
        public bool CapitalizeAll {
            get; private set;
        }
        public List<PcSubset> Subsets {
            get; private set;
        }

        /// <summary>
        /// _regionCount is clamped to at least 1, so the numbering combo always has at least one
        /// item to show.
        /// </summary>
        private readonly int _sheetCount, _regionCount, _alignmentCount;
        private readonly List<(string, string)> _drawnSectors, _alignmentSectors;
        private readonly List<PcSubset> _seed;
        /// <summary>
        /// While SeedRows inserts rows this flag is true, which stops the CellValueChanged and
        /// SelectionChanged handlers from calling Revalidate once per row. The constructor calls
        /// Revalidate once afterwards.
        /// </summary>
        private bool _loading;

        private DataGridView _grid;
        private TextBox _txtSuffix, _txtPerFile;
        private CheckBox _chkCaps;
        private ComboBox _cmbNumbering, _cmbSectors;
        private Label _lblStatus;
        private Button _btnOk;

        public ProjectControlTableDialog(
            int sheetCount,
            string suffixStart,
            List<PcSubset> existing,
            int sheetsPerFile,
            int regionCount,
            bool renumberByRegion,
            bool capitalizeAll,
            int alignmentCount = 0,
            string sectorSource = null,
            List<(string name, string loc)> drawnSectors = null,
            List<(string name, string loc)> alignmentSectors = null,
            List<PcSectorStart> sectorStarts = null)
        {
            _sheetCount = sheetCount;
            SuffixStart = suffixStart ?? "";
            _seed = existing;
            // Non-positive values are raised to 1; for example 0 and -5 both become 1.
            SheetsPerFile = Math.Max(1, sheetsPerFile);
            // Zero, negative and 1 all become 1, which the layout treats as the single-region
            // case.
            _regionCount = regionCount <= 1 ? 1 : regionCount;
            _alignmentCount = alignmentCount;
            RenumberByRegion = renumberByRegion;
            CapitalizeAll = capitalizeAll;
            _drawnSectors = drawnSectors ?? new List<(string, string)>();
            _alignmentSectors = alignmentSectors ?? new List<(string, string)>();
            // Any value other than "alignment" (in any case), including null, becomes "region".
            // Alignment is then dropped back to region when there are no alignment sectors to
            // number from.
            SectorSource = string.Equals(sectorSource, "alignment",
                                          StringComparison.OrdinalIgnoreCase) ? "alignment" : "region";
            if (string.Equals(SectorSource, "alignment", StringComparison.OrdinalIgnoreCase)
                && _alignmentSectors.Count == 0)
                SectorSource = "region";

            // The given list is copied, so the dialog does not work on the caller's list. A null
            // or empty input falls back to PcSectorStart.Defaults for the clamped region count.
            SectorStarts = (sectorStarts != null && sectorStarts.Count > 0)
                ? new List<PcSectorStart>(sectorStarts)
                : PcSectorStart.Defaults(_regionCount);

            // This order is required: Revalidate reads the grid, the status label and the OK
            // button, and SeedRows inserts into the grid, so all of them must exist first.
            BuildLayout();
            SeedRows();
            Revalidate();
        }

        // Size the dropdown popup to the longest display item so no text is cut off.
        private static void SizeToLongestItem(ComboBox cmb)
        {
            int longest = 0;
            using (var g = cmb.CreateGraphics()) {
                foreach (object it in cmb.Items) {
                    int w = (int)Math.Ceiling(g.MeasureString(it.ToString(), cmb.Font).Width);
                    if (w > longest) longest = w;
                }
            }
            // The popup is at least as wide as the box, plus 34 pixels of slack beyond the widest
            // text. For example, a 500-pixel item in a 520-pixel box gives a width of 534.
            cmb.DropDownWidth = Math.Max(cmb.Width, longest + 34);
            cmb.IntegralHeight = false;
            cmb.DropDownHeight = 400;
            cmb.MaxDropDownItems = 14;
        }

        // ── Per-sector start list (opened from the Starts button) ────────

        private void OpenSectorStarts()
        {
            // SectorStarts is replaced only when the sub-dialog returns OK; Cancel keeps the
            // previous list.
            using (var dlg = new ProjectControlSectorStartsDialog(Font, _drawnSectors, _alignmentSectors, SectorStarts)) {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    SectorStarts = dlg.Starts;
            }
        }

        // ── Layout ───────────────────────────────────────────────────────

        private void BuildLayout()
        {
            Text = ProjectControlTableDialog.TabTitle;
            ClientSize = new System.Drawing.Size(1040, 580);
            MinimumSize = new System.Drawing.Size(840, 460);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = false;
            MinimizeBox = false;
            Font = new System.Drawing.Font(Font.FontFamily, 9f);

            _btnOk = MakeOkButton();
            // The dialog closes only when Capture returns true. As shown, Capture always returns
            // true, so every enabled OK click applies and closes.
            _btnOk.Click += (s, e) => {
                if (Capture()) {
                    Action = ActionType.Applied;
                    CloseDialog(DialogResult.OK);
                }
            };
            ActiveControl = _btnOk;
            RootPanel.Controls.Add(MakeBtn("Cancel", DialogResult.Cancel));
            RootPanel.Controls.Add(_btnOk);

            var pnl = new Panel { Dock = DockStyle.Fill, Padding = new Padding(10) };
            Controls.Add(pnl);
            // Moving the title strip and root panel to the end of the child order makes them dock
            // before the fill panel, so the fill panel gets only the space that remains.
            Controls.SetChildIndex(TitleStrip, Controls.Count - 1);
            Controls.SetChildIndex(RootPanel, Controls.Count - 1);

            // ── Options (top, auto-sized to content; grid fills the rest) ──
            var opt = new TableLayoutPanel
            {
                Dock = DockStyle.Top,
                Height = 108,
                ColumnCount = 2,
                RowCount = 2,
                Padding = new Padding(0, 0, 0, 8)
            };
            opt.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            opt.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            opt.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            opt.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));

            _txtSuffix  = new TextBox { Text = SuffixStart ?? "", Dock = DockStyle.Fill, Anchor = AnchorStyles.Left | AnchorStyles.Right };
            _txtPerFile = new TextBox { Text = SheetsPerFile.ToString(), Dock = DockStyle.Fill, Anchor = AnchorStyles.Left | AnchorStyles.Right };

            _cmbNumbering = new ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                Width = 520,
                Anchor = AnchorStyles.Left
            };
            // With more than one region, both modes are offered and index 1 is the per-region
            // mode. With one region, only Automatic is listed and the combo is disabled.
            if (_regionCount > 1) {
                _cmbNumbering.Items.Add(BuildNumberingModeItems(_regionCount)[0]);
                _cmbNumbering.Items.Add(BuildNumberingModeItems(_regionCount)[1]);
                _cmbNumbering.SelectedIndex = RenumberByRegion ? 1 : 0;
            } else {
                _cmbNumbering.Items.Add(BuildNumberingModeItems(1)[0]);
                _cmbNumbering.SelectedIndex = 0;
                _cmbNumbering.Enabled = false;
            }

            bool canFromAlignment = _alignmentCount > 0;
            _cmbSectors = new ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                Width = 520,
                Anchor = AnchorStyles.Left
            };
            _cmbSectors.Items.Add(SectorRegionDisplay);
            // The alignment option is listed only when alignmentCount is positive. If the current
            // source's display text is not in the list, the selection stays at -1, and the next
            // line falls back to the first item.
            if (canFromAlignment) _cmbSectors.Items.Add(SectorAlignmentDisplay);
            _cmbSectors.SelectedItem = SectorSourceToDisplay(SectorSource);
            if (_cmbSectors.SelectedIndex < 0) _cmbSectors.SelectedIndex = 0;
            // The sector source can only be changed when there are several regions and at least
            // one drawn or alignment sector list is non-empty.
            _cmbSectors.Enabled = _regionCount > 1 && (_drawnSectors.Count > 0 || _alignmentSectors.Count > 0);

            _chkCaps = new CheckBox
            {
                Checked = CapitalizeAll,
                Anchor = AnchorStyles.Left,
                Text = "Capitalize strings in table content"
            };

            opt.Controls.Add(Pair("First drawing suffix:", _txtSuffix), 0, 0);
            opt.Controls.Add(Pair("Sheets per drawing: ", _txtPerFile), 1, 0);
            opt.Controls.Add(Pair("Numbering mode:       ", _cmbNumbering), 0, 1);
            opt.Controls.Add(Pair("Sector source:        ", _cmbSectors), 1, 1);
            opt.Dock = DockStyle.Top;
            opt.Height = 112;
            pnl.Controls.Add(_chkCaps);
            pnl.Controls.Add(opt);

            var spacer = new Panel { Dock = DockStyle.Top, Height = 8 };
            pnl.Controls.Add(spacer);

            // ── Grid ──
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = true,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = System.Drawing.Color.White,
                AllowUserToOrderColumns = false
            };

            var chk = new DataGridViewCheckBoxColumn { HeaderText = "Choose", FillWeight = 16, Resizable = DataGridViewTriState.False };
            var colFrom = new DataGridViewTextBoxColumn { HeaderText = "From", FillWeight = 32, Resizable = DataGridViewTriState.False };
            var colTo = new DataGridViewTextBoxColumn { HeaderText = "To", FillWeight = 32, Resizable = DataGridViewTriState.False };
            var colPrint = new DataGridViewTextBoxColumn
            {
                HeaderText = "Print Range",
                FillWeight = 27,
                ToolTipText = "Printer calls: 1  3  5  8-12 = ranges (Custom Range mode)"
            };
            _grid.Columns.AddRange(chk, colFrom, colTo, colPrint);

            // Committing a checkbox edit at once makes CellValueChanged fire on the click itself,
            // not only when the cell loses focus, so the Choose column revalidates immediately.
            _grid.CurrentCellDirtyStateChanged += (s, e) => {
                if (_grid.IsCurrentCellDirty)
                    _grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            _grid.CellValueChanged += (s, e) => { if (!_loading) Revalidate(); };
            _grid.SelectionChanged += (s, e) => { if (!_loading) Revalidate(); };

            // ── Buttons row ──
            var addBtn = MakeBtn("Add", DialogResult.None);
            var removeBtn = MakeBtn("Remove", DialogResult.None);
            var startsBtn = MakeBtn("Starts\u2026", DialogResult.None);
            _lblStatus = new Label { AutoSize = true, Padding = new Padding(10, 8, 0, 0) };
            addBtn.Click += (s, e) => AddRow(FreshSubset());
            removeBtn.Click += (s, e) => RemoveSelected();
            startsBtn.Click += (s, e) => OpenSectorStarts();

            var btnRow = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                Height = 44,
                FlowDirection = FlowDirection.LeftToRight
            };
            btnRow.Controls.Add(addBtn);
            btnRow.Controls.Add(removeBtn);
            btnRow.Controls.Add(startsBtn);
            btnRow.Controls.Add(_lblStatus);

            pnl.Controls.Add(_grid);
            pnl.Controls.Add(btnRow);
            // The Fill grid docks last so it only takes the space left by the other panels.
            pnl.Controls.SetChildIndex(_grid, 0);

            _cmbSectors.Enabled = _regionCount > 1 && (_drawnSectors.Count > 0 || _alignmentSectors.Count > 0);
        }

        /// <summary>
        /// The seed list must not be null, because the foreach would throw on it.
        /// </summary>
        private void SeedRows()
        {
            _loading = true;
            foreach (PcSubset s in _seed) AddRow(s);
            _loading = false;
        }

        private void AddRow(PcSubset s)
        {
            // The row is appended with values in column order. A null Start, End or PrintRange is
            // shown as empty text.
            _grid.Rows.Insert(_grid.Rows.Count, s.Choose, s.Start?.ToString() ?? "", s.End?.ToString() ?? "", s.PrintRange ?? "");
        }

        private void RemoveSelected()
        {
            // The indices are sorted and removed from the highest down, so each removal does not
            // shift rows still waiting to be removed. For example, with rows 2 and 5 selected, row
            // 5 is removed first and then row 2.
            var idx = new List<int>();
            foreach (DataGridViewRow r in _grid.SelectedRows) idx.Add(r.Index);
            idx.Sort();
            for (int i = idx.Count - 1; i >= 0; i--) _grid.Rows.RemoveAt(idx[i]);
            Revalidate();
        }

        private void Revalidate()
        {
            // Rows are read fresh on every call. Row i of the list matches grid row i, so the
            // highlight colour is applied by index: white when valid, light yellow otherwise.
            List<PcSubset> rows = ReadRows();
            int valid = 0;
            for (int i = 0; i < rows.Count; i++) {
                PcSubset s = rows[i];
                s.Validate(_sheetCount);
                _grid.Rows[i].DefaultCellStyle.BackColor = s.IsValid ? System.Drawing.Color.White : System.Drawing.Color.LightYellow;
                if (s.Choose && s.IsValid)
                    valid++;
            }

            _lblStatus.Text = $"{_sheetCount} Sheets.";
            // OK needs at least one row that is both chosen and valid, and sheets-per-drawing text
            // that parses to a positive integer. For example, "0" or "abc" keeps OK disabled.
            _btnOk.Enabled = valid >= 1 && int.TryParse(_txtPerFile.Text.Trim(), out int n) && n >= 1;
        }

        // ── Read / Capture ───────────────────────────────────────────────

        private List<PcSubset> ReadRows()
        {
            // Convert.ToBoolean returns false for a null cell, so an untouched Choose cell reads
            // as not chosen. Start and End stay null, and the raw From and To texts are carried
            // for Validate to work on.
            var list = new List<PcSubset>();
            foreach (DataGridViewRow r in _grid.Rows) {
                list.Add(new PcSubset {
                    Choose = Convert.ToBoolean(r.Cells[0].Value),
                    FromText = r.Cells[1].Value?.ToString() ?? "",
                    ToText = r.Cells[2].Value?.ToString() ?? "",
                    PrintRange = r.Cells[3].Value?.ToString() ?? "",
                    Start = null,
                    End = null
                });
            }
            return list;
        }

        private bool Capture()
        {
            SuffixStart = _txtSuffix.Text.Trim();
            // Text that does not parse, or that is not positive, falls back to the total sheet
            // count, which puts every sheet into a single drawing.
            SheetsPerFile = int.TryParse(_txtPerFile.Text.Trim(), out int n) && n >= 1 ? n : _sheetCount;
            var numberingItems = BuildNumberingModeItems(_regionCount);
            // RenumberByRegion is true only when the selected item's Data is the per-region key.
            // With one region only index 0 exists, so the result is false.
            RenumberByRegion = (_cmbNumbering.SelectedIndex >= 0 && _cmbNumbering.SelectedIndex < numberingItems.Length
                && (string)numberingItems[_cmbNumbering.SelectedIndex].Data == NumberingModeForPerRegion);
            // A null selection, or any text other than the alignment display text, maps to
            // "region".
            SectorSource = DisplayToSectorSource(_cmbSectors.SelectedItem as string);
            CapitalizeAll = _chkCaps.Checked;
            // Subsets holds every grid row, including unchosen and invalid ones, with Start and
            // End left null.
            Subsets = ReadRows();
            return true;
        }

        // ── Small UI helpers ─────────────────────────────────────────────

        private void AutoFit()
        {
            // The columns are sized once to the displayed cells, then sizing is switched to None
            // so those widths stay fixed afterwards.
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            _grid.AutoResizeColumns();
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
        }

        private static Button MakeBtn(string text, DialogResult result)
        {
            return new Button { Text = text, DialogResult = result, Anchor = AnchorStyles.Right };
        }

        internal const string TabTitle = "Project Control Sheet Index";
        private const string NumberingModeForPerRegion = "region";
        private const string SectorRegionDisplay = "From drawn regions";
        private const string SectorAlignmentDisplay = "From alignments";

        /// <summary>
        /// ToString returns Display, so the combo shows the caption while Data carries the mode key
        /// that Capture compares.
        /// </summary>
        private sealed class NumberingModeItem { public string Display; public object Data; public override string ToString() => Display; }

        /// <summary>
        /// A new array is built on every call. Index 0 is the automatic mode and index 1 is
        /// per-region, and Capture relies on this order matching the combo's item positions.
        /// </summary>
        private static NumberingModeItem[] BuildNumberingModeItems(int regionCount) => new[]
        {
            new NumberingModeItem { Display = "Automatic", Data = "overall" },
            new NumberingModeItem { Display = $"From sectors ({regionCount} regions)", Data = NumberingModeForPerRegion },
        };

        private static string SectorSourceToDisplay(string source) =>
            string.Equals(source, "alignment", StringComparison.OrdinalIgnoreCase) ? SectorAlignmentDisplay : SectorRegionDisplay;

        private static string DisplayToSectorSource(string display) => display == SectorAlignmentDisplay ? "alignment" : "region";

        private static PcSubset FreshSubset() => new PcSubset();

        /// <summary>A caption with its input beside it, for one cell of the options grid.</summary>
        private static Control Pair(string caption, Control input)
        {
            var row = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            row.Controls.Add(new Label { Text = caption, AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            row.Controls.Add(input);
            return row;
        }
    }

    /// <summary>
    /// Pure gating policy evaluated against a WorkflowStatusSnapshot.
    /// Extracted for testability — no WinForms or AutoCAD dependency.
    /// </summary>
    internal static class WorkflowTabGatePolicy
    {
        // Build never stamps a built-mode hint, so no built mode is reported.
        public static WorkflowMode ResolveBuiltMode(WorkflowStatusSnapshot status)
        {
            return WorkflowMode.None;
        }

        /// <summary>
        /// The unit system counts as locked exactly when the snapshot reports a local xref.
        /// </summary>
        public static bool IsUnitSystemLocked(WorkflowStatusSnapshot status)
        {
            return status.HasLocalXref;
        }

        /// <summary>
        /// Building is forbidden exactly when the snapshot reports an external xref.
        /// </summary>
        public static bool IsBuildForbidden(WorkflowStatusSnapshot status)
        {
            return status.HasExternalXref;
        }
    }
}
