/*
 * Runs a modal settings window where the user ticks which control drawings to build and sets the
 * sheet-set, publish and backup folders, the index-sheet options and the file naming. The chosen
 * values are handed back through properties that only this class can set. The constructor builds
 * every control, loads the project definition's shared build settings into them, and then fills
 * the grid from the caller's group list. Grid edits stop a ticked parent from being built
 * alongside its ticked children. Most control changes rerun Revalidate and the name previews.
 * OnBuild checks the choices, copies control values into the properties, writes per-group
 * overrides onto the selected groups and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static JalraTix.Tool.PcBuildSetPolicy;

namespace JalraTix.Tool
{
    /// <summary>
    /// Results are exposed as properties with private setters. OnBuild assigns them in one pass
    /// before it closes the window, so a caller reading them after Cancel sees only their initial
    /// values.
    /// </summary>
    sealed class PcBuildSetDialog : Form
    {
        /// <summary>
        /// Action starts as Cancelled. OnBuild is the only place that switches it to Build.
        /// </summary>
        public enum ActionType { Cancelled, Build }

        /// <summary>
        /// Both fonts are static and shared by every instance. Bold variants are built from them as
        /// new Font objects instead of changing these.
        /// </summary>
        static readonly Font UiFont = new("Segoe UI", 10f);
        static readonly Font GridFont = new("Segoe UI", 10f);

        /// <summary>
        /// S multiplies every layout pixel size by this value. Nothing in this class changes it
        /// from 1, so S(54) gives Ceiling(54 × 1) = 54.
        /// </summary>
        float _scale = 1f;

        public ActionType Action { get; private set; } = ActionType.Cancelled;
        public List<PcBuildGroup> SelectedGroups { get; private set; }
        public string SheetSetPath { get; private set; }

        public bool PublishWhenDone { get; private set; }
        public bool CreateIndexPages { get; private set; }
        public string IndexNamePattern { get; private set; }
        public string IndexSheetName { get; private set; }
        public string IndexSheetSuffix { get; private set; }
        public bool IndexFollowModelSpace { get; private set; }
        /// <summary>
        /// Starts true and has no other assignment in this class.
        /// </summary>
        public bool IndexOrientationOffered { get; private set; } = true;
        public bool KeepOpenWhenSingle { get; private set; }
        /// <summary>
        /// Starts true and has no other assignment in this class, so the naming-off check in
        /// OnBuild is always active.
        /// </summary>
        public bool OfflineBuild { get; private set; } = true;
        public bool CapitalizeFileNames { get; private set; }
        public string FileNamingConvention { get; private set; }
        public string FileNamePattern { get; private set; }
        public bool PlotVpBorders { get; private set; }
        public bool PlotKeymapBorders { get; private set; }
        public string PublishFolder { get; private set; }
        public bool PublishInBackground { get; private set; }
        public string BackupFolder { get; private set; }
        public string BackupConvention { get; private set; }

        /// <summary>
        /// SeedRows adds one grid row per entry. The grid handlers and OnBuild write IncludeInBuild
        /// and the override fields directly onto these group objects and their children, not onto
        /// copies.
        /// </summary>
        readonly List<PcBuildGroup> _groups;
        readonly ProjectDefinition _def;
        readonly string _defaultSsmDir;
        readonly string _projectName;
        readonly string _controlName;
        readonly double _modelViewTwist;
        /// <summary>
        /// Settings currently pushed into the controls. AdoptShared is the only place that replaces
        /// it.
        /// </summary>
        PcSharedBuildSettings _shared;
        /// <summary>
        /// Settings read from the project definition at construction. UpdateSharedNotice compares
        /// _shared against this to choose between the shared wording and the machine-local wording.
        /// </summary>
        PcSharedBuildSettings _ownShared;
        /// <summary>
        /// Set by AdoptShared. UpdateSharedNotice reads it to choose between the adopted wording
        /// and the per-drawing wording.
        /// </summary>
        bool _sharedAdopted;
        DataGridView _grid;
        TextBox _txtSsm, _txtIndexPattern, _txtIndexSheetName, _txtIndexSuffix, _txtNamePattern;
        Label _lblNamePattern, _lblShared, _lblStatus, _lblPreview;
        RadioButton _rbIndexNorth, _rbIndexFollow;
        ComboBox _cmbNaming;
        CheckBox _chkIndex, _chkKeepOpen, _chkCaps, _chkPlotVpBorders, _chkPlotKeymapBorders;
        TextBox _txtPublishFolder;
        CheckBox _chkBackgroundPlot;
        TextBox _txtBackupFolder;
        ComboBox _cmbBackupNaming;
        Label _lblBackupPreview;
        private CheckBox _chkPublish;
        Button _btnOk;
        TableLayoutPanel _root;

        public PcBuildSetDialog(List<PcBuildGroup> groups, ProjectDefinition def, string defaultSsmDir,
                                string projectName, string controlName = "", double modelViewTwist = 0)
        {
            _groups = groups;
            _def = def;
            _defaultSsmDir = defaultSsmDir;
            _projectName = projectName;
            _controlName = controlName;
            _modelViewTwist = modelViewTwist;

            // ── own window geometry ──
            Text = "Build Sheet Set";
            // This is only the default placement. OnLoad may move the window to the cursor or
            // centre it over an owner.
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false; MaximizeBox = false;
            ShowIcon = ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.Sizable;
            // The window can be resized only within 1200×900 to 1600×1000.
            MinimumSize = new Size(1200, 900); MaximumSize = new Size(1600, 1000);
            // Scales the layout by the monitor DPI relative to a 96-DPI design.
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);

            // Captured before any control exists. It serves as the first settings adopted and as
            // the reference for the shared-or-local notice.
            _ownShared = PcSharedBuildSettings.FromDefinition(def);

            // The order matters. BuildLayout must create the controls and wire their events first,
            // because AdoptShared writes into them and Revalidate reads _chkIndex. SeedRows runs
            // last because GroupStatusText reads the viewport-borders box that AdoptShared has
            // just set.
            BuildLayout();
            AdoptShared(_ownShared);
            SeedRows();
        }

        /// <summary>
        /// Makes s the active settings, then refreshes the controls, the notice and the validation
        /// status in that order.
        /// </summary>
        void AdoptShared(PcSharedBuildSettings s)
        {
            _shared = s;
            _sharedAdopted = true;
            PushSharedToControls();
            UpdateSharedNotice();
            // Runs last, so its status text replaces the one UpdateSharedNotice has just written
            // to _lblStatus.
            Revalidate();
        }

        /// <summary>
        /// Each write is guarded by a null check so the method can run whether or not BuildLayout
        /// has created that control. The control events are already wired, so these writes also
        /// fire the preview and Revalidate handlers.
        /// </summary>
        void PushSharedToControls()
        {
            // A blank or whitespace pattern in the settings falls back to the policy's index-sheet
            // pattern. Any other pattern is trimmed before it is shown.
            if (_txtIndexPattern != null)
                _txtIndexPattern.Text = string.IsNullOrWhiteSpace(_shared.IndexNamePattern) ? PcBuildSetPolicy.IndexSheetPattern : _shared.IndexNamePattern.Trim();
            // Sheet name and suffix are filled only while the box is blank, so text the user has
            // already typed survives a later AdoptShared.
            if (_txtIndexSheetName != null && string.IsNullOrWhiteSpace(_txtIndexSheetName.Text))
                _txtIndexSheetName.Text = _shared.IndexSheetName;
            if (_txtIndexSuffix != null && string.IsNullOrWhiteSpace(_txtIndexSuffix.Text))
                _txtIndexSuffix.Text = _shared.IndexSheetSuffix;
            if (_cmbNaming != null) SelectNaming(_shared.FileNamingConvention);
            // Unlike the index pattern, a non-blank stored file-name pattern is shown untrimmed.
            if (_txtNamePattern != null)
                _txtNamePattern.Text = string.IsNullOrWhiteSpace(_shared.FileNamePattern) ? PcBuildSetPolicy.FileNamePattern : _shared.FileNamePattern;
            if (_chkCaps != null) _chkCaps.Checked = _shared.CapitalizeFileNames;
            if (_chkPlotVpBorders != null) _chkPlotVpBorders.Checked = _shared.PlotVpBorders;
            if (_chkPlotKeymapBorders != null) _chkPlotKeymapBorders.Checked = _shared.PlotKeymapBorders;
            if (_txtPublishFolder != null) _txtPublishFolder.Text = _shared.PublishFolder;
            if (_chkBackgroundPlot != null) _chkBackgroundPlot.Checked = _shared.PublishInBackground;
            if (_txtBackupFolder != null)
            {
                _txtBackupFolder.Text = _shared.BackupFolder;
                SelectBackupNaming(_shared.BackupConvention);
            }
            if (_cmbBackupNaming != null) SelectBackupNaming(_shared.BackupConvention);
            // Keep Open can be ticked only when exactly one group was passed in and that group has
            // a file that is included and not in conflict. With two groups, or one group whose
            // files are all conflicts, the box stays disabled.
            if (_chkKeepOpen != null)
                _chkKeepOpen.Enabled = _groups.Count == 1 &&
                                       _groups[0].Files.Exists(r => r.IncludeInBuild && !r.IsConflict);
        }

        /// <summary>
        /// Picks the top notice and status wording. If _lblShared has not been created yet, it
        /// returns without touching either label.
        /// </summary>
        void UpdateSharedNotice()
        {
            if (_lblShared == null) return;
            if (_sharedAdopted)
            {
                // Compared against the definition's own settings. Equal means the project
                // definition is in force; anything else means machine-local values are overriding
                // it.
                bool sameAsDef = PcBuildSetPolicy.SharedSettingsEqual(_shared, _ownShared);
                _lblShared.Text = sameAsDef
                    ? "Build settings: the project definition — shared across every machine that uses this control drawing. Change any of them to adopt and write a new per-machine sheet index."
                    : "Build settings: MACHINE-LOCAL — this machine's sheet index overrides the project definition, which stays untouched for the other machines sharing this drawing.";
                _lblStatus.Text = "Plot spacing is confirmed by AutoCAD when each control is built; adjust margins in the prompt only for that control.";
            }
            else
            {
                _lblShared.Text = "Build settings are currently per control drawing — review them, then tick “Save build settings to shared project” at the bottom to write a sheet index shared by every machine that uses this drawing.";
                _lblStatus.Text = "This settings window is only a helper — build until project defined provides prompts to user";
            }
        }

        /// <summary>
        /// The button sizes to its text but never shrinks below minW wide and 34 pixels high. The
        /// bold option creates a new Font from UiFont.
        /// </summary>
        static Button MakeButton(string text, int minW, bool bold = false) => new()
        {
            Text = text, Font = bold ? new Font(UiFont, FontStyle.Bold) : UiFont,
            AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, MinimumSize = new Size(minW, 34),
            FlatStyle = FlatStyle.Standard
        };

        /// <summary>
        /// Creates every control and places it in a four-row root table: tools bar, tab pages,
        /// action buttons and status line. It then wires all the change handlers. The handlers
        /// exist before AdoptShared runs, so the constructor's first settings push already drives
        /// the previews.
        /// </summary>
        void BuildLayout()
        {
            // The tabs row takes all remaining height. The bar, action and status rows have fixed
            // heights of 54, 50 and 44 scaled pixels.
            _root = new TableLayoutPanel
            {
                Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4,
                ColumnStyles               = { new ColumnStyle(SizeType.Percent, 100) },
                RowStyles                  = { new RowStyle(SizeType.Absolute, S(54)),
                                              new RowStyle(SizeType.Percent, 100),
                                              new RowStyle(SizeType.Absolute, S(50)),
                                              new RowStyle(SizeType.Absolute, S(44)) },
                Padding = new Padding(S(16), S(12), S(16), S(16))
            };
            Controls.Add(_root);

            // ── 1. Tools + shared-settings summary. ─────────────────────────────────────────────
            var toolsRow = MakeButton("Open tools…", S(130));
            toolsRow.Width = S(170); toolsRow.Height = S(34);

            _lblShared = new Label
            {
                Dock = DockStyle.Fill, Font = UiFont, TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.FromArgb(70, 70, 70)
            };

            // The tools button gets a fixed 170-pixel column and the notice label fills the rest.
            var topBar = new TableLayoutPanel
            {
                Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1, Margin = new Padding(0, S(10), 0, S(10)),
                ColumnStyles = { new ColumnStyle(SizeType.Absolute, S(170)), new ColumnStyle(SizeType.Percent, 100) },
                RowStyles = { new RowStyle(SizeType.Percent, 100) }
            };
            topBar.Controls.Add(toolsRow, 0, 0);
            topBar.Controls.Add(_lblShared, 1, 0);
            _root.Controls.Add(topBar, 0, 0);

            // ══ Tab interface ════════════════════════════════════════════════════════════════════════
            // Page 1 "Project" = existing project: drawings to build, sheet set, publish and backup.
            // Page 2 "New Project" = index sheets and file naming.

            // ── page 1: "Project". ───────────────────────────────────────────────────────────────
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                Font = GridFont,
                RowHeadersVisible = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false, AutoGenerateColumns = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BorderStyle = BorderStyle.FixedSingle, BackgroundColor = Color.White,
                CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal,
                EditMode = DataGridViewEditMode.EditOnEnter,
                ShowCellErrors = false,
                ShowCellToolTips = false,
                ShowEditingIcon = false,
                ShowRowErrors = false
            };
            _grid.ColumnHeadersDefaultCellStyle.Font = new Font(GridFont, FontStyle.Bold);
            // Column 0 is the Build checkbox. Every handler below tests ColumnIndex 0 and reads
            // cells by these Names, so the column order and names must stay in step with that
            // code.
            _grid.Columns.Add(new DataGridViewCheckBoxColumn
                              { Name = "Build", HeaderText = "Build", ToolTipText = "Build this member and its lower drawings", FillWeight = 32, SortMode = DataGridViewColumnSortMode.NotSortable, ReadOnly = false });
            _grid.Columns.Add(new DataGridViewTextBoxColumn
                              { Name = "Shelter", HeaderText = "Shelter", FillWeight = 14, SortMode = DataGridViewColumnSortMode.NotSortable, ReadOnly = true });
            _grid.Columns.Add(new DataGridViewTextBoxColumn
                              { Name = "System", HeaderText = "System", FillWeight = 30, SortMode = DataGridViewColumnSortMode.NotSortable, ReadOnly = true });
            _grid.Columns.Add(new DataGridViewTextBoxColumn
                              { Name = "Drawing", HeaderText = "Drawing", FillWeight = 24, SortMode = DataGridViewColumnSortMode.NotSortable, ReadOnly = true });
            _grid.Columns.Add(new DataGridViewTextBoxColumn
                              { Name = "Status", HeaderText = "Status", FillWeight = 34, SortMode = DataGridViewColumnSortMode.NotSortable, ReadOnly = true });

            // A DataGridView checkbox only raises CellValueChanged once its edit is committed.
            // Committing on dirty-state change and on mouse-up makes the tick take effect straight
            // away, instead of when the user leaves the cell.
            void CommitVisibleBuildEdit()
            {
                if (_grid.IsCurrentCellInEditMode && _grid.CurrentCell?.ColumnIndex == 0)
                {
                    _grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    _grid.EndEdit();
                }
            }
            // Reports whether any ticked row shows this group's system and drawing names. The
            // match is by displayed text only, so two rows with the same pair count as one group.
            bool IsSelected(PcBuildGroup g) =>
                _grid.Rows.Cast<DataGridViewRow>().Any(r => r.Cells["Build"].Value is true
                    && r.Cells["System"].Value?.ToString() == g?.SystemName
                    && r.Cells["Drawing"].Value?.ToString() == g?.DrawingName);
            // Returns the first row whose system and drawing text match the group, or null when no
            // row matches.
            DataGridViewRow FindChildRow(PcBuildGroup g) =>
                _grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r =>
                    r.Cells["System"].Value?.ToString() == g?.SystemName
                    && r.Cells["Drawing"].Value?.ToString() == g?.DrawingName);
            _grid.CurrentCellDirtyStateChanged += (ss, e) => CommitVisibleBuildEdit();
            _grid.CellMouseUp += (ss, e) => CommitVisibleBuildEdit();
            // When a non-sheet row is ticked, this clears every child of the first group with that
            // system name. That stops a parent and its lower drawings from being built twice.
            _grid.CellValueChanged += (ss, e) =>
            {
                // Header clicks (row −1) and edits outside the Build column are ignored.
                if (e.RowIndex < 0 || e.ColumnIndex != 0) return;
                var row = _grid.Rows[e.RowIndex];
                if ((bool?)row.Cells["Build"].Value == true
                    && row.Cells["System"].Value is string systemName && systemName != "(sheet)")
                {
                    // Only the first group with a matching system name is used. A system with no
                    // match, or no children, gives an empty loop.
                    var childGroups = _groups.FirstOrDefault(g => g.SystemName == systemName)?.Children;
                    foreach (var child in childGroups ?? new List<PcBuildGroup>())
                    {
                        if (IsSelected(child))
                        {
                            // This cannot be null here, because IsSelected has just found a ticked
                            // row matching the same system and drawing names.
                            var stale = FindChildRow(child);
                            stale.Cells["Build"].Value = false;
                            _grid.Rows[stale.Index].DefaultCellStyle.ForeColor = GroupStatusColour(GroupStatusText(child));
                        }
                        // Each child is excluded from the build whether or not its row was ticked.
                        child.IncludeInBuild = false;
                    }
                }
                // Runs after every Build edit, including unticking, so the Keep Open warning
                // follows the current ticks.
                Revalidate();
            };
            // Handles a click on a Build box whose committed value is not true. It drops the
            // pending edit, then, for each non-sheet child of the first group with this system
            // name whose drawing name matches the row, forces the row's box off, recolours it and
            // excludes that child.
            _grid.CellContentClick += (ss, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex != 0) return;
                var row = _grid.Rows[e.RowIndex];
                if (!(row.Cells["Build"].Value is true))
                {
                    _grid.CancelEdit();
                    string systemName = row.Cells["System"].Value?.ToString();
                    string drawingName = row.Cells["Drawing"].Value?.ToString();
                    foreach (var child in
                             _groups.FirstOrDefault(g => g.SystemName == systemName)?.Children ?? new List<PcBuildGroup>())
                    {
                        // Children on a different drawing, and sheet-kind children, are left
                        // untouched.
                        if (child.DrawingName != drawingName || child.Kind == GroupKind.Sheet) continue;
                        row.Cells["Build"].Value = false;
                        _grid.Rows[row.Index].DefaultCellStyle.ForeColor = GroupStatusColour(GroupStatusText(child));
                        child.IncludeInBuild = false;
                    }
                    Revalidate();
                }
            };

            // Starts with the caller's default sheet-set folder. OnBuild falls back to that same
            // folder if this box is left blank.
            _txtSsm = new TextBox { Dock = DockStyle.Fill, Font = UiFont, Text = _defaultSsmDir, Margin = new Padding(S(14), S(3), 0, S(3)) };
            var btnOpenSsm = MakeButton("Open…", S(90));
            var btnCreateSsm = MakeButton("Create…", S(90));

            _txtPublishFolder = new TextBox { Dock = DockStyle.Fill, Font = UiFont, Margin = new Padding(S(14), S(3), 0, S(3)) };
            var btnPublishFolder = MakeButton("Browse…", S(90));

            _txtBackupFolder = new TextBox { Dock = DockStyle.Fill, Font = UiFont, Margin = new Padding(S(14), S(3), 0, S(3)) };
            var btnBackupFolder = MakeButton("Browse…", S(90));

            _cmbBackupNaming = new ComboBox
            {
                Dock = DockStyle.Fill, Font = UiFont, DropDownStyle = ComboBoxStyle.DropDownList,
                FlatStyle = FlatStyle.Flat, BackColor = Color.White, ForeColor = Color.FromArgb(55, 55, 55),
                Margin = new Padding(S(14), S(3), 0, S(3))
            };
            // One entry per BackupNaming enum value, shown with the definition's formatted label.
            // SelectBackupNaming later matches entries by enum value, not by label.
            foreach (var v in Enum.GetValues(typeof(DrawingBackupWriter.BackupNaming)).Cast<DrawingBackupWriter.BackupNaming>())
                _cmbBackupNaming.Items.Add(new BackupNamingItem(v, ProjectDefinition.FormatBackupNaming(v)));

            _lblBackupPreview = new Label
            {
                Dock = DockStyle.Fill, Font = UiFont, TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.FromArgb(60, 60, 60)
            };

            // Publish starts ticked and is not part of the shared settings, so AdoptShared never
            // changes it.
            _chkPublish = new CheckBox
            {
                AutoSize = true, Font = UiFont, Checked = true,
                Text = "Publish when done", ForeColor = Color.FromArgb(70, 70, 70)
            };
            _chkBackgroundPlot = new CheckBox
            {
                AutoSize = true, Font = UiFont,
                Text = "Publish in the background", ForeColor = Color.FromArgb(70, 70, 70)
            };
            _chkPlotVpBorders = new CheckBox
            {
                AutoSize = true, Font = UiFont,
                Text = "Plot viewport borders", ForeColor = Color.FromArgb(70, 70, 70)
            };
            _chkPlotKeymapBorders = new CheckBox
            {
                AutoSize = true, Font = UiFont,
                Text = "Plot keymap borders", ForeColor = Color.FromArgb(70, 70, 70)
            };

            // The four option boxes sit on one line without wrapping, in this left-to-right order.
            var checksRow = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill, FlowDirection = FlowDirection.LeftToRight, WrapContents = false,
                Margin = new Padding(0)
            };
            checksRow.Controls.Add(_chkPublish);
            checksRow.Controls.Add(_chkBackgroundPlot);
            checksRow.Controls.Add(_chkPlotVpBorders);
            checksRow.Controls.Add(_chkPlotKeymapBorders);

            // Rows 0 to 3 hold label, field and up to two buttons each. Row 4 is the backup
            // preview and row 5 the option checkboxes, and both of those span all four columns.
            var outputRows = new TableLayoutPanel
            {
                Dock = DockStyle.Fill, ColumnCount = 4, RowCount = 6, Margin = new Padding(0, S(8), 0, 0),
                ColumnStyles =
                {
                    new ColumnStyle(SizeType.Absolute, S(190)), new ColumnStyle(SizeType.Percent, 100),
                    new ColumnStyle(SizeType.AutoSize), new ColumnStyle(SizeType.AutoSize)
                },
                RowStyles =
                {
                    new RowStyle(SizeType.Absolute, S(40)), new RowStyle(SizeType.Absolute, S(40)),
                    new RowStyle(SizeType.Absolute, S(40)), new RowStyle(SizeType.Absolute, S(40)),
                    new RowStyle(SizeType.Absolute, S(30)), new RowStyle(SizeType.Absolute, S(36))
                }
            };
            outputRows.Controls.Add(new Label
            {
                Text = "Sheet set folder", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight,
                Font = UiFont, ForeColor = Color.FromArgb(70, 70, 70)
            }, 0, 0);
            outputRows.Controls.Add(_txtSsm, 1, 0);
            outputRows.Controls.Add(btnOpenSsm, 2, 0);
            outputRows.Controls.Add(btnCreateSsm, 3, 0);
            outputRows.Controls.Add(new Label
            {
                Text = "Publish folder", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight,
                Font = UiFont, ForeColor = Color.FromArgb(70, 70, 70)
            }, 0, 1);
            outputRows.Controls.Add(_txtPublishFolder, 1, 1);
            outputRows.Controls.Add(btnPublishFolder, 2, 1);
            outputRows.Controls.Add(new Label
            {
                Text = "Backup folder", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight,
                Font = UiFont, ForeColor = Color.FromArgb(70, 70, 70)
            }, 0, 2);
            outputRows.Controls.Add(_txtBackupFolder, 1, 2);
            outputRows.Controls.Add(btnBackupFolder, 2, 2);
            outputRows.Controls.Add(new Label
            {
                Text = "Backup naming", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight,
                Font = UiFont, ForeColor = Color.FromArgb(70, 70, 70)
            }, 0, 3);
            outputRows.Controls.Add(_cmbBackupNaming, 1, 3);
            outputRows.Controls.Add(_lblBackupPreview, 0, 4);
            outputRows.SetColumnSpan(_lblBackupPreview, 4);
            outputRows.Controls.Add(checksRow, 0, 5);
            outputRows.SetColumnSpan(checksRow, 4);

            // The grid takes all height left over above the fixed 240-pixel output block.
            var projectPage = new TableLayoutPanel
            {
                Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 2, Margin = new Padding(0),
                ColumnStyles = { new ColumnStyle(SizeType.Percent, 100) },
                RowStyles = { new RowStyle(SizeType.Percent, 100), new RowStyle(SizeType.Absolute, S(240)) }
            };
            projectPage.Controls.Add(_grid, 0, 0);
            projectPage.Controls.Add(outputRows, 0, 1);

            // ── page 2: "New Project". Index sheets and file naming. ────────────────────────────
            var panel = new Panel { Dock = DockStyle.Fill };

            // Its state feeds the caps flag for the sheet-name preview, the backup preview's
            // naming choice and CapitalizeFileNames in OnBuild.
            _chkCaps = new CheckBox
            {
                Dock = DockStyle.Top, Font = UiFont, Height = S(26),
                Text = "Create drawing template path automatically from agent-data layout",
                ForeColor = Color.FromArgb(70, 70, 70)
            };

            // Single horizontal alignment — always Follow Model Space (North orientation row removed).
            _rbIndexFollow = new RadioButton { Visible = false, Checked = true };
            // Stays unchecked and hidden, so UpdatePreview always passes false to
            // IsModelOrientationDrawing.
            _rbIndexNorth = new RadioButton { Visible = false, Checked = false };

            // ── 4. Filename controls. ───────────────────────────────────────────────────────────
            _cmbNaming = new ComboBox
            {
                Dock = DockStyle.Fill, Font = UiFont, DropDownStyle = ComboBoxStyle.DropDownList,
                FlatStyle = FlatStyle.Flat, BackColor = Color.White, ForeColor = Color.FromArgb(55, 55, 55),
                Margin = new Padding(S(14), 0, 0, 0)
            };
            // Each item keeps the stored convention value and shows its label. SelectNaming and
            // CurrentNaming work with the value.
            foreach (var c in ProjectDefinition.FileNamingConventions)
                _cmbNaming.Items.Add(new NamingItem(c.Value, c.Label));

            // Hidden at first. OnNamingChanged shows the pattern label and box for any convention
            // other than the none value.
            _lblNamePattern = new Label
            {
                Text = "Filename pattern", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight,
                Font = UiFont, ForeColor = Color.FromArgb(70, 70, 70), Visible = false
            };
            _txtNamePattern = new TextBox
            {
                Dock = DockStyle.Fill, Font = UiFont, Visible = false,
                Margin = new Padding(S(14), S(3), 0, S(3))
            };

            // The second row, which holds the pattern label and box, has an absolute height of 0.
            var nameRow = new TableLayoutPanel
            {
                Dock = DockStyle.Top, Height = S(58), ColumnCount = 2, RowCount = 2, Margin = new Padding(0), Padding = new Padding(0, S(4), 0, 0),
                ColumnStyles = { new ColumnStyle(SizeType.Absolute, S(190)), new ColumnStyle(SizeType.Percent, 100) },
                RowStyles = { new RowStyle(SizeType.Absolute, S(28)), new RowStyle(SizeType.Absolute, 0) }
            };
            nameRow.Controls.Add(new Label
            {
                Text = "Filename convention", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight,
                Font = UiFont, ForeColor = Color.FromArgb(70, 70, 70)
            }, 0, 0);
            nameRow.Controls.Add(_cmbNaming, 1, 0);
            nameRow.Controls.Add(_lblNamePattern, 0, 1);
            nameRow.Controls.Add(_txtNamePattern, 1, 1);

            var rbHint = new Label { Dock = DockStyle.Top, Height = S(30), Font = UiFont, Margin = new Padding(0, 0, 0, S(10)) };

            _txtIndexPattern = new TextBox
            {
                Dock = DockStyle.Top,
                Font = UiFont,
                Height = S(30),
            };

            _lblPreview = new Label
            {
                Dock = DockStyle.Top, Height = S(27), Font = UiFont, ForeColor = Color.FromArgb(60, 60, 60)
            };

            _txtIndexSheetName = new TextBox { Dock = DockStyle.Fill, Font = UiFont, Margin = new Padding(S(14), S(3), 0, S(3)) };
            _txtIndexSuffix = new TextBox { Dock = DockStyle.Fill, Font = UiFont, Margin = new Padding(S(14), S(3), 0, S(3)) };
            var indexSheetNamesRow = new TableLayoutPanel
            {
                Dock = DockStyle.Top, Height = S(72), ColumnCount = 4, RowCount = 2, Margin = new Padding(0, S(8), 0, S(10)),
                ColumnStyles =
                {
                    new ColumnStyle(SizeType.Absolute, S(190)), new ColumnStyle(SizeType.Percent, 50),
                    new ColumnStyle(SizeType.Absolute, S(100)), new ColumnStyle(SizeType.Percent, 50)
                },
                RowStyles =
                {
                    new RowStyle(SizeType.Absolute, S(32)), new RowStyle(SizeType.Absolute, S(18))
                }
            };
            indexSheetNamesRow.Controls.Add(new Label
            {
                Text = "Sheet name", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight,
                Font = UiFont, ForeColor = Color.FromArgb(70, 70, 70)
            }, 0, 0);
            indexSheetNamesRow.Controls.Add(_txtIndexSheetName, 1, 0);
            indexSheetNamesRow.Controls.Add(new Label
            {
                Text = "Sheet suffix", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight,
                Font = UiFont, ForeColor = Color.FromArgb(70, 70, 70)
            }, 2, 0);
            indexSheetNamesRow.Controls.Add(_txtIndexSuffix, 3, 0);

            _chkIndex = new CheckBox
            {
                Dock = DockStyle.Top, Font = UiFont, Height = S(36),
                Text = "Create a printed-sheet index — leaving this unticked prints your drawings as they are, one drawing per sheet",
                ForeColor = Color.FromArgb(70, 70, 70)
            };

            // Created disabled. PushSharedToControls enables it only for a single group that has
            // an includable, non-conflicting file.
            _chkKeepOpen = new CheckBox
            {
                Dock = DockStyle.Top, Font = UiFont, Height = S(36),
                Text = "Keep source document open (only possible when ticked drawings fit per drawing set, A1–A4 and 2 wide to allow plotter margins)",
                ForeColor = Color.FromArgb(70, 70, 70),
                Enabled = false
            };

            // ── left column ──────────────────────────────────────────────────────────────────────
            var leftFlow = new FlowLayoutPanel
            {
                Dock = DockStyle.Top,
                Width = S(920),
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowOnly,
                FlowDirection = FlowDirection.TopDown
            };
            // Gives the preview label the same 920-pixel width as the flow, so long preview notes
            // stay on one line.
            _lblPreview.Width = S(920);
            leftFlow.Controls.Add(_lblPreview);

            var divNew = new Label
            {
                Text = "Numbering & spacing", AutoSize = false, Width = S(920),
                Height = S(20),
                Font = UiFont,
                BackColor = Color.FromArgb(232, 240, 248),
                ForeColor = Color.FromArgb(58, 92, 136)
            };
            leftFlow.Controls.Add(divNew);

            // In a top-down flow the order of these Add calls is the on-screen order from top to
            // bottom.
            leftFlow.Controls.Add(indexSheetNamesRow);
            leftFlow.Controls.Add(_chkIndex);
            leftFlow.Controls.Add(_chkKeepOpen);
            leftFlow.Controls.Add(nameRow);
            leftFlow.Controls.Add(_chkCaps);

            var divider = new Label
            {
                Text = "Filename", AutoSize = false, Width = S(920),
                Height = S(20),
                Font = UiFont,
                BackColor = Color.FromArgb(232, 240, 248),
                ForeColor = Color.FromArgb(58, 92, 136)
            };
            leftFlow.Controls.Add(divider);
            leftFlow.Controls.Add(_txtIndexPattern);
            leftFlow.Controls.Add(_rbIndexFollow);
            _rbIndexFollow.Height = S(36);
            _rbIndexFollow.Margin = new Padding(0, S(10), 0, 0);
            leftFlow.Controls.Add(rbHint);

            panel.Controls.Add(leftFlow);

            var tabs = new TabPage("Project");
            tabs.Controls.Add(projectPage);
            var tabsNew = new TabPage("New Project");
            tabsNew.Controls.Add(panel);

            var tabControl = new TabControl
            {
                Dock = DockStyle.Fill,
                Font = UiFont,
                Padding = new Point(S(18), S(6)),
                Margin = new Padding(0)
            };
            // Both pages get the same white background and padding. Setting
            // UseVisualStyleBackColor to false lets the white show instead of the theme colour.
            foreach (TabPage tp in new[] { tabs, tabsNew })
            {
                tp.BackColor = Color.White;
                tp.UseVisualStyleBackColor = false;
                tp.Margin = new Padding(0);
                tp.Padding = new Padding(S(10), S(8), S(10), S(8));
                tabControl.TabPages.Add(tp);
            }

            _root.Controls.Add(tabControl, 0, 1);

            // ── 3 + 4. Action row (third & fourth blocks). ──────────────────────────────────────
            var cancel = MakeButton("Cancel", S(110)); cancel.DialogResult = DialogResult.Cancel;
            // Despite its caption, this button runs OnBuild, which checks the choices and closes
            // the dialog only if they pass.
            _btnOk = MakeButton("Publish", S(210), bold: true);

            var actionRow = new TableLayoutPanel
            {
                Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1,
                Margin = new Padding(0, S(8), 0, S(8)),
                ColumnStyles = { new ColumnStyle(SizeType.Percent, 50), new ColumnStyle(SizeType.Percent, 50) },
                RowStyles = { new RowStyle(SizeType.Percent, 100) }
            };
            actionRow.Controls.Add(cancel, 0, 0);
            actionRow.Controls.Add(_btnOk, 1, 0);
            _root.Controls.Add(actionRow, 0, 2);

            _lblStatus = new Label
            {
                Dock = DockStyle.Fill,
                Font = UiFont, TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.FromArgb(70, 70, 70)
            };
            _root.Controls.Add(_lblStatus, 0, 3);

            // Enter triggers the Publish button. Escape, or the Cancel button through its
            // DialogResult, closes the dialog with Cancel and leaves Action unchanged.
            AcceptButton = _btnOk;
            CancelButton = cancel;

            // Edits that can change the outcome rerun Revalidate. Edits to the patterns, caps and
            // orientation also rebuild the sheet-name preview, and backup folder and naming edits
            // rebuild the backup preview.
            toolsRow.Click += (s, e) => ShowTree();
            _btnOk.Click += (s, e) => OnBuild();
            btnOpenSsm.Click += (s, e) => PickSheetSet(false);
            btnCreateSsm.Click += (s, e) => PickSheetSet(true);
            btnPublishFolder.Click += (s, e) => PickPublishFolder();
            btnBackupFolder.Click += (s, e) => PickBackupFolder();
            _chkIndex.CheckedChanged += (s, e) => Revalidate();
            _cmbNaming.SelectedIndexChanged += (s, e) => OnNamingChanged();
            _txtNamePattern.TextChanged += (s, e) => { UpdatePreview(); Revalidate(); };
            _txtIndexPattern.TextChanged += (s, e) => { UpdatePreview(); Revalidate(); };
            _txtIndexSheetName.TextChanged += (s, e) => Revalidate();
            _txtIndexSuffix.TextChanged += (s, e) => Revalidate();
            _chkCaps.CheckedChanged += (s, e) => UpdatePreview();
            _rbIndexNorth.CheckedChanged += (s, e) => UpdatePreview();
            _rbIndexFollow.CheckedChanged += (s, e) => UpdatePreview();
            _chkPlotVpBorders.CheckedChanged += (s, e) => Revalidate();
            _chkPlotKeymapBorders.CheckedChanged += (s, e) => Revalidate();
            _txtPublishFolder.TextChanged += (s, e) => Revalidate();
            _txtBackupFolder.TextChanged += (s, e) => { UpdateBackupPreview(); Revalidate(); };
            _cmbBackupNaming.SelectedIndexChanged += (s, e) => { UpdateBackupPreview(); Revalidate(); };
        }

        // ───── naming convention  (label = display, Value = stored value) ─────

        void SelectNaming(string value)
        {
            // Matching ignores case. An unknown value falls back to the first entry, so a stored
            // "xyz" that matches no convention selects item 0.
            for (int i = 0; i < _cmbNaming.Items.Count; i++)
                if (((NamingItem)_cmbNaming.Items[i]).Value
                    .Equals(value, System.StringComparison.OrdinalIgnoreCase))
                { _cmbNaming.SelectedIndex = i; return; }
            _cmbNaming.SelectedIndex = 0;
        }

        /// <summary>
        /// Falls back to the definition's default convention when nothing is selected.
        /// </summary>
        string CurrentNaming() => (_cmbNaming.SelectedItem as NamingItem)?.Value ?? ProjectDefinition.DefaultFileNamingConvention;

        /// <summary>
        /// Builds a one-line sample sheet name by running the current index pattern through
        /// ApplyTokens with one fixed sample value. It then appends a note chosen from the
        /// orientation flag and from how many groups exist and whether their control tags look
        /// informed.
        /// </summary>
        void UpdatePreview()
        {
            // The same blank-to-default fallback OnBuild uses, so the preview matches what will be
            // built.
            string pattern = string.IsNullOrWhiteSpace(_txtIndexPattern.Text) ? PcBuildSetPolicy.IndexSheetPattern : _txtIndexPattern.Text.Trim();
            var r = PcBuildSetPolicy.ApplyTokens(pattern,
                new IndexTokens(PcBuildSetPolicy.Alignment(_rbIndexFollow.Checked)),
                new[] { "T56" }, _chkCaps.Checked, CurrentNaming());
            // When the pattern contains no tokens, every index sheet would get the same name, and
            // the preview says so.
            _lblPreview.Text = r.HadNoTokens
                ? $"Sheet name \u2192  {r.Names[0]}  (no token — every index would get this name)"
                : $"Sheet name \u2192  {r.Names[0]}";

            bool modelRow = PcBuildSetPolicy.IsModelOrientationDrawing(_rbIndexNorth.Checked);
            // True only when the orientation flag holds and no group has a control name that
            // TagLooksInformed accepts. An empty group list never counts as uninformed.
            bool uninformed = modelRow && _groups.Count > 0 &&
                !_groups.Exists(g => PcMasterPublisher.TagLooksInformed(g.ControlName));
            // The notes are checked in order: uninformed groups first, then more than one group,
            // then a single model-oriented row. Otherwise nothing is appended.
            _lblPreview.Text += uninformed
                ? "   note: this machine's control drawings are missing their Agent tags — "
                  + "this row prints one block-wide plot instead of one per control"
                : modelRow && _groups.Count > 1
                    ? "   note: System Name · Drawing Name + Model-oriented rows use a shared "
                      + "model crop path — all controls may plot as one block-wide window. "
                      + "Use the Paper-oriented row if output looks wrong."
                    : modelRow
                        ? "   model-oriented rows can use each drawing's pointer-crop path"
                        : "";
        }

        /// <summary>
        /// A blank stored value is replaced by the default convention before parsing. The parsed
        /// enum is then matched against the items, and an unmatched value selects item 0.
        /// </summary>
        void SelectBackupNaming(string stored)
        {
            var want = DrawingBackupWriter.ParseNaming(string.IsNullOrWhiteSpace(stored) ? ProjectDefinition.DefaultBackupConvention : stored);
            for (int i = 0; i < _cmbBackupNaming.Items.Count; i++)
                if (((BackupNamingItem)_cmbBackupNaming.Items[i]).Value == want)
                { _cmbBackupNaming.SelectedIndex = i; return; }
            _cmbBackupNaming.SelectedIndex = 0;
        }

        /// <summary>
        /// Falls back to the parsed default convention when no item is selected.
        /// </summary>
        DrawingBackupWriter.BackupNaming CurrentBackupNaming() =>
            (_cmbBackupNaming.SelectedItem as BackupNamingItem)?.Value ?? DrawingBackupWriter.ParseNaming(ProjectDefinition.DefaultBackupConvention);

        void PickPublishFolder()
        {
            // The using declaration disposes the dialog when the method returns. The box changes
            // only when the user confirms with OK.
            using var fb = new FolderBrowserDialog
            {
                Description = "Choose the network folder the machine drawings are copied into",
                SelectedPath = _txtPublishFolder.Text
            };
            if (fb.ShowDialog(this) == DialogResult.OK)
                _txtPublishFolder.Text = fb.SelectedPath;
        }

        void PickBackupFolder()
        {
            using var fb = new FolderBrowserDialog
            {
                Description = "Choose where the previous drawing versions are kept",
                SelectedPath = _txtBackupFolder.Text
            };
            if (fb.ShowDialog(this) == DialogResult.OK)
                _txtBackupFolder.Text = fb.SelectedPath;
        }

        /// <summary>
        /// Builds a sample backup file name from the first group, or a placeholder group when the
        /// list is empty. Blank drawing or control names are replaced with fixed sample names.
        /// </summary>
        void UpdateBackupPreview()
        {
            var g = _groups.Count > 0 ? _groups[0] : new PcBuildGroup("01-01");
            // A fixed timestamp keeps the preview text identical across refreshes.
            DateTime stamp = new DateTime(2025, 09, 14, 10, 32, 0);
            string sample = DrawingBackupWriter.BuildBackupFileName(
                string.IsNullOrWhiteSpace(g.DrawingName) ? "DWG-RADAR-GEN1-SITE-053-30" : g.DrawingName,
                "01-109",
                string.IsNullOrWhiteSpace(g.ControlName) ? "Fast Time Constant Control" : g.ControlName,
                GroupControls(g),
                ProjectDefinition.DefaultBackupRevision,
                stamp,
                CurrentBackupNaming(),
                _chkCaps.Checked ? ProjectDefinition.DefaultFileNamingConvention : CurrentNaming());
            _lblBackupPreview.Text = "keeps a copy of what this revision replaced  \u2192  "
                                     + $"{sample}   (first LOAD keeps the whole machine folder)";
        }

        /// <summary>
        /// Shows the pattern field only for conventions other than the none value, then refreshes
        /// the sheet-name preview.
        /// </summary>
        void OnNamingChanged()
        {
            bool none = CurrentNaming() == FileNamingNaming.NoneValue;
            _lblNamePattern.Visible = !none;
            _txtNamePattern.Visible = !none;
            UpdatePreview();
        }

        /// <summary>
        /// A conflict group shows its StatusReason unchanged. Otherwise the text is built from the
        /// selected plot-control count, the margin threshold and the viewport-borders box. For
        /// example, 3 controls, a Vskip at or above PromptedVskip and borders ticked give "3
        /// controls per sheet · 2 wide · your margins · zeros on", while 1 control gives "1
        /// control".
        /// </summary>
        string GroupStatusText(PcBuildGroup g)
        {
            if (g.Mode == BuildMode.Conflict) return g.StatusReason;
            int n = g.SelectedPlotControls().Count;
            // Any Vskip below PromptedVskip, including 0, reads as no top margin.
            string vskip = g.Vskip >= PcBuildSetPolicy.PromptedVskip ? "your margins" : "no top margin";
            string phase = _chkPlotVpBorders.Checked ? " · zeros on" : " · zeros off";
            return $"{n} control{(n == 1 ? "" : "s")} per sheet · 2 wide · {vskip}{phase}";
        }

        /// <summary>
        /// Text containing "nothing to do" is shown in amber. All other text, conflict reasons
        /// included, is shown in green.
        /// </summary>
        Color GroupStatusColour(string text) => text.Contains("nothing to do")
            ? Color.FromArgb(200, 120, 0) : Color.FromArgb(60, 130, 70);

        /// <summary>
        /// Clears the grid and adds one row per group in list order, coloured by its status text.
        /// CheckedGroups relies on each drawing group's Row matching its grid row index.
        /// </summary>
        void SeedRows()
        {
            _grid.Rows.Clear();
            foreach (var g in _groups)
            {
                string status = GroupStatusText(g);
                _grid.Rows.Add(g.IncludeInBuild, g.ShelterName, g.SystemName, g.DrawingName, status, g);
                _grid.Rows[_grid.Rows.Count - 1].DefaultCellStyle.ForeColor = GroupStatusColour(status);
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Placement at the cursor wins when the policy returns a position. Otherwise the
            // window is centred over its owner, and with no owner the CenterScreen default from
            // the constructor stays.
            Point? cursor = PcBuildSetPolicy.CursorPositionForBuildSetDialog();
            if (cursor.HasValue)
            {
                Location = PcBuildSetPolicy.PlaceDialogAtCursor(cursor.Value, Width, Height);
                return;
            }
            var owner = Owner;
            // Integer centring. For example, an owner at Left 100 with Width 1400 and a dialog
            // Width of 1200 gives X = 100 + (1400 − 1200) / 2 = 200.
            if (owner != null)
                Location = new Point(owner.Left + (owner.Width - Width) / 2, owner.Top + (owner.Height - Height) / 2);
        }

        /// <summary>
        /// Rounds up after scaling, so a fractional result never comes out a pixel smaller than
        /// requested.
        /// </summary>
        int S(int px) => (int)System.Math.Ceiling(px * _scale);

        /// <summary>
        /// Writes the Build value on every row directly, without going through an edit commit.
        /// </summary>
        void SetAllChecked(bool on)
        {
            foreach (DataGridViewRow r in _grid.Rows) r.Cells["Build"].Value = on;
        }

        /// <summary>
        /// Opens the sheet tree dialog modally. It keeps the previous SheetSetPath when that dialog
        /// returns no path, and shows the default folder when no path is known at all.
        /// </summary>
        void ShowTree()
        {
            using var dlg = new PcSheetTreeDialog(_def.ControlDrawingPath, _defaultSsmDir, _projectName, _def);
            dlg.ShowDialog(this);
            SheetSetPath = dlg.SsmPath ?? SheetSetPath;
            // Revalidate runs immediately so the status line reflects the change.
            _txtSsm.Text = SheetSetPath ?? _defaultSsmDir; Revalidate();
        }

        void PickSheetSet(bool create)
        {
            // Create uses the system save dialog; Open uses the system folder chooser.
            string dir;
            if (create)
            {
                // Only the folder of the chosen file is kept. The file name itself is not stored,
                // so choosing a different name in the same folder has the same effect.
                using var sfd = new SaveFileDialog
                {
                    Title = "Create new Agent sheet index",
                    FileName = "_pc_index.dst",
                    InitialDirectory = Directory.Exists(_txtSsm.Text) ? _txtSsm.Text : _defaultSsmDir,
                    OverwritePrompt = true,
                    AddExtension = true,
                    DefaultExt = "dst",
                    Filter = "AutoCAD Sheet Set (*.dst)|*.dst"
                };
                if (sfd.ShowDialog(this) != DialogResult.OK) return;
                dir = Path.GetDirectoryName(sfd.FileName);
                _txtSsm.Text = dir;
                return;
            }
            // No new-folder button is offered, so the user must pick a folder that already exists.
            using var folder = new FolderBrowserDialog
            {
                Description = "Select a sheet index folder containing _pc_index.dst (build will look here first).",
                SelectedPath = Directory.Exists(_txtSsm.Text) ? _txtSsm.Text : _defaultSsmDir,
                ShowNewFolderButton = false
            };
            if (folder.ShowDialog(this) != DialogResult.OK) return;
            _txtSsm.Text = folder.SelectedPath;
        }

        /// <summary>
        /// Returns every drawing-kind group, at any depth, whose Row index is ticked in the grid,
        /// in tree order with parents before their children. For example, with rows 0 and 2 ticked,
        /// a top-level drawing at Row 0 and a nested drawing at Row 2 are both returned.
        /// </summary>
        List<PcBuildGroup> CheckedGroups()
        {
            // Grid row indices whose Build value is exactly true. A null or unset cell counts as
            // unticked.
            var checkedDrawings = new HashSet<int>();
            for (int i = 0; i < _grid.Rows.Count; i++)
            {
                if (_grid.Rows[i].Cells["Build"].Value is true)
                    checkedDrawings.Add(i);
            }
            var result = new List<PcBuildGroup>();
            // Recurses through Children. A null child list is treated as empty, so leaf groups end
            // the walk.
            void Walk(IEnumerable<PcBuildGroup> list)
            {
                foreach (var g in list ?? System.Linq.Enumerable.Empty<PcBuildGroup>())
                {
                    // Sheet-kind and other non-drawing groups are never returned, but their
                    // children are still visited.
                    if (g.Kind == GroupKind.Drawing && checkedDrawings.Contains(g.Row))
                        result.Add(g);
                    Walk(g.Children);
                }
            }
            Walk(_groups);
            return result;
        }

        void Revalidate()
        {
            // Warns only when the index and Keep Open are both ticked and some ticked group is
            // oversized. Otherwise the status shows the standard Publish notice.
            bool just1 = _chkIndex.Checked && _chkKeepOpen.Checked && CheckedGroups().Exists(g => g.IsOversized);
            // GroupsPerSheet comes in through the static policy import. It is computed over all
            // groups, not just the ticked ones.
            int ceiling = GroupsPerSheet(_groups);
            _lblStatus.Text = just1
                ? $"Keep Open plus sheet organisation only applies when every checked control fits one sheet.  This set allows up to {ceiling} controls per sheet.  Keep Open already ignores it \u2014 untick Index, or untick Keep Open, to clear this."
                : "Publish when done always saves the output and runs AutoCAD Publish as the final step.";
        }

        /// <summary>
        /// Runs the checks in order: at least one tick, the index-name collision prompt, the
        /// pattern validation, then the naming-off check. If every check passes it copies the
        /// control values into the result properties, writes per-group overrides and closes with
        /// OK. Each failed check returns without setting DialogResult, so the window stays open.
        /// </summary>
        void OnBuild()
        {
            var chosen = CheckedGroups();
            if (chosen.Count == 0)
            {
                Revalidate();
                MessageBox.Show(this, "Tick at least one drawing to build.", "Build Sheet Set");
                return;
            }

            // Stored before the later checks, so a check that stops the build still leaves this
            // set to the current ticks.
            SelectedGroups = chosen;

            string folder = _txtSsm.Text.Trim();
            // Whitespace is trimmed first, so a box holding only spaces also falls back to the
            // default folder.
            if (System.String.IsNullOrEmpty(folder)) folder = _defaultSsmDir;

            // The index is organised unless exactly one drawing is ticked with Keep Open. For
            // example, one ticked group with Keep Open and the index box gives false, but two
            // ticked groups give true.
            bool organise = _chkIndex.Checked && !(chosen.Count == 1 && _chkKeepOpen.Checked);
            // The collision check covers every group, ticked or not. OK continues the build, and
            // Cancel stops it.
            bool dupes = _chkIndex.Checked && organise && PcSheetSet.IndexNamesCollide(_groups);
            if (dupes &&
                MessageBox.Show(
                    this,
                    "A drawing set index pattern does not guarantee safe spacing.\r\n\r\n" +
                    "A safe paper size (A1\u2013A4), spaced 2 wide, so the plotter can add top and bottom margins, " +
                    "plots it on several sheets.\r\n\r\n" +
                    "Check the pattern or source filenames, then build again.",
                    "Build Sheet Set",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Information)
                == DialogResult.Cancel)
            {
                return;
            }
            // A blank pattern is validated as the default pattern. An ArgumentException message is
            // shown on the status line and in a message box, and the build stops.
            try { PcBuildSetPolicy.ValidateIndexPattern(string.IsNullOrWhiteSpace(_txtIndexPattern.Text.Trim()) ? PcBuildSetPolicy.IndexSheetPattern : _txtIndexPattern.Text.Trim()); }
            catch (System.ArgumentException ex)
            {
                _lblStatus.Text = ex.Message;
                MessageBox.Show(this, ex.Message + " Please correct the Index pattern above and build again.",
                    "Build Sheet Set");
                return;
            }

            Action = ActionType.Build;
            // The same blank-to-default fallback the preview and the validation use.
            IndexNamePattern = string.IsNullOrWhiteSpace(_txtIndexPattern.Text) ? PcBuildSetPolicy.IndexSheetPattern : _txtIndexPattern.Text.Trim();
            IndexSheetName = string.IsNullOrWhiteSpace(_txtIndexSheetName.Text) ? PcDefaults.IndexSheetName : _txtIndexSheetName.Text.Trim();
            IndexSheetSuffix = string.IsNullOrWhiteSpace(_txtIndexSuffix.Text) ? PcBuildSetPolicy.DefaultIndexSheetSuffix : _txtIndexSuffix.Text.Trim();
            SheetSetPath = folder;

            FileNamingConvention = CurrentNaming();
            FileNamePattern = string.IsNullOrWhiteSpace(_txtNamePattern.Text)
                ? PcBuildSetPolicy.FileNamePattern : _txtNamePattern.Text.Trim();
            // Both folders pass through the definition's path normaliser before being handed back.
            PublishFolder = ProjectDefinition.NormaliseMasterPath(_txtPublishFolder.Text);
            BackupFolder = ProjectDefinition.NormaliseMasterPath(_txtBackupFolder.Text);
            BackupConvention = ProjectDefinition.FormatBackupNaming(CurrentBackupNaming());
            PublishWhenDone = _chkPublish.Checked;
            CreateIndexPages = _chkIndex.Checked;
            IndexFollowModelSpace = _rbIndexFollow.Checked;
            KeepOpenWhenSingle = _chkKeepOpen.Checked;
            CapitalizeFileNames = _chkCaps.Checked;
            PlotVpBorders = _chkPlotVpBorders.Checked;
            PlotKeymapBorders = _chkPlotKeymapBorders.Checked;
            PublishInBackground = _chkBackgroundPlot.Checked;
            // Because OfflineBuild stays true, the none naming convention always stops the build
            // here, after the result properties have already been assigned.
            if (OfflineBuild && CurrentNaming() == FileNamingNaming.NoneValue)
            {
                _lblStatus.Text = "Convention is Naming Off so projects can be built while the machine can be offline — pick a convention or save shared settings with a master set.";
                MessageBox.Show(this, "Convention is Naming Off so projects can be built while the master why can be offline — pick a convention or save shared settings with a master set.", "Build Sheet Set");
                return;
            }

            // ── the dialog's settings ARE the overrides ───────────────────────────────────────────
            // WYSIWYG: index sheet name / suffix / spacing, margins and phase come from their
            // controls. Only the two stack values the window cannot see take built-in defaults.
            bool organised = !(SelectedGroups.Count == 1 && _chkKeepOpen.Checked);
            // Unlike the organise flag above, this ignores the index box: spacing is applied
            // unless exactly one group is ticked with Keep Open.
            SelectedGroups.ForEach(g =>
            {
                g.IndexName = IndexNamePattern;
                g.SpaceApart = organised;
                // With borders off the margin is 0. With borders on, a group with no selected plot
                // controls gets the default margin and any other group gets the prompted effective
                // margin.
                g.Vskip = _chkPlotVpBorders.Checked
                    ? (g.SelectedPlotControls().Count == 0 ? PcDefaults.Vskip : MarginPrompt.EffectiveVskip)
                    : 0.0;
                // Borders on uses the prompted phase unchanged. Borders off passes it through
                // SamplingPhaseOf instead.
                g.Phase = _chkPlotVpBorders.Checked
                    ? MarginPrompt.EffectivePhase
                    : PcMasterPublisher.SamplingPhaseOf(MarginPrompt.EffectivePhase);
                g.PlotVpBorders      = _chkPlotVpBorders.Checked;
                g.PlotKeymapBorders = _chkPlotKeymapBorders.Checked;
            });

            // Setting DialogResult on a modal form closes it, and ShowDialog returns OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Combo item that shows a label while carrying the stored convention value. ToString
        /// supplies the displayed text.
        /// </summary>
        sealed class NamingItem
        {
            public string Value { get; }
            readonly string _label;
            public NamingItem(string value, string label) { Value = value; _label = label; }
            public override string ToString() => _label;
        }

        // Backup naming modes (label = display, Value = stored mode).
        sealed class BackupNamingItem
        {
            /// <summary>
            /// The enum value SelectBackupNaming compares and CurrentBackupNaming returns. Label is
            /// only for display.
            /// </summary>
            public DrawingBackupWriter.BackupNaming Value { get; }
            public string Label { get; }
            public BackupNamingItem(DrawingBackupWriter.BackupNaming value, string label) { Value = value; Label = label; }
            public override string ToString() => Label;
        }
    }
}
