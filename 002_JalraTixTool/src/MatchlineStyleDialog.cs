/*
 * Modal form for matchline label text, tile-overlap masking and matchline switches. The
 * constructor snapshots the caller's current values, substituting defaults for missing text, and
 * BuildLayout turns them into DPI-scaled controls in a one-column table. Mask controls are enabled
 * and disabled together by UpdateMaskControlStates, and the fill color passes through
 * PickMaskColor and RefreshMaskColorButton. Only OK, after ValidateAndCapture succeeds, copies
 * control values into the public properties. Until then the properties hold their initializer
 * defaults rather than the constructor's values, so callers should read them only when Action is
 * Applied.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AcadColor = Autodesk.AutoCAD.Colors.Color;
using AcadColorMethod = Autodesk.AutoCAD.Colors.ColorMethod;

namespace JalraTix.Tool
{
    internal class MatchlineStyleDialog : Form
    {
        internal enum ActionType
        {
            Cancelled,
            Applied
        }

        public ActionType Action { get; private set; } = ActionType.Cancelled;

        public double TextHeight { get; private set; } = 0.0;

        public string TextStyle { get; private set; } = "Standard";

        public string Prefix { get; private set; } = "ML";

        public string ViewWord { get; private set; } = "VIEW";

        public string SheetWord { get; private set; } = "SHEET";


        public double LabelGap { get; private set; } = 0.0;

        public bool   MaskEnabled        { get; private set; } = true;
        public bool   MaskUseDrawingBg   { get; private set; } = true;
        public AcadColor MaskFillColor   { get; private set; } = AcadColor.FromColorIndex(AcadColorMethod.ByAci, 0);
        /// <summary>
        /// Stays at 1.2 unless a border factor of at least 1.0 is captured.
        /// </summary>
        public double MaskBorderFactor   { get; private set; } = 1.2;

        public bool MatchlinesDisabled { get; private set; } = true;

        public bool ExtendToVpEdge { get; private set; } = true;

        public bool SaveAsDefault { get; private set; } = true;

        private readonly double _initialTextHeight;
        private readonly string _initialTextStyle;
        private readonly string _initialPrefix;
        private readonly string _initialViewWord;
        private readonly string _initialSheetWord;
        private readonly double _initialLabelGap;
        private readonly bool           _initialMaskEnabled;
        private readonly bool           _initialMaskUseBg;
        private readonly double         _initialMaskBorder;
        private readonly bool           _initialMatchlinesDisabled;
        private readonly bool           _initialExtendToVpEdge;
        /// <summary>
        /// Not readonly, because PickMaskColor replaces it and ValidateAndCapture copies it into
        /// MaskFillColor.
        /// </summary>
        private          AcadColor      _pickedMaskColor;
        private readonly IList<string>  _availableTextStyles;
        private TextBox _txtHeight;
        private ComboBox _cmbStyle;
        private TextBox _txtPrefix;
        private TextBox _txtViewWord;
        private TextBox _txtSheetWord;

        /// <summary>
        /// When false, the view and sheet word boxes and Use as Default are disabled, and
        /// _wordsWhy, if not blank, becomes the boxes' tooltip.
        /// </summary>
        private readonly bool    _wordsApply;
        private readonly string? _wordsWhy;
        private TextBox _txtGap;

        private CheckBox _chkMask;
        private RadioButton _radMaskBg;
        private RadioButton _radMaskFill;
        private Button _btnMaskColor;
        private TextBox _txtMaskBorder;

        private CheckBox _chkDisableMatchlines;
        private CheckBox _chkExtendVpEdge;

        private CheckBox _chkSaveDefault;

        /// <summary>
        /// DPI scale relative to 96, never below 1; set once in BuildLayout and used by S and
        /// MakeBtn.
        /// </summary>
        private float  _scale = 1f;

        public MatchlineStyleDialog(
            double currentTextHeight,
            string currentTextStyle,
            string currentPrefix,
            double currentLabelGap,
            IList<string> availableTextStyles,
            bool           currentMaskEnabled,
            bool           currentMaskUseBg,
            AcadColor      currentMaskColor,
            double         currentMaskBorder,
            bool           currentMatchlinesDisabled,
            bool           currentExtendToVpEdge = false,
            string         currentViewWord       = "VIEW",
            string         currentSheetWord      = "SHEET",
            bool           wordsApply = true,
            string?        wordsWhy   = null)
        {
            // A null text style and prefix fall back to Standard and ML, blank view and sheet
            // words fall back to VIEW and SHEET, and a null style list becomes empty.
            _initialTextHeight = currentTextHeight;
            _initialTextStyle = currentTextStyle ?? "Standard";
            _initialPrefix    = currentPrefix    ?? "ML";
            _initialLabelGap  = currentLabelGap;
            _initialMaskEnabled        = currentMaskEnabled;
            _initialMaskUseBg          = currentMaskUseBg;
            _initialMaskBorder         = currentMaskBorder;
            _initialMatchlinesDisabled = currentMatchlinesDisabled;
            _initialExtendToVpEdge     = currentExtendToVpEdge;
            _availableTextStyles       = availableTextStyles ?? new List<string>();
            _pickedMaskColor   = currentMaskColor;
            _initialViewWord  = string.IsNullOrWhiteSpace(currentViewWord)  ? "VIEW"  : currentViewWord;
            _initialSheetWord = string.IsNullOrWhiteSpace(currentSheetWord) ? "SHEET" : currentSheetWord;
            _wordsApply = wordsApply;
            _wordsWhy   = wordsWhy;

            Text = "Matchline Style";
            BuildLayout();

                                    // Both methods touch controls created in BuildLayout, so they
                                    // must run after it; together they paint the initial color and
                                    // set the initial enabled states.
                                    RefreshMaskColorButton();
            UpdateMaskControlStates();
        }

        private void BuildLayout()
        {
                                    var baseFont = new Font("Segoe UI", 9f);
            try
            {
                // At 144 DPI the scale is 1.5, and the 9 pt font becomes 13.5, rounded away from
                // zero to 14; if the graphics probe fails, the scale stays 1.
                using (var probe = CreateGraphics())
                    _scale = Math.Max(1f, probe.DpiX / 96f);
            }
            catch { }
            Font = new Font(baseFont.FontFamily,
                            (float)Math.Round(baseFont.Size * _scale,
                                              MidpointRounding.AwayFromZero),
                            baseFont.Style);

                                    // At scale 1.5, S(455) computes 682.5, which Math.Round's
                                    // default round-to-even turns into 682.
                                    MinimumSize = new Size(S(455), S(540));

                                    // Each section is placed by an explicit row index, from the
                                    // mask checkbox at 0 to the button bar at 12.
                                    var root = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = 1,
                RowCount = 10,
                Padding = new Padding(S(10)),
                AutoSize = true,
            };
            root.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                        root.RowStyles.Add(new RowStyle(SizeType.AutoSize));

                                    // The two radios go into the same FieldRow panel, which makes
                                    // them one mutually exclusive group; a change to either one
                                    // re-evaluates whether the color button is enabled.
                                    _radMaskBg   = new RadioButton { Text = "Background", Checked = _initialMaskUseBg };
            _radMaskBg.CheckedChanged += (s, e) => UpdateMaskControlStates();

            _radMaskFill = new RadioButton { Text = "Solid Color", Checked = !_initialMaskUseBg };
            _radMaskFill.CheckedChanged += (s, e) => UpdateMaskControlStates();

                        _chkDisableMatchlines = new CheckBox
            {
                Text    = "Disable Matchlines Patterns",
                Checked = _initialMatchlinesDisabled,
                AutoSize = true
            };
            _chkExtendVpEdge = new CheckBox
            {
                Text    = "M/L Corner Completion",
                Checked = _initialExtendToVpEdge,
                AutoSize = true
            };
            // The same tooltip is reused further down for the view and sheet word hints.
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(_chkExtendVpEdge, "Extends a gap-fill matchline to meet a near intersection at the viewport or tile edge.");
            // Always starts unchecked, whatever the caller passed in.
            _chkSaveDefault = new CheckBox
            {
                Text    = "Use as Default",
                AutoSize = true
            };

            _chkMask = new CheckBox
            {
                Text    = "Mask Tile Overlap",
                Checked = _initialMaskEnabled,
                AutoSize = true
            };
            _chkMask.CheckedChanged += (s, e) => UpdateMaskControlStates();
            // Row 0 holds the mask switch, and rows 1 to 3 hold the mask settings that it enables.
            root.Controls.Add(_chkMask, 0, 0);
            root.Controls.Add(FieldRow(
                "Fill Type:",
                _radMaskBg,
                _radMaskFill),
                0, 1);
            root.Controls.Add(FieldRow(
                "Fill Color:",
                _btnMaskColor = new Button { Width = S(80), Height = S(26) }), 0, 2);
            // _btnMaskColor is created inside the row call above, so its Click handler can only be
            // attached here.
            _btnMaskColor.Click += (s, e) => PickMaskColor();

            // The 0.## format shows at most two decimals: 1.2 stays 1.2, and 1.234 shows as 1.23.
            _txtMaskBorder = MakeFieldText(_initialMaskBorder.ToString("0.##"));
            _txtMaskBorder.Width = S(100);

            root.Controls.Add(FieldRow("Border Factor:",
                _txtMaskBorder), 0, 3);

                                    _cmbStyle = new ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                Width = S(200)
            };

            foreach (var s in _availableTextStyles) _cmbStyle.Items.Add(s);
            // Inserting the current style at the top keeps it selected even when the available
            // list does not contain it.
            if (!_cmbStyle.Items.Contains(_initialTextStyle))
                _cmbStyle.Items.Insert(0, _initialTextStyle);
            _cmbStyle.SelectedItem = _initialTextStyle;

            _txtHeight = MakeFieldText(_initialTextHeight.ToString("0.##"));
            _txtHeight.Width = S(100);
            root.Controls.Add(FieldRow("Text Height:",
                _txtHeight), 0, 4);
            root.Controls.Add(FieldRow("Text Style:",
                _cmbStyle), 0, 5);

            _txtPrefix = MakeFieldText(_initialPrefix);
            _txtPrefix.Width = S(100);
            root.Controls.Add(FieldRow("Label Prefix:",
                _txtPrefix), 0, 6);

            _txtGap = MakeFieldText(
                _initialLabelGap.ToString("0.##"));
            _txtGap.Width = S(100);

            _txtViewWord = MakeFieldText(_initialViewWord);
            _txtViewWord.Width = S(80);
            // The preview label is as tall as the text box plus 4, scaled.
            var viewPreview = new Label { Text = "e.g. VIEW B-B", 
                Size = new Size(S(120), S(_txtViewWord.Height + 4)),
                TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.FromArgb(150, 150, 150)
            };
            root.Controls.Add(new TableLayoutPanel
            {
                Dock = DockStyle.Top,
                ColumnCount = 4,
                AutoSize = true,
                Controls = { MakeFieldLabel("Default View Word:"), _txtViewWord, viewPreview, _chkSaveDefault }
            }, 0, 7);

            _txtSheetWord = MakeFieldText(_initialSheetWord);
            _txtSheetWord.Width = S(80);
            var sheetPreview = new Label { Text = "e.g. SHEET 00-01", 
                Size = new Size(S(120), S(_txtSheetWord.Height + 4)),
                TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.FromArgb(150, 150, 150) };
            root.Controls.Add(new TableLayoutPanel
            {
                Dock = DockStyle.Top,
                ColumnCount = 3,
                AutoSize = true,
                Controls = { MakeFieldLabel("Default Sheet Word:"), _txtSheetWord, sheetPreview }
            }, 0, 8);

                        const string kNotDefaultHint =
                "Used for this session only. To use these as the default, right-click the Matchline Label Tool and select Edit.";
            // When the words do not apply, the boxes still hold the initial words, and
            // ValidateAndCapture copies them out unchanged.
            bool overrideActive = !_wordsApply;
            _txtViewWord.Enabled  = !overrideActive;
            _txtSheetWord.Enabled = !overrideActive;
            _chkSaveDefault.Enabled = !overrideActive;
            viewPreview.Visible  = !overrideActive;
            sheetPreview.Visible = !overrideActive;
            if (overrideActive)
            {
                string hint = string.IsNullOrWhiteSpace(_wordsWhy)
                    ? kNotDefaultHint
                    : _wordsWhy;
                toolTip.SetToolTip(_txtViewWord, hint);
                toolTip.SetToolTip(_txtSheetWord, hint);
            }

                        // Label Offset goes in row 9, after the word rows, although its text box
                        // was built earlier.
                        root.Controls.Add(FieldRow("Label Offset:",
                _txtGap), 0, 9);

            root.Controls.Add(_chkDisableMatchlines, 0, 10);
            root.Controls.Add(_chkExtendVpEdge, 0, 11);

            var btnOk     = MakeBtn("OK",     DialogResult.OK,     true);
            var btnCancel = MakeBtn("Cancel", DialogResult.Cancel, false);
            // If validation fails, the handler returns early and the dialog stays open with the
            // offending field selected.
            btnOk.Click += (s, e) =>
            {
                if (!ValidateAndCapture()) return;
                Action       = ActionType.Applied;
                DialogResult = DialogResult.OK;
            };
            btnCancel.Click += (s, e) =>
            {
                Action       = ActionType.Cancelled;
                DialogResult = DialogResult.Cancel;
            };
            root.Controls.Add(new FlowLayoutPanel
            {
                Dock = DockStyle.Top,
                FlowDirection = FlowDirection.RightToLeft,
                AutoSize = true,
                Controls = { btnCancel, btnOk }
            }, 0, 12);
            // Enter and Esc click these buttons, so they go through the same handlers.
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            Controls.Add(root);

            // Each row is a label followed by the given controls, with one column for each.
            TableLayoutPanel FieldRow(string label, params Control[] fields)
            {
                var row = new TableLayoutPanel
                {
                    Dock = DockStyle.Top,
                    ColumnCount = fields.Length + 1,
                    AutoSize = true
                };
                row.Controls.Add(MakeFieldLabel(label));
                row.Controls.AddRange(fields);
                return row;
            }
        }

                /// <summary>
                /// Scales a pixel size by _scale, never returning less than the unscaled value.
                /// </summary>
                private int S(int px) => Math.Max(px, (int)Math.Round(px * _scale));

        private void UpdateMaskControlStates()
        {
            bool enabled = _chkMask.Checked;
            _radMaskBg.Enabled     = enabled;
            _radMaskFill.Enabled   = enabled;
            // The color button is usable only when masking is on and Solid Color is chosen.
            _btnMaskColor.Enabled  = enabled && _radMaskFill.Checked;
            _txtMaskBorder.Enabled = enabled;
        }

        private void PickMaskColor()
        {
            // The picker opens on the current color. On OK the choice is stored as an RGB color,
            // so an index-based color becomes a true color; Cancel keeps the old color.
            using (var dlg = new ColorDialog { FullOpen = true, Color = _pickedMaskColor.ColorValue })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    _pickedMaskColor = AcadColor.FromRgb(dlg.Color.R, dlg.Color.G, dlg.Color.B);
                    RefreshMaskColorButton();
                }
            }
        }

                                private void RefreshMaskColorButton()
        {
            var col = _pickedMaskColor.ColorValue;
            _btnMaskColor.BackColor = col;
                       // Text is white on colors whose HSL brightness is under 0.5, such as black
                       // at 0, and black otherwise.
                       bool dark = col.GetBrightness() < 0.5;
            _btnMaskColor.ForeColor = dark ? Color.White : Color.Black;
            _btnMaskColor.Text      = _pickedMaskColor.ToString();
        }

                /// <summary>
                /// Height and offset must parse as numbers in the current culture and be zero or
                /// more. On failure a warning is shown, the field is focused and selected, and
                /// nothing is captured.
                /// </summary>
                private bool ValidateAndCapture()
        {
            if (!double.TryParse(_txtHeight.Text.Trim(), out double h) || h < 0)
            {
                MessageBox.Show(this,
                    "Please enter a valid non-negative number for the text height.",
                    "Matchline Style",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                _txtHeight.Focus();
                _txtHeight.SelectAll();
                return false;
            }
            if (!double.TryParse(
                    _txtGap.Text.Trim(),
                    out double gap)
                || gap < 0)
            {
                MessageBox.Show(this,
                    "Please enter a valid non-negative number for the Label Offset.",
                    "Matchline Style",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                _txtGap.Focus();
                _txtGap.SelectAll();
                return false;
            }
            TextHeight = h;
            TextStyle  = (_cmbStyle.SelectedItem as string) ?? "Standard";
            // Prefix may end up empty; only the numeric fields are checked.
            Prefix     = _txtPrefix.Text.Trim();
            ViewWord   = _txtViewWord.Text.Trim();
            SheetWord  = _txtSheetWord.Text.Trim();
            LabelGap   = gap;

            MaskEnabled                = _chkMask.Checked;
            MaskUseDrawingBg           = _radMaskBg.Checked;
            MaskFillColor              = _pickedMaskColor;
            MatchlinesDisabled         = _chkDisableMatchlines.Checked;
            ExtendToVpEdge             = _chkExtendVpEdge.Checked;
            SaveAsDefault              = _chkSaveDefault.Checked;
            // A border factor that fails to parse or is below 1.0 is ignored and MaskBorderFactor
            // keeps its prior value, so entering 0.8 on the first capture leaves 1.2.
            if (double.TryParse(_txtMaskBorder.Text.Trim(), out var bf) && bf >= 1.0)
                MaskBorderFactor = bf;

            return true;
        }

                /// <summary>
                /// Uses the form's scaled font and a scaled top margin so the label lines up with
                /// the text boxes beside it.
                /// </summary>
                private Label MakeFieldLabel(string text)
        {
            return new Label
            {
                Text      = text,
                Font      = Font,
                AutoSize  = true,
                ForeColor = Color.FromArgb(60, 60, 60),
                Margin    = new Padding(0, S(6), 0, 0),
            };
        }

                /// <summary>
                /// Static, so its margin is not scaled.
                /// </summary>
                private static TextBox MakeFieldText(string initialValue)
        {
            return new TextBox
            {
                Text      = initialValue ?? "",
                Margin    = new Padding(0, 4, 0, 4),
            };
        }

                /// <summary>
                /// DialogResult stays None, so pressing the button runs only its click handler,
                /// which sets the form result; the font is scaled by _scale like the form font.
                /// </summary>
                private Button MakeBtn(string text, DialogResult result, bool bold = false)
        {
            return new Button
            {
                Text = text,
                DialogResult = DialogResult.None,   
                Size = new Size(S(100), S(26)),
                Margin = new Padding(S(3)),
                Font = new Font("Segoe UI",
                                (float)Math.Round(9f * _scale,
                                                  MidpointRounding.AwayFromZero),
                                bold ? FontStyle.Bold : FontStyle.Regular),
                FlatStyle = FlatStyle.System,
                UseVisualStyleBackColor = true
            };
        }
    }
}
