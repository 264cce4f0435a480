/*
 * Collects the settings for placing new sheets or adding a tile in one modal WinForms dialog, and
 * hands them back through read-only properties. The constructor normalises its arguments into
 * readonly fields and builds every control at once, so the control fields are non-null after
 * construction even for sections that are hidden. Change handlers keep the preview label, the
 * array corner and direction radios, and the numbering cartoon in step with each other. OK or
 * Enter runs Capture, which copies the control states into the public properties and sets Action
 * to Applied; Cancel or Escape leave Action as Cancelled. Properties the caller sets after
 * construction, such as UsedSheetNumbers and ProjectControlMode, take effect when OnShown
 * reapplies the visibility rules and refreshes the preview.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using JalraTix.Tool.Sheets;

namespace JalraTix.Tool
{
    /// <summary>
    /// Dialog for Place New Sheets. The Keep / New radios pick whether the sheet names
    /// are kept or replaced at OK time; the body holds numbering, scale, overlap,
    /// direction, station range, matchline tuning and the array numbering order.
    /// </summary>
    internal class SheetNamingDialog : SheetAgentDialogBase
    {
        /// <summary>
        /// Only Capture sets Applied. Every other way of closing leaves Cancelled, and the
        /// remaining public properties then keep their defaults, so callers should check this
        /// first.
        /// </summary>
        internal enum ActionType { Cancelled = 0, Applied = 1 }
        internal enum DirectionChoice { Follow = 0, Reverse = 1 }
        /// <summary>
        /// Stored in _mode at construction. Among these values, only Alignment is compared in this
        /// class.
        /// </summary>
        internal enum PreviewMode { Array = 0, Path = 1, Alignment = 2, Free = 3 }

        /// <summary>
        /// Starts as Cancelled so that closing the window without OK still reads as a cancel.
        /// </summary>
        public ActionType Action { get; private set; } = ActionType.Cancelled;
        /// <summary>
        /// In Keep mode Capture returns the constructor's name, with null turned into "". In New
        /// mode it returns the trimmed text box, which can be "" if the user cleared it.
        /// </summary>
        public string SheetName { get; private set; }
        public string Prefix { get; private set; }
        public string Separator { get; private set; }
        /// <summary>
        /// Parsed from the trimmed start text with NumberStyles.None, so only plain digits parse.
        /// For example, "0012" gives 12 while StartNumberText keeps "0012", and "-3" or "12a" fall
        /// back to the constructor's start number.
        /// </summary>
        public int StartNumber { get; private set; }
        /// <summary>
        /// Ratio from ParseScaleText. Zero or an unparseable value falls back to the initial scale,
        /// which the constructor has already clamped to at least 0.
        /// </summary>
        public int Scale { get; private set; }
        /// <summary>
        /// Read from a spin box limited to 0–50 with one decimal, so it always lies in that range.
        /// </summary>
        public double Overlap { get; private set; }
        public DirectionChoice Direction { get; private set; }

        // Sheet orientation: follow the model-space rotation, or keep the sheet readable.
        private RadioButton _radOrientRead;
        private RadioButton _radOrientFollow;
        private bool _followModelSpace = true;
        /// <summary>
        /// The setter updates the radios once they exist. The getter returns the backing field,
        /// which Capture overwrites from the radio without going through this setter.
        /// </summary>
        public bool FollowModelSpace
        {
            get => _followModelSpace;
            set
            {
                _followModelSpace = value;
                // Guards against the orientation radios not having been created yet.
                if (_radOrientFollow != null)
                {
                    _radOrientFollow.Checked = value;
                    // Setting Checked to false on a radio does not check its sibling, so both
                    // radios are assigned to cover value == false.
                    _radOrientRead.Checked   = !value;
                }
            }
        }

        // Station range applies to both PreviewMode.Path (Path PSs) and Alignment.
        public bool UseCustomStationRange { get; private set; }
        /// <summary>
        /// StationStart and StationEnd are captured even when the custom range box is unchecked or
        /// the section is hidden. Callers must gate on UseCustomStationRange before using them.
        /// </summary>
        public double StationStart { get; private set; }
        public double StationEnd { get; private set; }
        public bool IncludeStations { get; private set; }
        public bool StationReplaceMode { get; private set; }
        // Raw start-number text, and the digit width of the drawing's existing PS numbers
        // (set by the tool; 0 when unknown).
        public string StartNumberText { get; private set; }
        public int ExistingNumberWidth { get; set; }
        // Appends a -n counter to sheet-name labels when several sheets share one
        // viewport, so each label stays unique.
        public bool SheetNameCounter { get; private set; }

        // ---- array numbering order ----
        public bool ArrayTopFirst { get; private set; } = true;
        /// <summary>
        /// Capture derives ArrayTopFirst and ArrayLeftFirst from the corner radios. The direction
        /// radios are never read because they always mirror the corner.
        /// </summary>
        public bool ArrayLeftFirst { get; private set; } = true;
        public bool ArraySnake { get; private set; }

        // ---- project-manager control mode ----
        private bool _projectControlMode;
        /// <summary>
        /// A plain setter with no immediate UI effect. The hiding happens at the next
        /// ApplyProjectControlMode call, which runs from OnShown and on every Keep/New toggle.
        /// </summary>
        public bool ProjectControlMode
        {
            get => _projectControlMode;
            set => _projectControlMode = value;
        }

        // ---- construction-time inputs ----
        private readonly string _initSheetName;
        /// <summary>
        /// All the _init fields are set before BuildLayout runs, because the layout code reads them
        /// to seed the controls.
        /// </summary>
        private readonly string _initPrefix;
        private readonly string _initSeparator;
        private readonly int    _initStartNumber;
        private readonly string _initStartText;
        private readonly int    _initScale;
        private readonly double _initOverlap;
        /// <summary>
        /// Not validated. Multiplied by _unitFactor only for the overlap note in UpdatePreview.
        /// </summary>
        private readonly double _minOverlapPaper;
        /// <summary>
        /// Always positive, because the constructor replaces zero or negative factors with 12.
        /// </summary>
        private readonly double _unitFactor;
        private readonly PreviewMode _mode;
        private readonly DirectionChoice _initDirection;
        /// <summary>
        /// The caller may pass the station bounds in either order. BuildStationRangeSection sorts
        /// them.
        /// </summary>
        private readonly double _alignStaMin;
        private readonly double _alignStaMax;
        private readonly bool _isMetricStation;
        private readonly bool _initIncludeStations;
        private readonly bool _initStationReplace;
        private readonly bool _initSheetNameCounter;
        private readonly bool _initArrayTopFirst;
        private readonly bool _initArrayLeftFirst;
        private readonly bool _initArraySnake;

        // ---- controls ----
        private TextBox _txtSheetName;
        private CheckBox _chkSheetNameCounter;
        private CheckBox _chkCapitalize;
        /// <summary>
        /// Defaults to true. Seeds the checkbox at build time, and Capture writes the checkbox
        /// state back here.
        /// </summary>
        private bool _capitalizeNames = true;
        private TextBox _txtPrefix;
        private TextBox _txtSeparator;
        private TextBox _txtStart;
        /// <summary>
        /// The last item is the manual-ratio entry. Index Count - 1 is used throughout as the test
        /// for manual mode.
        /// </summary>
        private ComboBox _cmbScale;
        private TextBox _txtScaleManual;
        private NumericUpDown _numOverlap;
        private Label _lblPreview;
        private RadioButton _radDirFollow;
        private RadioButton _radDirReverse;

        // station range controls (used by PreviewMode.Path and PreviewMode.Alignment)
        private CheckBox _chkCustomStaRange;
        private NumericUpDown _numStaStart;
        private NumericUpDown _numStaEnd;
        private CheckBox _chkIncludeStations;
        private RadioButton _radStaInsert;
        private RadioButton _radStaReplace;
        // Matchline tuning: off, or a bump at every 5th or 25th placed PS.
        private RadioButton _radMlOff;
        private RadioButton _radMlEvery5;
        private RadioButton _radMlEvery25;
        private ToolTip _mlTip;

        // Set once the user edits the station range.
        private bool _userTouched;

        // ---- array orientation (start corner + direction + pattern) ----
        private RadioButton _radCornerTL;
        private RadioButton _radCornerTR;
        private RadioButton _radCornerBL;
        private RadioButton _radCornerBR;
        private RadioButton _radArrLtoR;
        private RadioButton _radArrRtoL;
        // Pattern radios. Z = every row in the same direction.
        private RadioButton _radPatZ;
        private RadioButton _radPatSnake;
        private Label _lblArrayCartoon;
        /// <summary>
        /// Re-entrancy guard. While it is true, the corner, direction and pattern handlers return
        /// early, so changing one group of radios from code does not set off the other group's
        /// handler in turn.
        /// </summary>
        private bool _syncingArray;

        /// <summary>
        /// Picks the window title and the OK button text in BuildLayout.
        /// </summary>
        private readonly bool _isAddTileMode;

        private bool _isAlignmentMode => _mode == PreviewMode.Alignment;

        /// <summary>
        /// Same pattern as FollowModelSpace. The setter pushes the value into the checkbox once it
        /// exists, and Capture later reads the checkbox back into the field.
        /// </summary>
        public bool CapitalizeNames
        {
            get => _capitalizeNames;
            set
            {
                _capitalizeNames = value;
                if (_chkCapitalize != null) _chkCapitalize.Checked = value;
            }
        }
        public bool SheetNameLocked { get; set; } = true;
        private readonly bool _showSheetOrientation;
        private readonly bool _showDirection;
        private readonly bool _showStationRange;
        private readonly UnitSystem _unitSystem;
        /// <summary>
        /// Only _radKeep carries a CheckedChanged handler. The event fires on both checking and
        /// unchecking, so clicking either radio runs it once.
        /// </summary>
        private RadioButton _radKeep;
        private RadioButton _radNew;
        private Label _lblUsedNumbers;

        /// <summary>
        /// PS numbers already used in the drawing. Set after construction; when non-empty,
        /// the dialog lists them above the settings.
        /// </summary>
        public IReadOnlyList<string> UsedSheetNumbers { get; set; }

        // Bump applied by the matchline engine at placed PS #5, #10, #15… or #25, #50, #75…;
        // 0 when tuning is off.
        public double MatchlineTuneIncrement { get; private set; }

        // Tune increment passed in by the caller; null starts with tuning off.
        private readonly double? _matchlineTuneInit;

        /// <summary>
        /// Normalises its inputs as it stores them: null strings become "", a negative scale or
        /// overlap becomes 0, and a non-positive unit factor becomes 12. BuildLayout then builds
        /// the whole UI. The overlap floor and the station bounds are stored as given.
        /// </summary>
        public SheetNamingDialog(
            string initialSheetName,
            string initialPrefix,
            string initialSeparator,
            int    initialStartNumber,
            int    initialScale   = 20,
            double initialOverlap = 5,
            PreviewMode mode = PreviewMode.Array,
            DirectionChoice initialDirection = DirectionChoice.Follow,
            double alignStationMin = 0.0,
            double alignStationMax = 0.0,
            bool   isMetricStation = false,
            bool   initialIncludeStations = false,
            bool   initialStationReplace  = false,
            string initialStartText       = "",
            // Loaded "Append sheet name counter" state — default off.
            bool   initialSheetNameCounter = false,
            // Minimum matchline overlap on paper; model-space copy = floor × unitFactor.
            double matchlineMinOverlapPaper = 0.3,
            // Drawing units per paper unit; a non-positive value falls back to 12.
            double unitFactor = 1.0,
            // Add Tile mode — changes the dialog title and the OK button text.
            bool isAddTileMode = false,
            // Project unit system — picks the list of scales offered.
            UnitSystem unitSystem = UnitSystem.Imperial,
            // Placements without a PS orientation hide the orientation radios.
            bool showSheetOrientation = true,
            bool showDirection = true,
            bool showStationRange = true,
            // Carries the current tune increment across reopens; null starts with tuning off.
            double? matchlineTuneIncrement = null,
            // Array numbering order. Defaults = top-first / left-first, Z pattern.
            bool initialArrayTopFirst = true,
            bool initialArrayLeftFirst = true,
            bool initialArraySnake = false)
        {
            _initSheetName    = initialSheetName    ?? "";
            _initPrefix       = initialPrefix       ?? "";
            _initSeparator    = initialSeparator    ?? "";
            _initStartNumber  = initialStartNumber;
            _initStartText    = initialStartText    ?? "";
            // A clamped scale of 0 rarely matches a list entry, so the dialog usually opens in
            // manual mode with "0". The preview then asks for a positive value until one is
            // entered.
            _initScale        = initialScale   < 0  ? 0    : initialScale;
            _initOverlap      = initialOverlap < 0  ? 0    : initialOverlap;
            _initArrayTopFirst = initialArrayTopFirst;
            _initArrayLeftFirst = initialArrayLeftFirst;
            _initArraySnake = initialArraySnake;
            _initSheetNameCounter = initialSheetNameCounter;
            _minOverlapPaper  = matchlineMinOverlapPaper;
            // Example: unitFactor 0 becomes 12, so the default 0.3 paper overlap is reported as
            // 3.6 in the preview note.
            _unitFactor       = unitFactor <= 0 ? 12.0 : unitFactor;
            _mode             = mode;
            _initDirection    = initialDirection;
            _alignStaMin      = alignStationMin;
            _alignStaMax      = alignStationMax;
            _isMetricStation  = isMetricStation;
            _initIncludeStations = initialIncludeStations;
            _initStationReplace  = initialStationReplace;
            _isAddTileMode    = isAddTileMode;
            _unitSystem       = unitSystem;
            _showSheetOrientation = showSheetOrientation;
            _showDirection       = showDirection;
            _showStationRange    = showStationRange;
            // A null increment is kept as null here. BuildMatchlineTuneSection later treats it as
            // 0 and selects Off.
            _matchlineTuneInit   = matchlineTuneIncrement;

            // Must come last, because every builder reads the _init fields set above.
            BuildLayout();
        }

        /// <summary>
        /// Show / hide the controls that depend on Keep/New mode.
        /// In "keep" mode they disappear and SheetName (= _initSheetName)
        /// is left unchanged, signalling the tool to leave the existing names alone.
        /// In "new" mode those controls reappear and the tool renames.
        /// </summary>
        private void ApplyKeepNewMode()
        {
            bool rename = _radNew.Checked;
            // Hides or shows the naming fields and the station range and include-station controls
            // together. Capture still reads these controls while they are hidden, and only
            // SheetName switches to the initial name. When switching to New, the name box is reset
            // to the initial name, so edits typed before switching to Keep are discarded.
            foreach (Control c in new Control[] {
                _txtSheetName,
                _chkSheetNameCounter, _chkCapitalize,
                _chkCustomStaRange, _numStaStart, _numStaEnd,
                _chkIncludeStations, _radStaInsert, _radStaReplace })
                c.Visible = rename;

            // Naming fields only apply when renaming; scale + overlap stay visible.
            if (rename) _txtSheetName.Text = _initSheetName;
        }

        // Project-wide control mode hides the per-sheet naming options.
        private void ApplyProjectControlMode()
        {
            // Only hides controls and never re-shows them. Showing them again is left to
            // ApplyKeepNewMode, which is why that method always runs first.
            if (!ProjectControlMode) return;
            foreach (Control c in new Control[] {
                _chkSheetNameCounter, _chkCapitalize })
                c.Visible = false;
        }

        // ---------------------------------------------------------------
        //                       Layout
        // ---------------------------------------------------------------
        private void BuildLayout()
        {
            // Add Tile mode changes only the title here and the OK text below. The body is the
            // same in both modes.
            Text = _isAddTileMode ? SheetAgentText.AddTileTitle : SheetAgentText.PlaceNewTilesTitle;
            KeyPreview = true;
            // KeyPreview lets the form see keys before the focused control, so Enter acts as OK
            // even inside a text box. Shift+Enter is excluded from this.
            KeyDown += (s, e) =>
            {
                // Capture must run before Close, so the caller finds the properties filled in when
                // the modal call returns.
                if (e.KeyCode == Keys.Enter && !e.Shift) { Capture(); Close(); e.Handled = true; }
                else if (e.KeyCode == Keys.Escape) { Action = ActionType.Cancelled; Close(); e.Handled = true; }
            };

            // Three rows: an auto-sized header, a body that takes the remaining height, and an
            // auto-sized button row.
            var root = new TableLayoutPanel
            {
                Dock        = DockStyle.Fill,
                ColumnCount = 1,
                RowCount    = 3,
                Padding     = new Padding(12, 12, 12, 12),
                BackColor   = Color.FromArgb(240, 240, 240)
            };
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            root.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            Controls.Add(root);

            // Header: the Keep/New radios, the used-numbers note and the caution line.
            var headerStack = new FlowLayoutPanel {
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false, AutoSize = true,
                Dock = DockStyle.Top, BackColor = Color.FromArgb(240, 240, 240) };
            var keepNewRow = new FlowLayoutPanel {
                FlowDirection = FlowDirection.LeftToRight,
                WrapContents = false, AutoSize = true,
                Margin = new Padding(0, 0, 0, 4) };
            _radKeep = new RadioButton { Text = "Keep sheet names", AutoSize = true, Margin = new Padding(0, 0, 12, 0) };
            // Checked is set before either radio joins a container, so New starts selected and no
            // handler has fired yet.
            _radNew  = new RadioButton { Text = "New sheet names", AutoSize = true, Checked = true };
            _radKeep.CheckedChanged += (s, e) =>
            {
                // Keep/New first, then project mode, because ApplyKeepNewMode can re-show the
                // counter and capitalise boxes that project mode has to hide again.
                ApplyKeepNewMode();
                ApplyProjectControlMode();
                UpdatePreview();
            };
            keepNewRow.Controls.Add(_radKeep);
            keepNewRow.Controls.Add(_radNew);

            // Hidden until UpdatePreview finds a non-empty UsedSheetNumbers list.
            _lblUsedNumbers = new Label
            {
                ForeColor = SheetAgentUi.TextSecondary, Visible = false,
                AutoSize = true, MaximumSize = new Size(880, 0),
                Margin = new Padding(0, 4, 0, 0)
            };
            // Despite its name, this label shows either a start-number issue, the scale prompt or
            // the overlap note. UpdatePreview decides which, and it stays visible after the first
            // refresh.
            _lblPreview = new Label
            {
                ForeColor     = SheetAgentUi.Caution,
                Visible       = false,
                AutoSize      = true,
                MaximumSize   = new Size(880, 0),
                Font          = new Font("Segoe UI", 10F, FontStyle.Bold),
                Margin        = new Padding(0, 6, 0, 8)
            };
            headerStack.Controls.Add(keepNewRow);
            headerStack.Controls.Add(_lblUsedNumbers);
            headerStack.Controls.Add(_lblPreview);

            // Scrollable body: AutoSize=true lets the root panel size itself to content
            // (same pattern as the other dialogs).
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Scrollable body. With AutoScroll on, a tall form gains a vertical scrollbar instead
            // of pushing the buttons off screen.
            var body = new Panel {
                HorizontalScroll = { Maximum = 0, Visible = false },
                AutoScroll = true,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Dock = DockStyle.Fill,
                BackColor = Color.FromArgb(240, 240, 240),
                Padding = new Padding(12, 0, 12, 0) };
            var btnRow = new TableLayoutPanel
            {
                ColumnCount = 2,
                RowCount = 1,
                AutoSize = true,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                BackColor = Color.Transparent,
                Padding = new Padding(0, 4, 0, 0)
            };
            var okBtn = SheetAgentUi.AppButton(_isAddTileMode ? SheetAgentText.AddTileOkButton : SheetAgentText.PlaceNewTilesOkButton);
            okBtn.Margin = new Padding(0, 0, 5, 0);
            // Same order as the Enter key: Capture, then Close.
            okBtn.Click += (s, e) => { Capture(); Close(); };
            var cancelBtn = SheetAgentUi.AppButton("Cancel");
            cancelBtn.Margin = new Padding(5, 0, 0, 0);
            // Skips Capture entirely, so all other properties keep their defaults.
            cancelBtn.Click += (s, e) => { Action = ActionType.Cancelled; Close(); };
            btnRow.Controls.Add(okBtn, 0, 0);
            btnRow.Controls.Add(cancelBtn, 1, 0);
            root.Controls.Add(headerStack, 0, 0);
            root.Controls.Add(body, 0, 1);
            root.Controls.Add(btnRow, 0, 2);
            btnRow.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;

            var lblName = MakeLbl("Sheet name + counter");
            _txtSheetName = new TextBox
            {
                Width = 320,
                Margin = new Padding(0, 0, 0, 6),
                Text = _initSheetName,
            };
            DialogUtil.SetCue(_txtSheetName, "Placement Sheet");
            _chkSheetNameCounter = new CheckBox
            {
                Text = "Append sheet name counter",
                Checked = _initSheetNameCounter, AutoSize = true,
                Margin = new Padding(0, 0, 0, 4)
            };
            _chkCapitalize = new CheckBox
            {
                Text = "Capitalize sheet names",
                Checked = _capitalizeNames, AutoSize = true,
                Margin = new Padding(0, 0, 0, 4)
            };

            // Manual scale input — shown only while the last combo entry is selected.
            _txtScaleManual = new TextBox {
                Width = 160, Visible = false,
                Text = _initScale.ToString()
            };
            // The spin box's Maximum is 50, so a larger initial overlap is cut down first. For
            // example, 75 shows as 50, and Capture then reports 50.
            _numOverlap = new NumericUpDown {
                Minimum = 0, Maximum = 50, DecimalPlaces = 1, Increment = 1,
                Value = Math.Min(Convert.ToDecimal(_initOverlap), 50m), Width = 100
            };
            _txtPrefix = new TextBox
            {
                Width = 120,
                Text = _initPrefix
            };
            _txtSeparator = new TextBox
            {
                Width = 120,
                Text = _initSeparator
            };
            _txtStart = new TextBox
            {
                Width = 100,
                Text = _initStartText
            };
            // Only the start text, the scale combo, the manual scale box and the Keep radio
            // refresh the preview, since prefix and separator play no part in it.
            _txtStart.TextChanged += (s, e) => UpdatePreview();
            var hint = MakeHint("(text start_numbers can hold leading 0s)");

            // Scale
            _cmbScale = new ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                Width         = 160
            };
            // The offered scales depend on the project unit system, with the manual entry appended
            // last.
            foreach (var scale in TitleStripSchema.ScalesForUnits(_unitSystem))
                _cmbScale.Items.Add(scale);
            _cmbScale.Items.Add("Manual ratio (1:x)");

            // Finds the list entry whose ratio equals the initial scale. Each non-manual entry is
            // selected in turn and parsed with ParseScaleText, and the loop stops at the first
            // match. For example, an entry ending in "40" matches an initial scale of 40. The
            // change handler is attached only afterwards, so this probing does not refresh the
            // preview.
            int selIdx = -1;
            for (int i = 0; i < _cmbScale.Items.Count - 1 && selIdx < 0; i++)
            {
                _cmbScale.SelectedIndex = i;
                if (ParseScaleText() == _initScale) selIdx = i;
            }
            // An initial scale that is not in the list goes to manual entry.
            _cmbScale.SelectedIndex = selIdx >= 0 ? selIdx : _cmbScale.Items.Count - 1;
            // Set once by hand here, because the handler that keeps it in step is attached on the
            // next line.
            _txtScaleManual.Visible = _cmbScale.SelectedIndex == _cmbScale.Items.Count - 1;
            _cmbScale.SelectedIndexChanged += (s, e) =>
            {
                _txtScaleManual.Visible = _cmbScale.SelectedIndex == _cmbScale.Items.Count - 1;
                UpdatePreview();
            };
            _txtScaleManual.TextChanged += (s, e) => UpdatePreview();

            var scaleFlow = new FlowLayoutPanel {
                AutoSize = true, WrapContents = false,
                Margin = new Padding(0) };
            scaleFlow.Controls.Add(_cmbScale);
            scaleFlow.Controls.Add(_txtScaleManual);

            var hintO = MakeHint("(content clears must-fit by this extra)");

            // Settings
            var table = new TableLayoutPanel {
                ColumnCount = 3, RowCount = 8,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = new Padding(0, 14, 0, 14) };
            // The grid columns are label, input and hint. The two checkboxes span the label and
            // input columns.
            table.Controls.Add(lblName, 0, 0);
            table.Controls.Add(_txtSheetName, 1, 0);
            table.SetColumnSpan(_chkSheetNameCounter, 2);
            table.Controls.Add(_chkSheetNameCounter, 0, 1);
            table.SetColumnSpan(_chkCapitalize, 2);
            table.Controls.Add(_chkCapitalize, 0, 2);
            table.Controls.Add(MakeLbl("Prefix"), 0, 3);
            table.Controls.Add(_txtPrefix, 1, 3);
            table.Controls.Add(MakeLbl("Separator"), 0, 4);
            table.Controls.Add(_txtSeparator, 1, 4);
            table.Controls.Add(MakeLbl("Start number"), 0, 5);
            table.Controls.Add(_txtStart, 1, 5);
            table.Controls.Add(hint, 2, 5);
            var lblScale = MakeLbl("Sheet scale");
            table.Controls.Add(lblScale, 0, 6);
            table.Controls.Add(scaleFlow, 1, 6);
            var lblO = MakeLbl("Max content clears by");
            table.Controls.Add(lblO, 0, 7);
            table.Controls.Add(_numOverlap, 1, 7);
            table.Controls.Add(hintO, 2, 7);

            var stack = new FlowLayoutPanel {
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false, AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Dock = DockStyle.Top, BackColor = Color.FromArgb(240, 240, 240) };
            body.Controls.Add(stack);
            stack.Controls.Add(table);

            // ---- Direction + array order ----
            stack.Controls.Add(BuildDirectionSection());
            // The direction and array sections are always added. The direction and orientation
            // rows inside hide themselves through the _show flags, and Capture still reads their
            // radios.
            stack.Controls.Add(BuildFreeArrayOrientationSection());

            // Station range — Path and Alignment only
            var stationRangeSection = BuildStationRangeSection();
            // All three station-related sections are built even when hidden, so Capture never
            // meets a null control. They are only added to the layout when the station range is
            // shown.
            var stationSection = BuildStationSection();
            // Matchline tuning — shown and hidden together with the range section.
            var matchlineSection = BuildMatchlineTuneSection();
            if (_showStationRange)
            {
                stack.Controls.Add(stationRangeSection);
                stack.Controls.Add(stationSection);
                stack.Controls.Add(matchlineSection);
            }
            // Runs after the sections are built, to set their initial enabled states. It also
            // refreshes the preview.
            UpdateStationRangeEnabled();
            UpdateStationEnabled();

            // Same order as in the Keep handler. It is repeated in OnShown, after the caller has
            // had a chance to set ProjectControlMode.
            ApplyKeepNewMode();
            ApplyProjectControlMode();
            MinimumSize = new Size(760, 560);
            ClientSize = new Size(800, 680);
            // The cartoon was first drawn from the constructor values. This redraws it from the
            // radios as they now stand.
            UpdateArrayCartoon();
            UpdatePreview();
        }

        // Right-aligned row label.
        private static Label MakeLbl(string text) => new Label {
            Text      = text,
            AutoSize  = false,
            Width     = 160,
            Height    = 24,
            Anchor    = AnchorStyles.Left,
            TextAlign = ContentAlignment.MiddleRight,
            Padding   = new Padding(0, 0, 8, 0),
            Font      = new Font("Segoe UI", 9F, FontStyle.Bold)
        };

        // Grey hint shown beside an input.
        private static Label MakeHint(string text) => new Label {
            Text      = text,
            AutoSize  = true,
            Anchor    = AnchorStyles.Left,
            ForeColor = SheetAgentUi.TextSecondary,
            Font      = new Font("Segoe UI", 9.5F, FontStyle.Bold)
        };

        // ---------------------------------------------------------------
        //                       Direction section
        // ---------------------------------------------------------------
        private Control BuildDirectionSection()
        {
            // Seeded from the constructor's direction. Capture maps Reverse checked to
            // DirectionChoice.Reverse and anything else to Follow.
            _radDirFollow  = new RadioButton {
                Text = "Follow direction", AutoSize = true,
                Checked = _initDirection == DirectionChoice.Follow };
            _radDirReverse = new RadioButton {
                Text = "Reverse direction", AutoSize = true,
                Checked = _initDirection == DirectionChoice.Reverse,
                Margin = new Padding(20, 0, 0, 0) };
            var dirFlow = new FlowLayoutPanel {
                AutoSize = true, WrapContents = false,
                Visible = _showDirection, Margin = new Padding(0, 0, 0, 6) };
            dirFlow.Controls.Add(_radDirFollow);
            dirFlow.Controls.Add(_radDirReverse);

            // Seeded from _followModelSpace, which is true unless the field changed earlier. Later
            // changes arrive through the FollowModelSpace setter.
            _radOrientFollow = new RadioButton {
                Text = "Follow model space", AutoSize = true,
                Checked = _followModelSpace };
            _radOrientRead   = new RadioButton {
                Text = "Keep readable", AutoSize = true,
                Checked = !_followModelSpace,
                Margin = new Padding(20, 0, 0, 0) };
            var orientFlow = new FlowLayoutPanel {
                AutoSize = true, WrapContents = false,
                Visible = _showSheetOrientation, Margin = new Padding(0, 0, 0, 6) };
            orientFlow.Controls.Add(_radOrientFollow);
            orientFlow.Controls.Add(_radOrientRead);

            var sec = new TableLayoutPanel {
                Dock = DockStyle.Top,
                ColumnCount = 1,
                RowCount = 2, AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(0, 12, 0, 12) };
            sec.Controls.Add(dirFlow, 0, 0);
            sec.Controls.Add(orientFlow, 0, 1);
            return sec;
        }

        // ---------------------------------------------------------------
        //              Array orientation (start corner + direction)
        // ---------------------------------------------------------------
        private Control BuildFreeArrayOrientationSection()
        {
            // Corner buttons: TOP-LEFT / TOP-RIGHT / BOTTOM-LEFT / BOTTOM-RIGHT.
            _radCornerTL = MakeCornerRadio("TOP-LEFT");
            _radCornerTR = MakeCornerRadio("TOP-RIGHT");
            _radCornerBL = MakeCornerRadio("BOTTOM-LEFT");
            _radCornerBR = MakeCornerRadio("BOTTOM-RIGHT");
            var cornerFlow = new FlowLayoutPanel {
                Dock = DockStyle.Top, AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                WrapContents = false, Margin = new Padding(0, 0, 0, 6) };
            cornerFlow.Controls.Add(_radCornerTL);
            cornerFlow.Controls.Add(_radCornerTR);
            cornerFlow.Controls.Add(_radCornerBL);
            cornerFlow.Controls.Add(_radCornerBR);

            // Direction radios: first array item goes left-right or right-left.
            _radArrLtoR = new RadioButton { Text = "Began Left", AutoSize = true, Margin = new Padding(20, 0, 0, 0) };
            _radArrRtoL = new RadioButton { Text = "Began Right", AutoSize = true, Margin = new Padding(20, 0, 0, 0) };
            var arrFlow = new FlowLayoutPanel {
                Dock = DockStyle.Top, AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                WrapContents = false, Margin = new Padding(0, 0, 0, 6) };
            arrFlow.Controls.Add(_radArrLtoR);
            arrFlow.Controls.Add(_radArrRtoL);

            // Corner radios on the left, direction radios on the right.
            var radioGroup = new TableLayoutPanel {
                Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true,
                Margin = new Padding(0, 0, 0, 0) };
            radioGroup.Controls.Add(cornerFlow, 0, 0);
            radioGroup.Controls.Add(arrFlow, 1, 0);

            // The initial checks are made under the guard and before any handler is attached, so
            // seeding neither cascades nor redraws the cartoon.
            _syncingArray = true;
            SelectCorner(_initArrayTopFirst, _initArrayLeftFirst);
            // The direction radios mirror the corner's side. For example, top-first with
            // left-first false gives TOP-RIGHT and Began Right.
            _radArrLtoR.Checked = _initArrayLeftFirst;
            _radArrRtoL.Checked = !_initArrayLeftFirst;
            _syncingArray = false;

            // CheckedChanged fires on the newly checked radio and on the one that loses its check.
            // The handlers ignore the unchecked sender, so one click is handled once.
            foreach (Control child in arrFlow.Controls)
            {
                if (child is RadioButton rb)
                {
                    rb.CheckedChanged += OnArrayDirChanged;
                }
            }
            foreach (Control child in cornerFlow.Controls)
            {
                if (child is RadioButton rb)
                {
                    rb.CheckedChanged += OnArrayCornerChanged;
                }
            }

            var sec = new TableLayoutPanel {
                Dock = DockStyle.Top, ColumnCount = 1,
                RowCount = 3, AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = new Padding(0, 0, 0, 4),
                BorderStyle = BorderStyle.FixedSingle,
                BackColor = SheetAgentUi.Surface,
                Padding = new Padding(0, 0, 0, 0) };
            sec.Controls.Add(new Label {
                Text = "Array numbering: corner, direction, pattern",
                AutoSize = true, Font = new Font("Segoe UI", 9F, FontStyle.Bold) }, 0, 0);
            sec.Controls.Add(radioGroup, 0, 1);
            sec.Controls.Add(BuildArrayNumberingSection(), 0, 2);
            return sec;
        }

        // Pattern radios and the cartoon preview of the numbering order.
        private Control BuildArrayNumberingSection()
        {
            // Only Snake gets a handler. Its CheckedChanged also fires when Z takes the check, so
            // it covers both pattern radios.
            _radPatZ     = new RadioButton { Text = "Z", AutoSize = true, Margin = new Padding(8, 0, 0, 0), Checked = !_initArraySnake };
            _radPatSnake = new RadioButton { Text = "Snake", AutoSize = true, Margin = new Padding(8, 0, 0, 0), Checked = _initArraySnake };
            _radPatSnake.CheckedChanged += (s, e) => { if (!_syncingArray) UpdateArrayCartoon(); };
            var patFlow = new FlowLayoutPanel {
                Dock = DockStyle.Top, AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                WrapContents = false, Margin = new Padding(0, 0, 0, 4) };
            patFlow.Controls.Add(_radPatZ);
            patFlow.Controls.Add(_radPatSnake);

            // Cartoon preview: mini-layout redrawn from the three settings.
            _lblArrayCartoon = new Label {
                Dock = DockStyle.Top, AutoSize = true,
                Font = new Font("Consolas", 8F), ForeColor = Color.FromArgb(50, 50, 50),
                Margin = new Padding(0, 0, 0, 12) };
            // Drawn with the default grid size, so the preview's size does not depend on the real
            // array.
            _lblArrayCartoon.Text = RenderArrayCartoon(SheetAgentConstants.DefaultImageRows, SheetAgentConstants.DefaultImageCols,
                _initArrayTopFirst, _initArrayLeftFirst, _initArraySnake);

            var sec = new TableLayoutPanel {
                Dock = DockStyle.Top, ColumnCount = 1,
                RowCount = 2, AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = new Padding(0, 0, 0, 4),
                BackColor = SheetAgentUi.Surface,
                Padding = new Padding(0, 0, 0, 0) };
            sec.Controls.Add(patFlow, 0, 0);
            sec.Controls.Add(_lblArrayCartoon, 0, 1);
            return sec;
        }

        private static RadioButton MakeCornerRadio(string text)
        {
            return new RadioButton { Text = text, AutoSize = true, Margin = new Padding(0, 0, 0, 6) };
        }

        // Checks the corner radio that matches the given start row and start side.
        private void SelectCorner(bool topFirst, bool leftFirst)
        {
            // For any pair of flags, exactly one of the four corners is checked.
            _radCornerTL.Checked = topFirst && leftFirst;
            _radCornerTR.Checked = topFirst && !leftFirst;
            _radCornerBL.Checked = !topFirst && leftFirst;
            _radCornerBR.Checked = !topFirst && !leftFirst;
        }

        // A corner sets both the start row and the start side; the direction radios follow.
        private void OnArrayCornerChanged(object s, EventArgs e)
        {
            // Only the horizontal side is copied to the direction radios. The start row needs no
            // syncing, because UpdateArrayCartoon and Capture read it straight from the corners.
            // For example, choosing BOTTOM-RIGHT checks Began Right.
            if (_syncingArray) return;
            if (!(s is RadioButton rb) || !rb.Checked) return;
            bool leftFirst = _radCornerTL.Checked || _radCornerBL.Checked;

            // The guard stops the direction change below from re-entering OnArrayDirChanged.
            _syncingArray = true;
            _radArrLtoR.Checked = leftFirst;
            _radArrRtoL.Checked = !leftFirst;
            _syncingArray = false;
            UpdateArrayCartoon();
        }

        // A direction keeps the start row and moves the corner to the chosen side.
        private void OnArrayDirChanged(object s, EventArgs e)
        {
            // Keeps the current start row and moves the corner to the chosen side. For example,
            // from TOP-LEFT, choosing Began Right gives SelectCorner(true, false), which selects
            // TOP-RIGHT. The guard stops the corner change from re-entering OnArrayCornerChanged.
            if (_syncingArray) return;
            if (!(s is RadioButton rb) || !rb.Checked) return;
            bool topFirst = _radCornerTL.Checked || _radCornerTR.Checked;

            _syncingArray = true;
            SelectCorner(topFirst, _radArrLtoR.Checked);
            _syncingArray = false;
            UpdateArrayCartoon();
        }

        // ---------------------------------------------------------------
        //                  Shared array cartoon renderer
        // ---------------------------------------------------------------
        // Draws a small grid that reflects the current options.
        private void UpdateArrayCartoon() =>
            _lblArrayCartoon.Text = RenderArrayCartoon(
                SheetAgentConstants.DefaultImageRows, SheetAgentConstants.DefaultImageCols,
                _radCornerTL.Checked || _radCornerTR.Checked,
                _radCornerTL.Checked || _radCornerBL.Checked,
                _radPatSnake.Checked);

        /// <summary>
        /// Returns rows of right-aligned numbers that show the order in which cells get numbered.
        /// Example: 2 rows, 3 columns, top-first, left-first and snake give "  1 2 3 " and then "
        /// 6 5 4 ". With Z, the second row reads "4 5 6" instead. A zero or negative size gives "".
        /// </summary>
        private static string RenderArrayCartoon(int rowsN, int colsN, bool topFirst, bool leftFirst, bool snake) {
            if (rowsN <= 0 || colsN <= 0) return "";
            // Pads every cell to the digit count of the largest number, so columns line up. For
            // example, a 3×4 grid pads to 2 characters.
            var width = (rowsN * colsN).ToString(CultureInfo.InvariantCulture).Length;
            var sb = new System.Text.StringBuilder();
            for (int r = 0; r < rowsN; r++) {
                // k is the numbering row. Bottom-first maps displayed row 0 to the last numbering
                // row, so the bottom line of the cartoon holds 1, 2, 3 and so on.
                int k = topFirst ? r : rowsN - 1 - r;
                // Snake reverses the direction on odd numbering rows (the 2nd, 4th and so on to be
                // numbered), not on odd displayed rows.
                bool ltr = snake && k % 2 == 1 ? !leftFirst : leftFirst;
                sb.Append("  ");
                for (int c = 0; c < colsN; c++) {
                    // Numbers are 1-based: row k starts at k × colsN + 1, and columns are taken
                    // right to left when ltr is false.
                    int placed = k * colsN + (ltr ? c : colsN - 1 - c) + 1;
                    sb.Append(placed.ToString(CultureInfo.InvariantCulture).PadLeft(width)).Append(' ');
                }
                // No newline after the last row, so the label does not gain a blank line.
                if (r < rowsN - 1) sb.AppendLine();
            }
            return sb.ToString();
        }

        // ---------------------------------------------------------------
        //              Station range helpers
        // ---------------------------------------------------------------
        private Control BuildStationRangeSection()
        {
            // Sorts the bounds. An empty range, such as the default 0..0, falls back to
            // 0..1,000,000. For example, min 500 and max 100 give a range of 100..500, with Start
            // at 100 and End at 500.
            double lo = Math.Min(_alignStaMin, _alignStaMax);
            double hi = Math.Max(_alignStaMin, _alignStaMax);
            decimal min = hi > lo ? Convert.ToDecimal(lo) : 0m;
            decimal max = hi > lo ? Convert.ToDecimal(hi) : 1000000m;
            // Affects only the checkbox caption. The values themselves are not converted.
            string unit = _isMetricStation ? "m" : "ft";

            _chkCustomStaRange = new CheckBox {
                Text = "Custom station range (" + unit + ")",
                AutoSize = true, Margin = new Padding(0, 0, 0, 4) };
            _numStaStart = new NumericUpDown {
                Minimum = min, Maximum = max, Value = min,
                DecimalPlaces = 2, Width = 120 };
            _numStaEnd = new NumericUpDown {
                Minimum = min, Maximum = max, Value = max,
                DecimalPlaces = 2, Width = 120 };
            // The ValueChanged handlers are attached after the initial Value assignments, so
            // seeding the spin boxes does not set _userTouched.
            _chkCustomStaRange.CheckedChanged += (s, e) => UpdateStationRangeEnabled();
            _numStaStart.ValueChanged += (s, e) => _userTouched = true;
            _numStaEnd.ValueChanged   += (s, e) => _userTouched = true;

            var sec = new TableLayoutPanel {
                Dock        = DockStyle.Top,
                ColumnCount = 2,
                RowCount    = 3,
                AutoSize    = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin      = new Padding(0, 0, 0, 14),
                BackColor   = Color.Transparent,
                BorderStyle = BorderStyle.None
            };
            sec.SetColumnSpan(_chkCustomStaRange, 2);
            sec.Controls.Add(_chkCustomStaRange, 0, 0);
            sec.Controls.Add(MakeLbl("Start station"), 0, 1);
            sec.Controls.Add(_numStaStart, 1, 1);
            sec.Controls.Add(MakeLbl("End station"), 0, 2);
            sec.Controls.Add(_numStaEnd, 1, 2);
            return sec;
        }

        // Custom range is available in Path mode and in Alignment mode.
        private void UpdateStationRangeEnabled()
        {
            // Returns early if the station range section has not been built yet.
            if (_chkCustomStaRange == null) return;
            // The spin boxes are enabled only when the section is shown and the box is checked.
            bool on = _showStationRange && _chkCustomStaRange.Checked;
            _numStaStart.Enabled = on;
            _numStaEnd.Enabled   = on;
            UpdatePreview();
        }

        private Control BuildMatchlineTuneSection()
        {
            var note = new Label {
                Text = "Matchlining Tune",
                ForeColor = Color.Black, AutoSize = true,
                Font = new Font("Segoe UI", 8F) };

            // Only exact values of 5 and 25 preselect a radio. Null, 0 or any other value, such as
            // 10, leaves Off checked, and Capture then reports 0.
            double tune = _matchlineTuneInit ?? 0;
            _radMlOff     = new RadioButton { Text = "Off", AutoSize = true };
            _radMlEvery5  = new RadioButton { Text = "Every 5th sheet", AutoSize = true, Checked = tune == 5 };
            _radMlEvery25 = new RadioButton { Text = "Every 25th sheet", AutoSize = true, Checked = tune == 25 };
            // Decided after the other two, so exactly one of the three radios starts checked.
            _radMlOff.Checked = !_radMlEvery5.Checked && !_radMlEvery25.Checked;

            _mlTip = new ToolTip();
            _mlTip.SetToolTip(_radMlEvery5, "Matchline adjustment at placed sheets 5, 10, 15…");
            _mlTip.SetToolTip(_radMlEvery25, "Matchline adjustment at placed sheets 25, 50, 75…");

            var radioRow = new FlowLayoutPanel {
                Dock = DockStyle.Top, AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                WrapContents = false, BackColor = Color.Transparent,
                Margin = new Padding(0, 0, 0, 6) };
            radioRow.Controls.Add(_radMlOff);
            radioRow.Controls.Add(_radMlEvery5);
            radioRow.Controls.Add(_radMlEvery25);

            var sec = new TableLayoutPanel {
                Dock        = DockStyle.Top,
                ColumnCount = 2,
                AutoSize    = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin      = new Padding(0, 2, 0, 2),
                BackColor   = Color.Transparent
            };

            sec.Controls.Add(note, 0, 0);
            sec.Controls.Add(radioRow, 1, 0);
            return sec;
        }

        // Include-stations option with its insert / replace choice.
        private Control BuildStationSection()
        {
            _chkIncludeStations = new CheckBox {
                Text = "Draw stations as each PS\'s first item instead of burying them",
                Checked = _initIncludeStations, AutoSize = true,
                Font = new Font("Segoe UI", 8F) };
            // Insert and Replace are enabled only while stations are drawn.
            _chkIncludeStations.CheckedChanged += (s, e) => UpdateStationEnabled();

            // Default comes from the caller's persisted state so each drawing keeps its
            // own insert/replace choice.
            _radStaInsert  = new RadioButton { Text = "Insert", AutoSize = true, Checked = !_initStationReplace };
            _radStaReplace = new RadioButton { Text = "Replace", AutoSize = true, Checked = _initStationReplace };

            var radioRow = new FlowLayoutPanel {
                Dock = DockStyle.Top, AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                WrapContents = false, BackColor = Color.Transparent,
                Margin = new Padding(16, 0, 0, 6) };
            radioRow.Controls.Add(_radStaInsert);
            radioRow.Controls.Add(_radStaReplace);

            var sec = new TableLayoutPanel {
                Dock        = DockStyle.Top,
                ColumnCount = 1,
                RowCount    = 2,
                AutoSize    = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin      = new Padding(0, 0, 0, 14),
                BackColor   = Color.Transparent,
                BorderStyle = BorderStyle.None
            };
            sec.Controls.Add(_chkIncludeStations, 0, 0);
            sec.Controls.Add(radioRow, 0, 1);
            return sec;
        }

        /// <summary>
        /// Only enables or disables the radios. Capture still reads Replace, so StationReplaceMode
        /// can be true while IncludeStations is false.
        /// </summary>
        private void UpdateStationEnabled() {
            bool on = _chkIncludeStations.Checked;
            _radStaInsert.Enabled  = on;
            _radStaReplace.Enabled = on;
        }

        // Scale ratio from the selected entry or the manual box: the last run of digits.
        private int ParseScaleText()
        {
            // Takes the last run of digits in the entry text, or in the manual box when the last
            // entry is selected. The first loop skips trailing non-digits and the second collects
            // the digits. For example, "1:40" gives 40 and "1:100 approx" gives 100. Text with no
            // digits, blank text, or a run too large for an int all give 0.
            bool manual = _cmbScale.SelectedIndex == _cmbScale.Items.Count - 1;
            // List items are converted with the invariant culture, so number formatting does not
            // depend on the user's locale.
            string text = manual
                ? _txtScaleManual.Text
                : Convert.ToString(_cmbScale.SelectedItem, CultureInfo.InvariantCulture);
            if (string.IsNullOrWhiteSpace(text)) return 0;
            int end = text.Length;
            while (end > 0 && !char.IsDigit(text[end - 1])) end--;
            int start = end;
            while (start > 0 && char.IsDigit(text[start - 1])) start--;
            return start < end
                && int.TryParse(text.Substring(start, end - start), NumberStyles.None, CultureInfo.InvariantCulture, out int value)
                ? value : 0;
        }

        // Properties set by the caller after construction take effect once the dialog shows.
        protected override void OnShown(EventArgs e)
        {
            // Reapplies the visibility rules and the preview, because UsedSheetNumbers and
            // ProjectControlMode may have been set after the constructor built the UI. In New mode
            // this also resets the name box to the initial name.
            base.OnShown(e);
            ApplyKeepNewMode();
            ApplyProjectControlMode();
            UpdatePreview();
        }

        /// <summary>
        /// Rebuilds the used-numbers line and picks one message for _lblPreview. A start-number
        /// issue from SheetNameStem takes priority over everything else. Next comes the prompt for
        /// a missing or zero scale, and otherwise the matchline overlap note.
        /// </summary>
        private void UpdatePreview()
        {
            var used = UsedSheetNumbers;
            // A null list and an empty list are treated the same: the label is hidden.
            bool hasUsed = used != null && used.Count > 0;
            _lblUsedNumbers.Visible = hasUsed;
            if (hasUsed) _lblUsedNumbers.Text = "Sheet numbers already used: " + string.Join(", ", used);

            // Scale display + cross-check
            int scale    = ParseScaleText();
            // Only the null or non-null result is used here. Any non-null text replaces both other
            // messages.
            string issue = SheetNameStem.StartNumberWidthIssue(_txtStart.Text, used);

            // The parsed scale only decides whether the prompt is shown. Its value does not appear
            // in the overlap note.
            if (scale <= 0)
            {
                _lblPreview.Text    = issue ?? "Scale ratio 1:? — enter a positive value";
                _lblPreview.Visible = true;
                return;
            }

            // Matchline overlap disclosure: the shortest overlap the engine produces.
            double minOverlapModel = _minOverlapPaper * _unitFactor;
            // Example: 0.3 on paper × 12 units gives 3.6, shown as "Matchline overlap (3.6 min)"
            // in the user's current culture.
            var note = "Matchline overlap (" + minOverlapModel.ToString("0.0", CultureInfo.CurrentCulture) + " min)";
            _lblPreview.Text = issue ?? note;
            _lblPreview.Visible = true;
        }

        // Freeze the user's choices into the public properties on close.
        private void Capture()
        {
            // Reads every control, including hidden or disabled ones, so each property holds a
            // value whichever sections were shown.
            Action = ActionType.Applied;
            // Keep mode ignores the text box and returns the constructor's name.
            SheetName = _radNew.Checked ? _txtSheetName.Text.Trim() : _initSheetName;
            Prefix = _txtPrefix.Text;
            Separator = _txtSeparator.Text;
            StartNumberText = _txtStart.Text.Trim();
            // Falls back to the constructor's number when the text is blank, signed or contains
            // non-digits.
            StartNumber = int.TryParse(StartNumberText, NumberStyles.None, CultureInfo.InvariantCulture, out int start)
                ? start : _initStartNumber;
            int scale = ParseScaleText();
            // Example: manual text "abc" parses to 0, so Scale falls back to the initial scale.
            Scale = scale > 0 ? scale : _initScale;
            Overlap = Convert.ToDouble(_numOverlap.Value);
            Direction = _radDirReverse.Checked ? DirectionChoice.Reverse : DirectionChoice.Follow;
            // Writes the backing field directly, so the FollowModelSpace setter does not run and
            // the radios are left as they are.
            _followModelSpace = _radOrientFollow.Checked;
            UseCustomStationRange = _chkCustomStaRange.Checked;
            StationStart = Convert.ToDouble(_numStaStart.Value);
            StationEnd = Convert.ToDouble(_numStaEnd.Value);
            IncludeStations = _chkIncludeStations.Checked;
            StationReplaceMode = _radStaReplace.Checked;
            SheetNameCounter = _chkSheetNameCounter.Checked;
            _capitalizeNames = _chkCapitalize.Checked;
            // Both flags come from the four corner radios. TOP-RIGHT, for example, gives
            // ArrayTopFirst true and ArrayLeftFirst false.
            ArrayTopFirst = _radCornerTL.Checked || _radCornerTR.Checked;
            ArrayLeftFirst = _radCornerTL.Checked || _radCornerBL.Checked;
            ArraySnake = _radPatSnake.Checked;
            // Gives 5, 25 or 0, matching the radios built in BuildMatchlineTuneSection.
            MatchlineTuneIncrement = _radMlEvery5.Checked ? 5 : _radMlEvery25.Checked ? 25 : 0;
        }
    }
}
