/*
 * Builds a modal WinForms form that shows the scanned anchor, the unit factor and four detected
 * elements as read-only rows, then lists candidate layouts, each with an Adopt checkbox and an
 * editable sheet number. The constructor stores the scan results and calls BuildLayout, which
 * places everything in one single-column TableLayoutPanel. Only in ProjectFile mode does it add a
 * required project-number box. Pressing Adopt runs BtnAdopt_Click, which checks the input, copies
 * the checked layout names and one sheet-number entry per grid row into the public properties, and
 * sets Action to Applied. The caller reads those properties after the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace JalraTix.Tool
{
    /// <summary>
    /// v2.6 — Unified modal for the workflow-mode-aware "Adopt Project Layout(s)". Replaces
    /// the v2.5 chooser + mode-specific dialogs. Surfaces every detected element (alignment,
    /// profile, viewports) with source layer/block/handle so the user verifies the binding
    /// before stamping. Layout table at the bottom shows status (read-only) plus an editable
    /// SheetNumber column.
    /// </summary>
    internal class AdoptLayoutsDialog : SheetAgentDialogBase
    {
        /// <summary>
        /// Result kind read by the caller after the modal closes.
        /// </summary>
        public enum ActionType
        {
            Cancelled = 0,
            Applied = 1,
        }

        /// <summary>
        /// Stays Cancelled unless BtnAdopt_Click passes every check, so closing with Cancel, Escape
        /// or the close box reads as Cancelled.
        /// </summary>
        public ActionType Action { get; private set; } = ActionType.Cancelled;
        /// <summary>
        /// Null until Adopt is accepted; it is then the trimmed text box value, or "" when no text
        /// box exists.
        /// </summary>
        public string ProjectName { get; private set; } = null;
        public HashSet<string> SelectedLayoutNames { get; private set; } = null;  // null in ProjectFile mode
        /// <summary>
        /// One entry per layout grid row, in grid row order. Checked rows hold the user's text or
        /// "", and unchecked rows hold a marker string, so the index matches the row even where
        /// SelectedLayoutNames skips it.
        /// </summary>
        public List<string> SheetNumberOverrides { get; private set; } = null;    // <count> entries, "" = keep auto

        private readonly string _workflowMode;
        private readonly AdoptionScanner.AnchorState _anchor;
        private readonly double _unitFactor;
        private readonly AdoptionScanner.DetectedElements _elements;
        /// <summary>
        /// Scan results that are rendered as rows, in the list's own order, in the layout grid.
        /// </summary>
        private readonly List<AdoptionScanner.LayoutMatchResult> _matches;
        /// <summary>
        /// Created only in ProjectFile mode, and null in every other mode, which is why each use
        /// checks for null.
        /// </summary>
        private TextBox _txtProjectName;
        /// <summary>
        /// Column positions 0 to 3 (Adopt, Layout Name, Status, Sheet #) are read by index in
        /// BtnAdopt_Click.
        /// </summary>
        private DataGridView _gridLayouts;

        public AdoptLayoutsDialog(
            string workflowMode,
            AdoptionScanner.AnchorState anchor,
            double unitFactor,
            AdoptionScanner.DetectedElements elements,
            List<AdoptionScanner.LayoutMatchResult> matches,
            string defaultProjectName)
        {
            _workflowMode = workflowMode;
            _anchor = anchor;
            _unitFactor = unitFactor;
            _elements = elements;
            _matches = matches;
            // BuildLayout must run first because it creates _txtProjectName; when no text box
            // exists, the default name is dropped.
            BuildLayout();
            if (_txtProjectName != null && !string.IsNullOrWhiteSpace(defaultProjectName))
                _txtProjectName.Text = defaultProjectName;
        }

        private void BuildLayout()
        {
            this.Width = 880;
            this.Height = 720;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Adopt Project Layout(s)";
            this.MinimumSize = new Size(800, 620);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Font = new Font(this.Font.FontFamily, 9.75f);

            var root = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = 1,
                ColumnStyles = { new ColumnStyle(SizeType.Percent, 100f) },
                Padding = new Padding(16, 12, 16, 12),
            };
            // The base-class banner helper's return value is used as the first free row index, and
            // a value above zero gets an extra AutoSize style.
            int snappedRow = AddSnappedBanner(this);
            if (snappedRow > 0) root.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // ProjectFile mode needs one more row, because its input takes a label row and a text
            // box row, while other modes use a single warning label.
            root.RowCount = snappedRow + (_workflowMode == SheetAgentConstants.WorkflowMode.ProjectFile ? 9 : 8);
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));   // 0 header
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));   // 1 anchor
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));   // 2 unit
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));   // 3 "Detected elements" label
            root.RowStyles.Add(new RowStyle(SizeType.Percent, 35f)); // 4 elements grid
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));   // 5 mode input or warning
            if (_workflowMode == SheetAgentConstants.WorkflowMode.ProjectFile)
                root.RowStyles.Add(new RowStyle(SizeType.AutoSize)); // project name box; the rows below move down one
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));   // 6 layout count
            root.RowStyles.Add(new RowStyle(SizeType.Percent, 50f)); // 7 layout matched grid

            // Content starts below any banner rows, and each Controls.Add advances row so controls
            // stack in order.
            int row = snappedRow;
            // 0 header
            root.Controls.Add(new Label
            {
                Text = string.Format("{0} — verify detected elements and choose layouts to adopt.",
                                     MvTemplateConstants.SatelliteDisplayName(_workflowMode)),
                AutoSize = true,
                Font = new Font(this.Font, FontStyle.Bold),
                Margin = new Padding(0, 0, 0, 8),
            }, 0, row++);
            // 1 anchor
            root.Controls.Add(new Label
            {
                Text = "Anchor: " + (_anchor.Source == "None" ? "not detected" : _anchor.Source),
                AutoSize = true,
                Margin = new Padding(0, 0, 0, 4),
            }, 0, row++);
            // 2 unit
            root.Controls.Add(new Label
            {
                Text = string.Format("Source units: {0}     (drawing factor {1:F4} to feet)",
                                     _anchor.RawUnitString ?? "Unknown", _unitFactor),
                AutoSize = true,
                Margin = new Padding(0, 0, 0, 8),
            }, 0, row++);
            // 3 "Detected" label
            root.Controls.Add(MakeSectionLabel("Detected elements (read-only)"), 0, row++);
            // 4 elements grid
            var elementsGrid = MakeReadOnlyGrid();
            elementsGrid.Columns.Add("Element", "Element");
            elementsGrid.Columns.Add("Name", "Name");
            elementsGrid.Columns.Add("DetectedFrom", "Detected From");
            elementsGrid.Columns.Add("Status", "Status");
            // All four element rows are always added, even when an element was not detected;
            // AddElementRow then marks its status.
            AddElementRow(elementsGrid, "Alignment", _elements.Alignment);
            AddElementRow(elementsGrid, "Profile", _elements.Profile);
            AddElementRow(elementsGrid, "Plan Viewport", _elements.PlanViewport);
            AddElementRow(elementsGrid, "Profile Viewport", _elements.ProfileViewport);
            root.Controls.Add(elementsGrid, 0, row++);
            // 5 mode-specific input
            if (_workflowMode == SheetAgentConstants.WorkflowMode.ProjectFile)
            {
                // The project number is required only in this mode and is enforced in
                // BtnAdopt_Click.
                root.Controls.Add(MakeSectionLabel("Plan Project Number (required)"), 0, row++);
                _txtProjectName = new TextBox { Dock = DockStyle.Fill, Margin = new Padding(0, 0, 0, 12) };
                root.Controls.Add(_txtProjectName, 0, row++);
            }
            else
            {
                // Non-ProjectFile modes get no input, only a warning that viewport scales are
                // locked at adoption time.
                var lblMode = new Label
                {
                    Text = "Scale Bar Mode: LAYOUT — each viewport's scale is locked at adoption time. "
                         + "If a viewport's scale changes after adoption, Audit will flag it as DRIFT.",
                    AutoSize = true,
                    ForeColor = Color.Firebrick,
                    Margin = new Padding(0, 0, 0, 12),
                };
                root.Controls.Add(lblMode, 0, row++);
            }
            // 6 layout count
            root.Controls.Add(MakeSectionLabel(
                string.Format("Paper Layouts ({0})", _matches.Count)), 0, row++);
            // 7 layout grid
            _gridLayouts = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                ReadOnly = false,
                RowHeadersVisible = false,
                BackgroundColor = SystemColors.Window,
                BorderStyle = BorderStyle.FixedSingle,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = true,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            };
            // Cell value is a bool, which BtnAdopt_Click reads from Cells[0].
            _gridLayouts.Columns.Add(new DataGridViewCheckBoxColumn
            {
                HeaderText = "Adopt", Width = 60, MinimumWidth = 50, FillWeight = 8
            });
            _gridLayouts.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = "Layout Name", ReadOnly = true, FillWeight = 35, MinimumWidth = 120
            });
            // The combo cell can show only values listed in Items, so every string
            // MatchStatusDisplay.Map can return must appear here, or the grid raises its DataError
            // event for that cell.
            _gridLayouts.Columns.Add(new DataGridViewComboBoxColumn
            {
                HeaderText = "Status", ReadOnly = true, FillWeight = 25, MinimumWidth = 200,
                Items = { AdoptionScanner.MatchStatusDisplay.New,
                          AdoptionScanner.MatchStatusDisplay.AlreadyTracked,
                          AdoptionScanner.MatchStatusDisplay.PartialMatch,
                          AdoptionScanner.MatchStatusDisplay.AlreadyTrackedByOtherFile,
                          AdoptionScanner.MatchStatusDisplay.NotAProjectLayout,
                          AdoptionScanner.MatchStatusDisplay.InvalidScale }
            });
            // The only column the user edits besides Adopt; its text is read back from Cells[3].
            _gridLayouts.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = "Sheet #", FillWeight = 17, MinimumWidth = 80
            });

            // Default sheet# cells show the "(auto)" placeholder so a deliberate user edit
            // can be told apart from the auto-filled default.
            for (int i = 0; i < _matches.Count; i++)
            {
                var m = _matches[i];
                // A layout is pre-checked when its status is NewMatch. In LayoutBased mode it is
                // also pre-checked when its status is BlockRefMatch_NeedsLayoutConfirm. Every
                // other status starts unchecked, but the user can still tick it.
                bool checkedRow = m.Status == AdoptionScanner.MatchStatus.NewMatch
                                  || (_workflowMode == SheetAgentConstants.WorkflowMode.LayoutBased
                                      && m.Status == AdoptionScanner.MatchStatus.BlockRefMatch_NeedsLayoutConfirm);
                // Cell values follow the column order above: checkbox state, name, mapped status
                // text, then the placeholder.
                _gridLayouts.Rows.Add(checkedRow,
                                      m.LayoutName,
                                      AdoptionScanner.MatchStatusDisplay.Map(m.Status),
                                      "(auto)");
            }
            root.Controls.Add(_gridLayouts, 0, row++);

            // Footer
            var btnPanel = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft,
                AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Padding = new Padding(0, 8, 0, 0),
            };
            // With DialogResult.OK the button closes the form after its Click handler unless the
            // handler resets DialogResult to None, which BtnAdopt_Click does on failed checks.
            var btnAdopt  = MakeBtn("Adopt", DialogResult.OK);
            btnAdopt.Click += BtnAdopt_Click;
            // Enter also triggers Adopt, so it runs the same checks.
            this.AcceptButton = btnAdopt;
            var btnCancel = MakeBtn("Cancel", DialogResult.Cancel);
            this.CancelButton = btnCancel;
            btnPanel.Controls.Add(btnAdopt);
            btnPanel.Controls.Add(btnCancel);

            this.Controls.Add(root);
            // Docking is laid out in reverse order of addition, so the bottom-docked button strip
            // takes its space first and the Fill panel gets what remains above it.
            this.Controls.Add(btnPanel);
        }

        /// <summary>
        /// Adds one read-only element row; the status is NotFound when the element was not found,
        /// otherwise Editable or ReadOnly according to d.Editable.
        /// </summary>
        private static void AddElementRow(DataGridView grid, string label, AdoptionScanner.Detected d)
        {
            string status;
            if (!d.Found)        status = AdoptionScanner.MatchStatusDisplay.NotFound;
            else if (d.Editable) status = AdoptionScanner.MatchStatusDisplay.Editable;
            else                 status = AdoptionScanner.MatchStatusDisplay.ReadOnly;
            // A null source is shown as a dash.
            grid.Rows.Add(label, d.DisplayName, d.DetectedFrom ?? "—", status);
        }

        /// <summary>
        /// Uses a fixed font family and size rather than the form's font.
        /// </summary>
        private static Label MakeSectionLabel(string text)
        {
            return new Label
            {
                Text = text,
                AutoSize = true,
                Font = new Font("Segoe UI", 9.25f, FontStyle.Bold, GraphicsUnit.Point),
                Margin = new Padding(0, 0, 0, 4),
            };
        }

        /// <summary>
        /// Same grid setup as the layout grid except fully read-only and single-select.
        /// </summary>
        private static DataGridView MakeReadOnlyGrid()
        {
            return new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                ReadOnly = true,
                RowHeadersVisible = false,
                BackgroundColor = SystemColors.Window,
                BorderStyle = BorderStyle.FixedSingle,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            };
        }

        private static Button MakeBtn(string text, DialogResult result)
        {
            return new Button
            {
                Text = text,
                Width = 110, Height = 30,
                DialogResult = result,
            };
        }

        /// <summary>
        /// Runs after the button has already set DialogResult to OK; each early return sets it back
        /// to None so the form stays open for correction.
        /// </summary>
        private void BtnAdopt_Click(object s, EventArgs e)
        {
            // Validate ProjectFile mode requires a project name.
            if (_workflowMode == SheetAgentConstants.WorkflowMode.ProjectFile
                && (_txtProjectName == null || string.IsNullOrWhiteSpace(_txtProjectName.Text)))
            {
                MessageBox.Show("Plan Project Number is required for ProjectFile mode.",
                                "Missing Project Number",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _txtProjectName?.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            // Outside ProjectFile mode no text box exists and ProjectName becomes "".
            ProjectName = _txtProjectName == null ? "" : _txtProjectName.Text.Trim();

            // Collect checked rows + sheet# overrides.
            SelectedLayoutNames = new HashSet<string>();
            SheetNumberOverrides = new List<string>();
            for (int i = 0; i < _gridLayouts.Rows.Count; i++)
            {
                // A null cell value counts as unchecked.
                bool isChecked = (bool)(_gridLayouts.Rows[i].Cells[0].Value ?? false);
                string layoutName = (string)_gridLayouts.Rows[i].Cells[1].Value;
                // A non-string cell value reads as null and ends up as "".
                string sheetText = _gridLayouts.Rows[i].Cells[3].Value as string;
                // The untouched placeholder and blank input both mean "keep auto"; for example, "
                // A-101 " becomes "A-101".
                string sheetOverride = (sheetText == "(auto)" || string.IsNullOrWhiteSpace(sheetText))
                                       ? "" : sheetText.Trim();

                if (isChecked)
                {
                    // The HashSet keeps duplicate layout names only once, while
                    // SheetNumberOverrides still gets one entry per row.
                    SelectedLayoutNames.Add(layoutName);
                    SheetNumberOverrides.Add(sheetOverride);
                }
                else
                {
                    SheetNumberOverrides.Add("__UNCHECKED__");  // sentinel; orchestrator skips
                }
            }

            // When nothing is checked the form stays open, and the lists filled above remain in
            // place while Action stays Cancelled.
            if (SelectedLayoutNames.Count == 0)
            {
                MessageBox.Show("No layouts selected. Check at least one row in the Adopt column.",
                                "Nothing Selected",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.None;
                return;
            }

            // Set last, so Applied is reported only when every check passed.
            Action = ActionType.Applied;
        }
    }
}
