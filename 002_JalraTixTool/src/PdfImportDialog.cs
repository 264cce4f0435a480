/*
 * Collects, in a modal dialog, the PDF file to import, which of its pages to use, and how to name
 * and scale the resulting sheets. Browsing calls the injected page-count probe, and that count
 * drives the OK button, range clamping and the live name preview. Every page-mode radio and page
 * text box routes through OnPageModeChanged, which uses _suppressPageRadio to keep its own radio
 * updates from re-entering. OnOk validates the inputs, copies them into the private-set
 * properties, sets Action to Applied and closes with DialogResult.OK. Callers should read the
 * Naming* and SelectedPages values only when Action is Applied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using JalraTix.i18n;

namespace JalraTix.Tool
{
 
    internal class PdfImportDialog : SheetAgentDialogBase
    {
        internal enum ActionType 
        { 
            Cancelled, 
            Applied 
        }

        /// <summary>
        /// Stays Cancelled unless OnOk passes every check, so the Cancel button and closing the
        /// window both report Cancelled.
        /// </summary>
        private ActionType _action = ActionType.Cancelled;
        private string _pdfPath;
        /// <summary>
        /// Written only by OnOk, as 1-based page numbers: a consecutive ascending run for All and
        /// Range, and the parsed Pick list filtered to 1.._pageCount.
        /// </summary>
        private List<int> _selectedPages = new List<int>();
        private string _namingTitle = "";
        private string _namingPrefix = "";
        private string _namingSeparator = ".";
        /// <summary>
        /// Stays 0 when the start box is empty or not a number, because int.TryParse writes 0 to
        /// its out value on failure.
        /// </summary>
        private int _namingStartNumber = 0;
        private string _namingStartText = "";
        private string _namingScale = "NTS";
        private bool _namingTitleCounter = false;
        public ActionType Action { get { return _action; } private set { _action = value; } }

        public string PdfPath { get { return _pdfPath; } private set { _pdfPath = value; } }

        public List<int> SelectedPages { get { return _selectedPages; } private set { _selectedPages = value; } }
        public string NamingTitle { get { return _namingTitle; } private set { _namingTitle = value; } }
        public string NamingPrefix { get { return _namingPrefix; } private set { _namingPrefix = value; } }
        public string NamingSeparator { get { return _namingSeparator; } private set { _namingSeparator = value; } }
        public int NamingStartNumber { get { return _namingStartNumber; } private set { _namingStartNumber = value; } }
        public string NamingStartText { get { return _namingStartText; } private set { _namingStartText = value; } }
        public string NamingScale { get { return _namingScale; } private set { _namingScale = value; } }
        public bool NamingTitleCounter { get { return _namingTitleCounter; } private set { _namingTitleCounter = value; } }
        public bool CapitalizeNames { get { return _capitalizeNames; }
            set { _capitalizeNames = value; }
        }

        /// <summary>
        /// Called with the full path of each browsed file. A result above 0 is taken as the page
        /// count, and 0 or less marks the file as unreadable.
        /// </summary>
        private readonly Func<string, int> _probe;
        private readonly string _initialDir;
        /// <summary>
        /// These values only seed the naming controls. BuildNamingSection reads them, so they must
        /// be set before BuildLayout runs.
        /// </summary>
        private readonly string _initTitle, _initPrefix, _initSep, _initStartText, _initScale;
        private readonly int _initStart;
        private readonly bool _initTitleCounter; 
        /// <summary>
        /// Remains 0 until a readable PDF is chosen. Until then the OK button stays disabled, range
        /// clamping is skipped and the preview has no "more" part.
        /// </summary>
        private int _pageCount;

        
        private TextBox _txtDoc;
        private Label _lblPages;
        private RadioButton _radAll, _radRange, _radPick;
        private TextBox _txtStart, _txtEnd, _txtPick;
        private TextBox _txtTitle, _txtNamePrefix, _txtNameSep;
        private TextBox _txtNameStart;
        private CheckBox _chkTitleCounter;
        private CheckBox _chkCapitalize;
        /// <summary>
        /// The true default is replaced in BuildNamingSection by a value taken from the initial
        /// title and prefix.
        /// </summary>
        private bool _capitalizeNames = true;
        private ComboBox _cmbScale;
        private TextBox _txtScaleManual;
        private Label _lblNamePreview;
        private Button _btnOk;
        /// <summary>
        /// Stays true while OnPageModeChanged sets the three radios' Checked flags, so the
        /// CheckedChanged and TextChanged handlers those writes raise do not call back into it.
        /// </summary>
        private bool _suppressPageRadio;

        [System.Runtime.InteropServices.DllImport("user32.dll",
            CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool IsZoomed(IntPtr hWnd);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Null initial strings become defaults before BuildLayout runs, because building the
        /// controls reads these fields.
        /// </summary>
        public PdfImportDialog(Func<string, int> probePageCount,
                       string initialDir = null,
                       string initTitle = "",
                       string initPrefix = "",
                       string initSeparator = ".",
                       int initStartNumber = 0,
                       string initScale = "NTS",
                       string initStartText = "",
                       bool initTitleCounter = false)
            : base(T.Lit("titlePdfImport"))
        {
            _probe = probePageCount;
            _initialDir = initialDir ?? "";
            _initTitle = initTitle ?? "";
            _initPrefix = initPrefix ?? "";
            // An empty or null separator falls back to ".", so the preview always has a separator
            // to show.
            _initSep = string.IsNullOrEmpty(initSeparator) ? "." : initSeparator;
            _initStart = initStartNumber;
            _initStartText = initStartText ?? "";
            _initScale = initScale ?? "NTS";
            _initTitleCounter = initTitleCounter;
            BuildLayout();
        }


        /// <summary>
        /// Creates the groups in a fixed order and places controls inside each Resize handler, so
        /// positions take effect once a group gets its size. The last three calls bring the radios,
        /// preview label and manual-scale box into step with the initial values.
        /// </summary>
        private void BuildLayout()
        {
            ClientSize = new Size(740, 845);
            MinimumSize = new Size(720, 825);
            StartPosition = FormStartPosition.CenterParent;

            var gDoc = MakeGroup(T.Lit("pdfSource"));
            _txtDoc = new TextBox { BorderStyle = BorderStyle.FixedSingle, ReadOnly = true };
            _txtDoc.ForeColor = Color.FromArgb(15, 23, 42);
            var btnBrowse = MakeButton(T.Lit("btnBrowse"), false, 88);
            btnBrowse.Click += (s, e) => OnBrowse();
            _lblPages = new Label { Text = T.Lit("noPdfSelected"), AutoSize = false };
            gDoc.Controls.Add(_txtDoc);
            gDoc.Controls.Add(btnBrowse);
            gDoc.Controls.Add(_lblPages);
            gDoc.Resize += (s, e) =>
            {
                // Example: a group 708 px wide gives ij = 676, a path box 576 px wide, and a
                // Browse button at x = 604 that ends 16 px before the right edge.
                int ij = gDoc.ClientSize.Width - 32;
                _txtDoc.SetBounds(16, 34, ij - (88 + 12), 32);
                btnBrowse.SetBounds(16 + ij - (88 + 12) + 12, 33, 88, DialogMetrics.ControlHeight + 2);
                _lblPages.SetBounds(16, 72, ij, 20);
            };

            var gMode = MakeGroup(T.Lit("selectPages"));
            _radAll = MakeRadio(T.Lit("all"), true);
            _radRange = MakeRadio(T.Lit("rangeLabel"), false);
            _radPick = MakeRadio(T.Lit("specificPages"), false);
            var lblTo = new Label { Text = T.Lit("to"), AutoSize = true };
            _txtStart = new TextBox { Text = "1", BorderStyle = BorderStyle.FixedSingle,
                TextAlign = HorizontalAlignment.Center };
            _txtEnd = new TextBox { Text = "1", BorderStyle = BorderStyle.FixedSingle,
                TextAlign = HorizontalAlignment.Center };
            _txtPick = new TextBox { Text = "", BorderStyle = BorderStyle.FixedSingle };
            gMode.Controls.Add(_radAll);
            gMode.Controls.Add(_radRange); gMode.Controls.Add(_txtStart);
            gMode.Controls.Add(lblTo); gMode.Controls.Add(_txtEnd);
            gMode.Controls.Add(_radPick); gMode.Controls.Add(_txtPick);
            gMode.Resize += (s, e) =>
            {
                _radAll.SetBounds(16, 32, 240, 24);
                _radRange.SetBounds(16, 60, 168, 24);
                _txtStart.SetBounds(186, 58, 54, DialogMetrics.ControlHeight + 2);
                lblTo.SetBounds(250, 65, 18, 20);
                _txtEnd.SetBounds(270, 58, 54, DialogMetrics.ControlHeight + 2);
                _radPick.SetBounds(16, 90, 168, 24);
                _txtPick.SetBounds(186, 88, gMode.ClientSize.Width - 32 - 170, DialogMetrics.ControlHeight + 2);
            };
            // The All radio reacts only when it becomes checked, and is guarded like the other
            // radios.
            _radAll.CheckedChanged += (s, e) =>
            {
                if (!_suppressPageRadio && _radAll.Checked) OnPageModeChanged(_radAll);
            };
            _radRange.CheckedChanged += OnRangeRadioChanged;
            _radPick.CheckedChanged += OnPickRadioChanged;
            _txtStart.TextChanged += OnStartTextChanged;
            _txtEnd.TextChanged += OnEndTextChanged;
            _txtPick.TextChanged += OnPickTextChanged;
            var gName = MakeGroup(T.Lit("namingSettings"));
            gName.MinimumSize = new Size(0, 230);
            // BuildNamingSection must run before the block below, because it creates
            // _lblNamePreview and _chkTitleCounter, which that block uses.
            gName.Controls.Add(BuildNamingSection());
            {
                Control host = gName;
                // Sets the group's height to the lowest non-GroupBox child bottom plus 8, never
                // less than 54. For example, a child ending at 212 gives 220.
                Action fitHost = () =>
                {
                    host.PerformLayout();
                    int ch = 54;
                    foreach (Control c in host.Controls)
                    {
                        if (c is GroupBox) continue;
                        ch = Math.Max(ch, c.Bottom + 8);
                    }
                    host.MinimumSize = new Size(0, ch);
                    host.ClientSize = new Size(host.ClientSize.Width, ch);
                };
                // Adding the label here moves it out of the naming panel, because a WinForms
                // control has only one parent.
                host.Controls.Add(_lblNamePreview);
                // BeginInvoke puts the refit off until the current resize has finished, since
                // fitHost itself changes the group's size.
                host.Resize += (s, e) => host.BeginInvoke(fitHost);
                _lblNamePreview.AutoSize = false;
                _lblNamePreview.AutoEllipsis = true;
                _lblNamePreview.MaximumSize = new System.Drawing.Size(0, 20);
                fitHost();
                _chkTitleCounter.CheckedChanged += (s, e) => fitHost();
            }

            var gInfo = MakeGroup(T.Lit("groupOptions"));
            gInfo.MinimumSize = new Size(0, 180);
            var lblScale = MakeLabel(T.Lit("labelViewScale"));
            _cmbScale = MakeCombo();
            // The manual entry must stay last: OnScaleChanged and OnOk recognize it by index
            // Items.Count - 1.
            _cmbScale.Items.AddRange(new object[] { "NTS", "1/1", "1/2", "1/5", "1/10", "1/20", "1/50", "1/100", "1/200", T.Lit("scaleManual") });
            _cmbScale.SelectedIndex = 0;
            _cmbScale.DropDown += PopOpenUp;
            _txtScaleManual = MakeInput("");
            _txtScaleManual.Enabled = false;
            _cmbScale.SelectedIndexChanged += OnScaleChanged;
            var lblScaleHint = MakeMuted(T.Lit("scaleHelpShort")); lblScaleHint.SetBounds(54, 64, 440, 18);
            var lblLegend = MakeMuted(T.Lit("scaleHintLegend")); lblLegend.SetBounds(54, 84, 440, 18);
            gInfo.Controls.Add(lblScale); gInfo.Controls.Add(_cmbScale);
            gInfo.Controls.Add(_txtScaleManual); gInfo.Controls.Add(lblScaleHint);
            {
                Control host = gInfo;
                Action fitHost = () =>
                {
                    host.PerformLayout();

                    int ch = 54;
                    foreach (Control c in host.Controls)
                    {
                        if (c is GroupBox) continue;
                        ch = Math.Max(ch, c.Bottom + 8);
                    }
                    host.MinimumSize = new Size(0, ch);
                    host.ClientSize = new Size(host.ClientSize.Width, ch);
                };
                host.Resize += (s, e) => host.BeginInvoke(fitHost);
                host.Controls.Add(lblLegend);
                fitHost();
                _cmbScale.AutoSize = false;
                _cmbScale.MaximumSize = new System.Drawing.Size(0, 24);
            }
            gInfo.Resize += (s, e) =>
            {
                _cmbScale.SetBounds(120, 30, 180, DialogMetrics.ControlHeight);
                _txtScaleManual.SetBounds(311, 30, 120, DialogMetrics.ControlHeight);
            };

            var gPreview = MakeGroup(T.Lit("groupPreview")); gPreview.MinimumSize = new Size(0, 170);
            var lblPrev = MakeMuted(T.Lit("previewNote"));
            gPreview.Controls.Add(lblPrev);
            {
                Control host = gPreview;
                Action fitHost = () =>
                {
                    host.PerformLayout();
                    int ch = 54;
                    foreach (Control c in host.Controls)
                    {
                        if (c is GroupBox) continue;
                        ch = Math.Max(ch, c.Bottom + 8);
                    }
                    host.MinimumSize = new Size(0, ch);
                    host.ClientSize = new Size(host.ClientSize.Width, ch);
                };
                host.Resize += (s, e) => host.BeginInvoke(fitHost);
                fitHost();
            }

            var btnOk = MakeButton(T.Lit("btnStartConvert"), true, 150);
            _btnOk=btnOk;
            btnOk.Enabled = false;    
            btnOk.Click += (s, e) => OnOk();
            var btnCancel = MakeButton(T.Lit("btnCancel"), false, 98);
            btnCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
            var actions = new Panel();
            btnOk.Left = 54;
            btnCancel.Left = 484;
            actions.Controls.Add(btnOk);
            actions.Controls.Add(btnCancel);
            actions.Resize += (s, e) =>
            {
                // Example: a panel 676 px wide gives cancelLeft 496 and okLeft 312. OK then ends
                // at 488, so Cancel goes to max(504, 496) = 504.
                int cancelLeft = actions.ClientSize.Width - 84 - 96;
                int okLeft = cancelLeft - 8 - 176;
                btnOk.SetBounds(Math.Max(0, okLeft), 13, 176, 46);
                btnCancel.SetBounds(Math.Max(btnOk.Right + 16, actions.ClientSize.Width - 84 - 96),
                                    19, 96, 34);
            };
            Controls.AddRange(new Control[] { actions, gDoc, gMode, gName, gInfo, gPreview });
            // Stacks the groups top to bottom with 12 px gaps and fixes the window's minimum
            // height at the actions panel's bottom plus 16 plus the frame height. It also resets
            // OK from _pageCount and reapplies the theme on every call.
            Action layout = () =>
            {
                int ij = ClientSize.Width - 32;
                gDoc.SetBounds(16, 16, ij, 108);
                gMode.SetBounds(16, gDoc.Bottom + 12, ij, 144);
                gName.SetBounds(16, gMode.Bottom + 12, ij, Math.Max(gName.MinimumSize.Height, 230));
                gInfo.SetBounds(16, gName.Bottom + 12, ij, gInfo.MinimumSize.Height);
                gPreview.SetBounds(16, gInfo.Bottom + 12, ij, gPreview.MinimumSize.Height);
                actions.SetBounds(16, gPreview.Bottom + 12, ij, 72);
                MinimumSize = new Size(720, actions.Bottom + 16 + Height - ClientSize.Height);
                MaximumSize = Size.Empty;
                _btnOk.Enabled = _pageCount > 0;
                ApplyDarkTheme(this);
            };
            Resize += (s, e) => layout();
            // Runs after Shown so the first layout uses the real client size.
            Shown += (s, e) => BeginInvoke(layout);

            AcceptButton = btnOk; CancelButton = btnCancel;
            // Starts in All mode with the range and pick boxes disabled.
            OnPageModeChanged(_radAll);
            UpdateNamingPreview();
            OnScaleChanged(_cmbScale, EventArgs.Empty);
        }

        /// <summary>
        /// Lays out the title, prefix, separator and start-number rows at the y offsets in rows.
        /// Typing in any of these boxes, or toggling capitalization, refreshes the preview.
        /// </summary>
        private Control BuildNamingSection()
        {
            var root = new Panel { Dock = DockStyle.Fill };
            var rows = new[] { 30, 50, 84, 122, 158, 188 };
            root.Controls.Add(NameLbl(T.Lit("docTitle") + ":"));
            _txtTitle = MakeInput(_initTitle);
            root.Controls.Add(_txtTitle);
            root.Controls.Add(NameLbl(T.Lit("namePrefix") + ":"));
            _txtNamePrefix = MakeInput(_initPrefix);
            root.Controls.Add(_txtNamePrefix);
            root.Controls.Add(NameLbl(T.Lit("nameSeparator") + ":"));
            _txtNameSep = MakeInput(_initSep);
            root.Controls.Add(_txtNameSep);
            root.Controls.Add(NameLbl(T.Lit("startNumber") + ":"));
            // A start number of 0 or below shows as an empty box rather than "0".
            _txtNameStart = MakeInput(_initStart > 0 ? _initStart.ToString() : "");
            root.Controls.Add(_txtNameStart);
            root.Controls.Add(NameHint(T.Lit("startNumberHint")));
            _chkTitleCounter = new CheckBox
            {
                Text = T.Lit("titleCounterAlways"),
                AutoSize = true,
                Checked = _initTitleCounter,
            };
            _chkCapitalize = new System.Windows.Forms.CheckBox
            {
                Text = T.Lit("capitalizeNames"),
                Checked = _capitalizeNames,
                AutoSize = true,
            };
            _chkCapitalize.CheckedChanged += (s, e) =>
            {
                _capitalizeNames = _chkCapitalize.Checked;
                UpdateNamingPreview();
            };
            root.Controls.Add(_chkCapitalize);
            _lblNamePreview = new Label { AutoSize = false };
            root.Controls.Add(_lblNamePreview);

            _txtTitle.TextChanged += (s, e) => UpdateNamingPreview();
            root.Controls.Add(_chkTitleCounter);
            _txtNamePrefix.TextChanged += (s, e) => UpdateNamingPreview();
            _txtNameSep.TextChanged += (s, e) => UpdateNamingPreview();
            _txtNameStart.TextChanged += (s, e) => UpdateNamingPreview();

            FlowPair(root, rows[0], 36, _txtTitle);
            FlowPair(root, rows[1], 100, _txtNamePrefix);
            FlowPair(root, rows[2], 56, _txtNameSep);
            FlowPair(root, rows[3], 70, _txtNameStart);
            _chkTitleCounter.SetBounds(14, rows[4] + 10, 460, 24);
            // The box is checked only if both the initial title and prefix already equal their
            // upper-invariant forms. Empty strings count as uppercase, so the defaults check it.
            _capitalizeNames = _initTitle == (_initTitle ?? "").ToUpperInvariant()
                            && _initPrefix == (_initPrefix ?? "").ToUpperInvariant();
            _chkCapitalize.Checked = _capitalizeNames;
            return root;
        }

        private static Label NameLbl(string text)
        {
            return new Label { Text = text, AutoSize = true, BackColor = Color.Transparent };
        }
        private static Label NameHint(string text)
        {
            return new Label { Text = text, AutoSize = false, ForeColor = DialogMetrics.MutedInk };
        }

        /// <summary>
        /// Works out n, the page count the current mode would import, then builds the name of the
        /// first page. For example, a range of 3 to 7 gives n = 5, and 7 to 3 gives 0. In Range
        /// mode with unparsable bounds, the pick branch is skipped, so n stays _pageCount.
        /// </summary>
        private void UpdateNamingPreview()
        {
            int n = _pageCount;
            if (_radRange.Checked && int.TryParse(_txtStart.Text, out int a)
                && int.TryParse(_txtEnd.Text, out int b)) n = Math.Max(0, b - a + 1);
            else if (_radPick.Checked) n = PdfImportText.ParsePages(_txtPick.Text).Count(p => p >= 1 && p <= _pageCount);

            string prefix = _txtNamePrefix.Text.Trim();
            string sep = _txtNameSep.Text;

            int start = 0;
            // A failed parse leaves start at 0.
            int.TryParse(_txtNameStart.Text.Trim(), out start);

            string preview = PdfImportText.NameForPage(1, PdfImportText.BuildPattern(
                _txtTitle.Text, prefix, sep, start,
                _capitalizeNames));
            bool titleFallback = string.IsNullOrWhiteSpace(PdfImportText.CleanTitle(_txtTitle.Text));
            // The counter suffix is added only for a multi-page PDF, only when more than one page
            // is selected or the counter box is checked, and only when the cleaned title is not
            // blank.
            if (_pageCount > 1 && (n > 1 || _chkTitleCounter.Checked) && !titleFallback)
            {
                preview += PdfImportText.CounterSuffix(1, _capitalizeNames);  
            }

            _lblNamePreview.Text = "→ " + T.Lit("namePreview").Fmt(preview)
                + (_pageCount > 1 ? T.Lit("namePreviewMore").Fmt(n) : "");
        }

      
        /// <summary>
        /// Uses _initialDir only if that folder exists. After a file is picked, it resets the range
        /// to 1.._pageCount, clears the pick list and returns to All mode.
        /// </summary>
        private void OnBrowse()
        {
            using (var dlg = new OpenFileDialog
            {
                Filter = "PDF (*.pdf)|*.pdf|All Files (*.*)|*.*",
                Title = T.Lit("selectPdfSource"),
                InitialDirectory = Directory.Exists(_initialDir)
                                    ? _initialDir
                                    : ""
            })
            {
                if (dlg.ShowDialog() != DialogResult.OK) return;

                _pdfPath = dlg.FileName;
                _txtDoc.Text = _pdfPath;
                _pageCount = _probe(_pdfPath);
                // An unreadable file shows a red message and leaves _pageCount at 0 or below,
                // which keeps OK disabled.
                _lblPages.Text = _pageCount > 0 ? T.Lit("pdfPageCountFound").Fmt(_pageCount) : T.Lit("pdfUnreadable");
                _lblPages.ForeColor = _pageCount > 0 ? Color.DimGray : Color.Firebrick;

                _radAll.Text = T.Lit("pdfAllPages").Fmt(_pageCount);

                _txtStart.Text = "1";
                // Example: a 12-page PDF sets the range to 1 and 12. These writes can raise the
                // end-box and pick-box handlers, which switch the mode to Range or Pick, so the
                // OnPageModeChanged(_radAll) call below must come last.
                _txtEnd.Text = _pageCount > 0 ? _pageCount.ToString() : "1";
                _txtPick.Text = "";

                UpdateNamingPreview();
                UpdateOkEnabled();   

                OnPageModeChanged(_radAll);
            }
        }

        /// <summary>
        /// The single place that sets the radios and enables the inputs for a mode. The finally
        /// block clears the suppress flag even if the preview update throws.
        /// </summary>
        private void OnPageModeChanged(RadioButton chosen)
        {
            _suppressPageRadio = true;
            bool all = chosen == _radAll, range = chosen == _radRange, pick = chosen == _radPick;
            try
            {
                _radAll.Checked = all;
                _radRange.Checked = range;
                _radPick.Checked = pick;

                _txtStart.Enabled = _txtEnd.Enabled = range;
                _txtPick.Enabled = pick;
                UpdateNamingPreview();
            }
            finally
            {
                _suppressPageRadio = false;
            }

            // On entering Pick mode with nothing parseable in the box, focus goes to the box and
            // its text is selected. The text handler is detached meanwhile, so any TextChanged
            // raised then does not re-enter this method.
            if (!all && pick && _pageCount > 0 && PdfImportText.ParsePages(_txtPick.Text).Count == 0)
            {
                
                _txtPick.TextChanged -= OnPickTextChanged;
                _txtPick.Focus();
                _txtPick.SelectAll();
                _txtPick.TextChanged += OnPickTextChanged;
            }
        }

        private void UpdateOkEnabled()
        {
            _btnOk.Enabled = _pageCount > 0;
        }

        /// <summary>
        /// Checks run in order: readable PDF, page selection, naming, scale, then the length limit.
        /// Each failure shows a warning and returns with the dialog still open and Action still
        /// Cancelled.
        /// </summary>
        private void OnOk()
        {
            if (_pageCount <= 0)
            {
                Warn(T.Lit("pdfUnreadable"));
                return;
            }

            if (_radAll.Checked)
            {
                _selectedPages = Enumerable.Range(1, _pageCount).ToList();
            }
            else if (_radRange.Checked)
            {
                // Accepts only 1 ≤ a ≤ b ≤ _pageCount. With 10 pages, 4 to 12 is rejected and 4 to
                // 9 yields 6 pages.
                if (!int.TryParse(_txtStart.Text, out int a) || !int.TryParse(_txtEnd.Text, out int b)
                    || a < 1 || b < a || b > _pageCount)
                {
                    Warn(T.Lit("pdfRange").Fmt(_pageCount));
                    _txtStart.Focus();
                    return;
                }
                _selectedPages = Enumerable.Range(a, b - a + 1).ToList();
            }
            else
            {
                // Out-of-range numbers are dropped without a warning. For example, "2, 15" on a
                // 10-page PDF keeps only page 2, and the warning appears only when nothing is
                // left.
                _selectedPages = PdfImportText.ParsePages(_txtPick.Text)
                    .Where(p => p >= 1 && p <= _pageCount).ToList();
                if (_selectedPages.Count == 0)
                {
                    Warn(T.Lit("pdfNoValidPage").Fmt(_pageCount));
                    _txtPick.Focus();
                    return;
                }
            }

            _namingTitle = _txtTitle.Text.Trim();
            _namingPrefix = _txtNamePrefix.Text.Trim();
            _namingSeparator = _txtNameSep.Text;
            int start = 0;
            // The parsed number and the trimmed raw text are both kept. For example, "007" gives
            // NamingStartNumber 7 and NamingStartText "007".
            int.TryParse(_txtNameStart.Text.Trim(), out start);
            _namingStartNumber = start;
            NamingStartText = _txtNameStart.Text.Trim();
            // With the last item chosen, an empty manual box falls back to the localized default
            // scale text.
            if (_cmbScale.SelectedIndex == _cmbScale.Items.Count - 1)
            {
                string manual = _txtScaleManual.Text.Trim();
                _namingScale = string.IsNullOrWhiteSpace(manual)
                      ? T.Lit("manualScaleDefault")
                      : manual;
            }
            else
            {
                _namingScale = _cmbScale.SelectedItem as string
                      ?? T.Lit("anyText");
            }
            // Stops when the CounterSuffix(1, …) string is longer than 250 characters, and shows
            // its shortened form and its length in a warning.
            if (PdfImportText.CounterSuffix(1, _capitalizeNames).Length > 250)
            {

                string title = T.Lit("errTitle");
                string line1 = T.Lit("pdfNamesTooLong").Fmt(
                    PdfImportText.Shorten(PdfImportText.CounterSuffix(1, _capitalizeNames)));
                // With width 261, DescribeNameLength prints lengths up to 261 as a bare number and
                // adds the "over 250 chars" wording only above that.
                var limit = new NameLengthLimit { width = 261, baseVal = 250 };
                MessageBox.Show(
                    this,
                    line1
                    + PdfImportDialog.DescribeNameLength(PdfImportText.CounterSuffix(1, _capitalizeNames).Length, 
                        ref limit) + "\n\n" +
                    T.Lit("pdfNamesTooLongHint"),
                    title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
           
            // The title-counter flag is saved only on success, just before Action becomes Applied.
            NamingTitleCounter = _chkTitleCounter.Checked;
            _action = ActionType.Applied;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Warn(string msg)
        {
            MessageBox.Show(this, msg, T.Lit("confirmTitle"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

     
        private void OnRangeRadioChanged(object s, EventArgs e)
        {
            if (!_suppressPageRadio && _radRange.Checked) OnPageModeChanged(_radRange);
        }

        /// <summary>
        /// Once a PDF is loaded, a numeric start below 1 is reset to "1". That write raises this
        /// handler again, finds 1 and stops. Non-numeric text is left as typed.
        /// </summary>
        private void OnStartTextChanged(object s, EventArgs e)
        {
            
            if (_pageCount > 0 && int.TryParse(_txtStart.Text, out int a) && a < 1)
                _txtStart.Text = "1";
        }

        /// <summary>
        /// Clamps a numeric end into 1.._pageCount; on 10 pages, "15" becomes "10". Any numeric end
        /// also switches the mode to Range, which typing in the start box does not do.
        /// </summary>
        private void OnEndTextChanged(object s, EventArgs e)
        {
          
            if (_pageCount > 0 && int.TryParse(_txtEnd.Text, out int b))
            {
                if (b < 1) _txtEnd.Text = "1";
                else if (b > _pageCount) _txtEnd.Text = _pageCount.ToString();
            }
            if (!_suppressPageRadio && int.TryParse(_txtEnd.Text, out int _)) OnPageModeChanged(_radRange);
        }

        private void OnPickRadioChanged(object s, EventArgs e)
        {
            if (!_suppressPageRadio && _radPick.Checked) OnPageModeChanged(_radPick);
        }

        /// <summary>
        /// Any edit to the pick box outside a mode switch selects Pick mode.
        /// </summary>
        private void OnPickTextChanged(object s, EventArgs e)
        {
            if (!_suppressPageRadio) OnPageModeChanged(_radPick);
        }

        /// <summary>
        /// The manual box is enabled, and takes focus, only when the last combo item is selected.
        /// </summary>
        private void OnScaleChanged(object s, EventArgs e)
        {
            bool manual = _cmbScale.SelectedIndex == _cmbScale.Items.Count - 1;
            _txtScaleManual.Enabled = manual;
            if (manual) _txtScaleManual.Focus();
        }

        /// <summary>
        /// Holds the two limits DescribeNameLength reads: the largest length printed as a bare
        /// number, and the figure quoted in the "over" message.
        /// </summary>
        private struct NameLengthLimit
        {
            public int width, baseVal;
        }

        /// <summary>
        /// Example with width 261 and baseVal 250: k = 255 returns "255", and k = 300 returns "300
        /// " followed by the localized "over" text, "250", and the localized word for characters.
        /// </summary>
        private static string DescribeNameLength(int k, ref NameLengthLimit a)
        {
            return k <= a.width
                ? k.ToString()
                : k + " " + T.Lit("pdfNamesTooLongOver") + a.baseVal + " " + T.Lit("chars");
        }
    }
}
