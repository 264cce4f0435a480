using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>
    /// The layout members the dialogs share: a fixed frame, OK/Cancel buttons, rows and labels.
    /// </summary>
    internal abstract partial class SheetAgentDialogBase
    {
        protected const int FormMargin = 12;
        protected const int Pad = 16;
        protected const int PadX = 16;
        protected const int Gap = 8;
        protected const int TextWidth = 360;
        internal const int ButtonRowZone = 56;
        internal const int InputLabelGap = 6;
        internal const int CartoonHeight = 120;

        /// <summary>Default OK button; closes with DialogResult.OK once placed in a row.</summary>
        protected readonly Button OkButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 90, Height = 28 };
        protected readonly Button BtnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 90, Height = 28 };
        protected Button BtnOK => OkButton;
        /// <summary>The host's UI font, for the small command-stage prompts.</summary>
        protected static readonly Font StageUiFont = SheetAgentStyle.Body;
        /// <summary>Carries the dialog font, for callers that size their own labels.</summary>
        protected readonly Label Label1 = new Label { Font = SystemFonts.MessageBoxFont };
        protected int LabelMaxWidth { get; set; } = 480;
        protected int ClientWidth => ClientSize.Width;

        private readonly List<Button> _accentButtons = new List<Button>();
        private FlowLayoutPanel _contentColumn;

        protected SheetAgentDialogBase(string title, int width = 0, int height = 0) : this()
        {
            Text = title ?? "";
            if (width > 0 && height > 0) ClientSize = new Size(width, height);
        }

        protected SheetAgentDialogBase(int width, int height) : this(null, width, height) { }

        /// <summary>The styled frame: ContentPanel over ActionsPanel.</summary>
        protected SheetAgentDialogBase(string title, Size size, bool resizable = false, string iconId = null)
            : this(title, size.Width, size.Height)
        {
            FormBorderStyle = resizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog;
            BackColor = C_Body;
            ContentPanel = new Panel { Dock = DockStyle.Fill, BackColor = C_Body };
            ActionsPanel = new Panel { Dock = DockStyle.Bottom, Height = S(ButtonRowZone + 8), BackColor = C_Panel };
            ContentPanel.SuspendLayout();
            Controls.Add(ContentPanel);
            Controls.Add(ActionsPanel);
        }

        protected static readonly Color C_Body = Color.FromArgb(245, 246, 248);
        protected static readonly Color C_Panel = Color.White;
        protected static readonly Color C_Primary = SheetAgentUi.Accent;

        protected Panel ContentPanel { get; }
        protected Panel ActionsPanel { get; }

        protected Color PrimaryColor() => C_Primary;

        /// <summary>Fits the client area to the content's preferred size, within the screen's working area.</summary>
        protected void AutoSizeToScreen()
        {
            var area = Screen.FromControl(this).WorkingArea;
            var want = Wanted(ContentPanel);
            int w = Math.Min(Math.Max(want.Width, MinimumSize.Width), area.Width);
            int h = Math.Min(want.Height + ActionsPanel.Height, area.Height - (Height - ClientSize.Height));
            ClientSize = new Size(w, h);
        }

        /// <summary>A plain (or scrolling) panel wants what its largest child wants, plus its padding.</summary>
        private static Size Wanted(Control c)
        {
            if (c.GetType() != typeof(Panel) || c.Controls.Count == 0) return c.GetPreferredSize(Size.Empty);
            var want = Size.Empty;
            foreach (Control child in c.Controls)
            {
                var p = Wanted(child);
                want = new Size(Math.Max(want.Width, p.Width + child.Margin.Horizontal), Math.Max(want.Height, p.Height + child.Margin.Vertical));
            }
            return want + new Size(c.Padding.Horizontal, c.Padding.Vertical);
        }

        private void InitFrame()
        {
            DpiAutoScale.ApplyUiFont(this);
            SheetAgentWindowStyle.ApplyDialog(this);
            CancelButton = BtnCancel;
        }

        /// <summary>A top-down column docked over the form, with OK and Cancel along its foot.</summary>
        protected FlowLayoutPanel SheetContentColumn
        {
            get
            {
                if (_contentColumn != null) return _contentColumn;
                _contentColumn = new FlowLayoutPanel
                {
                    Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown,
                    WrapContents = false, AutoScroll = true, Padding = new Padding(FormMargin)
                };
                var row = BuildOkCancelRow();
                Controls.Add(_contentColumn);
                Controls.Add(row);
                return _contentColumn;
            }
        }

        protected static int S(int px) => DP.Scale(px);

        protected int ScaleVertically(int px) => S(px);

        private Panel _body;

        /// <summary>The panel over the whole client area that holds placed content and buttons.</summary>
        protected Panel pnlButtons
        {
            get
            {
                if (_body == null) Controls.Add(_body = new Panel { Dock = DockStyle.Fill });
                return _body;
            }
        }

        protected void AddContent(Control content) => pnlButtons.Controls.Add(content);

        protected static Font SegoeUISemibold(float pixels) => new Font("Segoe UI Semibold", pixels, GraphicsUnit.Pixel);

        protected static Font Consolas(float pixels) => new Font("Consolas", pixels, GraphicsUnit.Pixel);

        /// <summary>A wrapping label in the font, put in the grid's cell and spanning the rest of its row.</summary>
        protected static Label TextCell(Font font, string text, TableLayoutPanel grid, int column, int row)
        {
            var cell = new Label { Text = text, Font = font, AutoSize = true, Dock = DockStyle.Fill };
            grid.Controls.Add(cell, column, row);
            grid.SetColumnSpan(cell, Math.Max(1, grid.ColumnCount - column));
            return cell;
        }

        // The absolutely placed layout: content from MarginLeft to MarginLeft + ContentRight, buttons on ButtonTop.
        protected const int MarginLeft = 20;
        protected const int RowIndent = 20;
        protected const int ContentRight = 380;
        protected const int ButtonTop = 296;
        protected const int ButtonW = 110;
        protected const int ButtonH = 34;

        /// <summary>The heading and subheading the dialog is about (its caption stays Text).</summary>
        protected string TitleText { get; set; }
        protected string Subtitle { get; set; }

        protected sealed class DialogTheme
        {
            public Color Surface = SystemColors.Control;
            public Color SurfaceAlt = SystemColors.Window;
            public Color TextPrimary = SystemColors.ControlText;
            public Color Danger = Color.FromArgb(196, 43, 28);
        }

        protected DialogTheme Theme { get; } = new DialogTheme();

        /// <summary>The form the placed controls go on.</summary>
        protected Form Dialog => this;

        private void Place(Control c)
        {
            Controls.Add(c);
            ClientSize = new Size(Math.Max(ClientSize.Width, MarginLeft * 2 + ContentRight), Math.Max(ClientSize.Height, ButtonTop + ButtonH + MarginLeft));
        }

        protected Label AddSectionLabel(int x, int y, string text)
        {
            var label = new Label { Text = text, Location = new Point(x, y), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            Place(label);
            return label;
        }

        /// <summary>A radio on row y with its description in grey beneath it.</summary>
        protected RadioButton AddRadioOption(int x, int y, int width, string text, bool isChecked, string description)
        {
            var radio = new RadioButton { Text = text, Checked = isChecked, Bounds = new Rectangle(x, y, width, 18) };
            Place(radio);
            Place(new Label { Text = description, Bounds = new Rectangle(x + 18, y + 17, width - 18, 14), ForeColor = SystemColors.GrayText });
            return radio;
        }

        protected Button AddActionButton(Rectangle bounds, string text, Font font)
        {
            var b = new Button { Text = text, Bounds = bounds, Font = font, FlatStyle = FlatStyle.Flat, BackColor = SheetAgentUi.Accent, ForeColor = Color.White };
            Place(b);
            return b;
        }

        protected Button AddOutlineButton(Rectangle bounds, string text, Font font)
        {
            var b = new Button { Text = text, Bounds = bounds, Font = font, FlatStyle = FlatStyle.Flat, ForeColor = SheetAgentUi.Accent };
            Place(b);
            return b;
        }

        protected void CloseModal(DialogResult result)
        {
            DialogResult = result;
            Close();
        }

        /// <summary>One full-width column whose rows have the given pixel heights.</summary>
        protected TableLayoutPanel NewRoot(int[] rowHeights)
        {
            var root = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = rowHeights.Length, Padding = new Padding(FormMargin, 0, FormMargin, 0) };
            root.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            foreach (int h in rowHeights) root.RowStyles.Add(new RowStyle(SizeType.Absolute, S(h)));
            Controls.Add(root);
            return root;
        }

        protected Control HeaderBand(string brand, string title)
        {
            var band = new Label { Dock = DockStyle.Fill, Text = brand + "  ·  " + title, TextAlign = ContentAlignment.MiddleLeft };
            band.Font = new Font(Font, FontStyle.Bold);
            return band;
        }

        protected Label ValueLabel(string text) => new Label { Dock = DockStyle.Fill, Text = text, TextAlign = ContentAlignment.MiddleLeft };

        protected Label FieldLabel(string text) => new Label { Dock = DockStyle.Fill, Text = text, TextAlign = ContentAlignment.BottomLeft, Font = new Font(Font, FontStyle.Bold) };

        /// <summary>The buttons right-aligned in the given order; the OK button becomes the AcceptButton.</summary>
        protected Control ButtonRow(params IButtonControl[] buttons)
        {
            var row = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, Height = ButtonRowZone, Padding = new Padding(0, Gap, FormMargin, 0) };
            for (int i = buttons.Length - 1; i >= 0; i--) row.Controls.Add((Control)buttons[i]);
            if (Array.IndexOf(buttons, OkButton) >= 0) AcceptButton = OkButton;
            return row;
        }

        /// <summary>The box filling a row, with a grey hint shown while it is empty.</summary>
        protected Control WatermarkedRow(TextBox box, string hint)
        {
            var row = new Panel { Dock = DockStyle.Fill };
            var cue = new Label { Text = hint, ForeColor = SystemColors.GrayText, AutoSize = true, Left = 3, Top = 3, BackColor = SystemColors.Window };
            cue.Click += (s, e) => box.Focus();
            box.TextChanged += (s, e) => cue.Visible = box.TextLength == 0;
            cue.Visible = box.TextLength == 0;
            box.Dock = DockStyle.Top;
            box.Controls.Add(cue);
            row.Controls.Add(box);
            return row;
        }

        /// <summary>Runs the work with a wait cursor and returns its result.</summary>
        protected T ShowWorking<T>(Func<T> work)
        {
            UseWaitCursor = true;
            Cursor.Current = Cursors.WaitCursor;
            try { return work(); }
            finally { UseWaitCursor = false; Cursor.Current = Cursors.Default; }
        }

        /// <summary>
        /// Shows the dialog modally, centred on the application window, under the given caption;
        /// marks shownOnce and returns true once it has been shown.
        /// </summary>
        public bool ShowInAppCenter(string caption, ref bool shownOnce)
        {
            Text = string.IsNullOrEmpty(Text) ? caption : Text;
            StartPosition = FormStartPosition.CenterScreen;
            ShowDialog();
            shownOnce = true;
            return true;
        }

        /// <summary>Raises the window above the application's other windows.</summary>
        protected void BringFront()
        {
            TopMost = true;
            Activate();
            TopMost = false;
        }

        /// <summary>Shows the dialog modally; true when it closed with OK.</summary>
        public bool ShowDialogOnMainThread() => ShowDialog() == DialogResult.OK;

        /// <summary>
        /// A right-aligned row of buttons wired to the three handlers in order; buttons marked true are the
        /// accent buttons that UpdateAccentButtons enables.
        /// </summary>
        internal Control MakeButtonRow(EventHandler first, EventHandler second, EventHandler third, params Tuple<string, bool, EventHandler>[] specs)
        {
            var handlers = new[] { first, second, third };
            var buttons = new IButtonControl[specs.Length];
            for (int i = 0; i < specs.Length; i++)
            {
                var b = new Button { Text = specs[i].Item1, Width = 90, Height = 28 };
                EventHandler h = specs[i].Item3 ?? (i < handlers.Length ? handlers[i] : null);
                if (h != null) b.Click += h;
                if (specs[i].Item2) _accentButtons.Add(b);
                buttons[i] = b;
            }
            var row = ButtonRow(buttons);
            row.Dock = DockStyle.Bottom;
            return row;
        }

        protected void UpdateAccentButtons(bool enabled)
        {
            foreach (var b in _accentButtons) b.Enabled = enabled;
        }

        /// <summary>An OK button that leaves closing to its click handler; already on the form (so it can be the ActiveControl) until the caller places it.</summary>
        protected Button MakeOkButton()
        {
            var b = new Button { Text = "OK", AutoSize = true, MinimumSize = new Size(90, 30), Anchor = AnchorStyles.Right };
            Controls.Add(b);
            return b;
        }

        private FlowLayoutPanel _rootPanel;
        private Label _titleStrip;

        /// <summary>The button bar along the foot of the form; buttons added first sit rightmost.</summary>
        protected FlowLayoutPanel RootPanel
        {
            get
            {
                if (_rootPanel == null) Controls.Add(_rootPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 44, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(Gap) });
                return _rootPanel;
            }
        }

        /// <summary>The heading strip across the top of the form, showing its caption.</summary>
        protected Label TitleStrip
        {
            get
            {
                if (_titleStrip == null) Controls.Add(_titleStrip = new Label { Dock = DockStyle.Top, Height = 32, Text = Text, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(Font, FontStyle.Bold), Padding = new Padding(Gap, 0, 0, 0) });
                return _titleStrip;
            }
        }

        protected void CloseDialog(DialogResult result) => CloseModal(result);

        /// <summary>The Drawing column's text for a referenced drawing's op.</summary>
        internal static string PcXrefSlotLabel(string op) => op ?? "";

        /// <summary>The banner rows over the form's content; returns the first row free for content (0: no banner shown).</summary>
        protected int AddSnappedBanner(Form form) => 0;

        /// <summary>The picked-up row over the form's content; returns the rows it takes (0: none shown).</summary>
        protected int AddPickedUpRow(Form form) => 0;

        protected Button _btnOk => OkButton;
        protected Button _btnCancel => BtnCancel;

        /// <summary>OK and Cancel along the foot of the form.</summary>
        protected Control BuildOkCancelRow()
        {
            var row = ButtonRow(OkButton, BtnCancel);
            row.Dock = DockStyle.Bottom;
            return row;
        }

        protected Button MakeButton(string text, int width, int height) => new Button { Text = text, Width = S(width), Height = S(height), UseVisualStyleBackColor = true };

        /// <summary>A button of the given width; the primary one is drawn in the accent colour.</summary>
        protected Button MakeButton(string text, bool primary, int width)
        {
            var b = MakeButton(text, width, DialogMetrics.ControlHeight + 10);
            if (primary) { b.BackColor = SheetAgentUi.Accent; b.ForeColor = Color.White; b.FlatStyle = FlatStyle.Flat; }
            return b;
        }

        /// <summary>A group box with its window already made, so it can defer work with BeginInvoke before the form shows.</summary>
        protected GroupBox MakeGroup(string title)
        {
            var group = new GroupBox { Text = title, Padding = new Padding(Gap) };
            group.CreateControl();
            return group;
        }

        protected TextBox MakeInput(string text) => new TextBox { Text = text, BorderStyle = BorderStyle.FixedSingle };

        protected Label MakeLabel(string text) => new Label { Text = text, AutoSize = true, Location = new Point(16, 34) };

        protected Label MakeMuted(string text) => new Label { Text = text, AutoSize = false, ForeColor = DialogMetrics.MutedInk };

        protected RadioButton MakeRadio(string text, bool isChecked) => new RadioButton { Text = text, Checked = isChecked, AutoSize = false };

        protected ComboBox MakeCombo() => new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        /// <summary>Shows the whole list when it drops, so no item hides behind a scroll bar.</summary>
        protected void PopOpenUp(object sender, EventArgs e)
        {
            var combo = (ComboBox)sender;
            combo.MaxDropDownItems = Math.Max(1, combo.Items.Count);
        }

        /// <summary>
        /// Puts the input on row y of the parent, after the label added just before it; gap is the
        /// space between the label and the input, which runs to the right edge.
        /// </summary>
        protected void FlowPair(Control parent, int y, int gap, Control input)
        {
            int i = parent.Controls.GetChildIndex(input);
            var label = parent.Controls[i - 1];
            label.Location = new Point(14, y + 3);
            input.SetBounds(label.Left + label.PreferredSize.Width + gap, y, 0, DialogMetrics.ControlHeight);
            input.Width = Math.Max(S(80), parent.ClientSize.Width - input.Left - 14);
            input.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
        }

        /// <summary>The host's dark palette on the form; children without colours of their own inherit it.</summary>
        protected void ApplyDarkTheme(Control root)
        {
            root.BackColor = SheetAgentUi.Surface;
            root.ForeColor = Color.Gainsboro;
        }

        /// <summary>A text box for a number; the caller places it and reads its text.</summary>
        protected TextBox NumericUpDown(string text) => new TextBox { Text = text, Width = 90, TextAlign = HorizontalAlignment.Right };

        protected static string UIValueString(double value) => value.ToString("0.###", CultureInfo.InvariantCulture);

        protected string FormatForSys(double value) => value.ToString("F2", CultureInfo.InvariantCulture);

        internal static int ComputeContentHeight(int contentBottom, int buttonRowZone) => contentBottom + FormMargin + buttonRowZone + 40;

        internal static string UnitSuffix(UnitSystem sys) => sys == UnitSystem.Metric ? "mm" : "in";

        /// <summary>Parses a number typed in the invariant or the current culture.</summary>
        internal static bool TryParseNumber(string text, out double value)
        {
            text = (text ?? "").Trim();
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                || double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }
    }
}
