/*
 * Builds a modal dialog that gathers the label source, two viewport titles, a capitalize choice
 * and a station layout, then reports them through read-only properties. The constructor stores the
 * caller's current settings and builds three sections: source, titles and stations.
 * UpdateStationEnabled and UpdateExampleHighlight keep the format radios and the two preview
 * panels in step with the stations box and the Select radio. Control state becomes property values
 * only in Capture, which runs when APPLY or PICK is pressed. The caller reads Action to decide
 * whether to apply, perform a pick and reopen, or stop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DColor = System.Drawing.Color;
using DPoint = System.Drawing.Point;
using DSize = System.Drawing.Size;

namespace JalraTix.Tool
{
    /// <summary>
    /// One dialog for both the duplicated-plan sheet (<c>MvVp2</c>/<c>SetPlanViewTitles</c>)
    /// and the copied support-viewport label (<c>MvVp</c>/<c>SetMoveVpLabel</c>).
    /// It holds the label source, the first and second VP names, the station
    /// presence and layout format, capitalization of typed viewport titles, and
    /// the title-block pick action.
    ///
    /// The caller supplies the context
    ///   -> isPlanDup            : Label vs Title section name
    ///   -> supportsStations     : show the STATIONS + STACKED/INLINE controls
    ///
    /// The dialog *reports* what the user asked for via the properties below;
    /// the CALLER does the pick and re-opens it with the outcome, so no AutoCAD
    /// objects live on the dialog. That keeps it re-showable.
    /// </summary>
    internal class MvVpLabelDialog : SheetAgentDialogBase
    {
        /// <summary>
        /// Action starts as Cancelled, the first member, so closing the window without pressing a
        /// button also reports Cancelled.
        /// </summary>
        internal enum ActionType       { Cancelled, Applied, PickRequested }
        /// <summary>
        /// Capture reports Auto whenever the Select radio is absent or unchecked.
        /// </summary>
        internal enum LabelSource      { Auto, Select }
        /// <summary>
        /// Capture reports None whenever stations are off or Select is chosen, and never while
        /// stations are included.
        /// </summary>
        internal enum StationFormatChoice { None, Stacked, Inline }

        public ActionType Action { get; private set; }
        /// <summary>
        /// Source through Vp2Title are written only by Capture, so after CANCEL they keep their
        /// defaults: Auto, false, None and null titles.
        /// </summary>
        public LabelSource Source { get; private set; }
        public bool IncludeStations { get; private set; }
        public StationFormatChoice StationFormat { get; private set; }
        public string Vp1Title { get; private set; }   // "" -> caller's default
        public string Vp2Title { get; private set; }   // "" -> caller's default
        /// <summary>
        /// The getter reads the field rather than the checkbox; the checkbox's CheckedChanged
        /// handler keeps the field current as the user clicks, so no Capture is needed.
        /// </summary>
        public bool CapitalizeNames
        {
            [System.Runtime.CompilerServices.MethodImpl(
                 System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _capitalizeNames;
            set
            {
                _capitalizeNames = value;
                // The null check covers a set before the checkbox exists; once it is built,
                // setting Checked fires CheckedChanged, which writes the same value back to the
                // field.
                if (_chkCapitalize != null) _chkCapitalize.Checked = value;
            }
        }

        /// <summary>
        /// Context flags fixed at construction: _isPlanDup picks the window title and the radio
        /// wording, and _supportsStations decides whether the stations section is visible.
        /// </summary>
        private readonly bool _isPlanDup, _supportsStations;
        /// <summary>
        /// The _init fields hold the caller's current settings and are read only while BuildLayout
        /// sets the controls' starting state.
        /// </summary>
        private readonly LabelSource _initSource;
        private readonly bool _initIncludeStations;
        private readonly StationFormatChoice _initStationFormat;
        private readonly string _initVp1, _initVp2;
        /// <summary>
        /// Example text handed to both preview panels; the constructor turns null into an empty
        /// string.
        /// </summary>
        private readonly string _exampleStationRange;
        private readonly string _exampleScale;
        /// <summary>
        /// Stays null when Select is not allowed; UpdateExampleHighlight and Capture check for null
        /// and then treat the source as Auto.
        /// </summary>
        private RadioButton _radSelect;
        /// <summary>
        /// Created in BuildLayout and placed in the actions row; its click captures the current
        /// state and requests a pick.
        /// </summary>
        private Button      _btnPickBlock;
        private readonly bool _allowSelect;   // hard off-switch for the Select source

        /// <summary>
        /// Read by Capture and UpdateExampleHighlight; all of these controls are created inside
        /// BuildLayout.
        /// </summary>
        private CheckBox _chkStations;
        private RadioButton _radStacked, _radInline;
        private TextBox _txtVp1, _txtVp2;
        private CheckBox _chkCapitalize;
        /// <summary>
        /// Starts true, so the checkbox is first shown checked unless a caller sets CapitalizeNames
        /// after construction.
        /// </summary>
        private bool _capitalizeNames = true;
        /// <summary>
        /// One preview per station format; UpdateExampleHighlight enables them and highlights the
        /// chosen one.
        /// </summary>
        private VpLabelCartoonPanel _stackedCartoonPanel, _inlineCartoonPanel;

        /// <summary>
        /// Stores the caller's current settings, turning null strings into empty ones, and then
        /// builds every control. The window title depends on isPlanDup, and the size starts empty
        /// and is fitted on Load.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MvVpLabelDialog(bool isPlanDup, bool supportsStations,
                               LabelSource currentSource,
                               bool currentIncludeStations,
                               StationFormatChoice currentStationFormat,
                               string currentVp1Title, string currentVp2Title,
                               string exampleStationRange, string exampleScale,
                               bool allowSelect = true)
            : base(isPlanDup ? "SET Plan VIEW TITLE" : "SET VIEWPORT LABELS",
                   DSize.Empty, resizable: false, iconId: "support")
        {
            _isPlanDup = isPlanDup; _supportsStations = supportsStations;

            _initSource = currentSource;
            _initIncludeStations = currentIncludeStations;
            _initStationFormat = currentStationFormat;
            // A null title becomes empty, so the matching text box starts blank.
            _initVp1 = currentVp1Title ?? ""; _initVp2 = currentVp2Title ?? "";
            _exampleStationRange = exampleStationRange ?? "";
            _exampleScale = exampleScale ?? "";
            _allowSelect = allowSelect;

            // BuildLayout reads all the fields assigned above, so it must stay the last step.
            BuildLayout();
        }

        // -- layout --------------------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildLayout()
        {
            // Three sections: 1 label source, 2 titles, 3 stations.
            // The CANCEL/APPLY action row is outside the scroll panel so it stays
            // pinned as the dialog grows.
            var secSource = BuildSectionLabelSource();
            var secTitles = BuildSectionDupTitles();
            // The source section is built first, so _radSelect already exists when
            // BuildSectionStations calls UpdateStationEnabled, and the first highlight honours an
            // initial Select source.
            var secStations = BuildSectionStations();

            // Rows hold the source, titles and stations sections, plus a fourth empty row whose
            // absolute height leaves a scaled 16-unit gap under the last section.
            var innerPanel = new TableLayoutPanel
            {
                ColumnCount = 1,
                RowCount = 4,
                Dock = DockStyle.Fill,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                BackColor = C_Body
            };
            innerPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            innerPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            innerPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            innerPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, DP.Scale(16)));
            innerPanel.Controls.Add(secSource, 0, 0);
            innerPanel.Controls.Add(secTitles, 0, 1);
            innerPanel.Controls.Add(secStations, 0, 2);

            var scrollPanel = new Panel
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                BackColor = C_Body
            };
            // The table sits inside an auto-scrolling panel, so a tall layout scrolls instead of
            // being clipped.
            scrollPanel.Controls.Add(innerPanel);

            // Scale embedded fonts to the AutoCAD UI font (see DpiAutoScale.ApplyUiFont).
            DpiAutoScale.ApplyUiFont(this);

            // PICK OVERVIEW PLAN sits in the actions row anchored left, while placeActions
            // positions CANCEL and APPLY from the right edge.
            _btnPickBlock = SheetAgentStyle.SecondaryButton("PICK OVERVIEW PLAN ...", w: 280, h: 46);
            _btnPickBlock.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            _btnPickBlock.Visible = true;
            _btnPickBlock.Click += (_, _) =>
            {
                // Capture runs before Close, so the caller gets the current choices together with
                // PickRequested, performs the pick and can open a new dialog with the result.
                Capture(); Action = ActionType.PickRequested; Close();
            };

            var btnCancel = SheetAgentStyle.SecondaryButton("CANCEL");
            // CANCEL skips Capture, so the reported settings stay at their defaults.
            btnCancel.Click += (_, _) => { Action = ActionType.Cancelled; Close(); };
            var btnApply = SheetAgentStyle.PrimaryButton("APPLY", w: 140);
            btnApply.Click += (_, _) => { Capture(); Action = ActionType.Applied; Close(); };
            btnCancel.Anchor = btnApply.Anchor = AnchorStyles.Top | AnchorStyles.Right;

            // APPLY is placed 16 scaled units from the right edge and CANCEL 8 units to its left,
            // both centred on APPLY's height. At scale 1, with a 600x60 panel, a 140x40 APPLY and
            // a 100-wide CANCEL: y = (60-40)/2 = 10, APPLY x = 600-140-16 = 444, and CANCEL x =
            // 444-100-8 = 336.
            void placeActions()
            {
                int y = (ActionsPanel.ClientSize.Height - btnApply.Height) / 2;
                btnApply.Location = new DPoint(ActionsPanel.ClientSize.Width - btnApply.Width - DP.Scale(16), y);
                btnCancel.Location = new DPoint(btnApply.Left - btnCancel.Width - DP.Scale(8), y);
            }
            ActionsPanel.Controls.Add(_btnPickBlock);
            ActionsPanel.Controls.Add(btnCancel);
            ActionsPanel.Controls.Add(btnApply);
            // The handler reruns on every layout pass so the buttons follow the panel's width; the
            // direct call places them before the first pass.
            ActionsPanel.Layout += (_, _) => placeActions();
            placeActions();

            ContentPanel.Dock = DockStyle.Fill;
            ContentPanel.Padding = new Padding(DP.Scale(16), DP.Scale(12), DP.Scale(16), DP.Scale(8));
            // Whatever the base class put in ContentPanel is removed, leaving the scroll panel as
            // its only child.
            ContentPanel.Controls.Clear();
            ContentPanel.Controls.Add(scrollPanel);

            // Esc triggers CANCEL's Click, which gives the same Cancelled result.
            CancelButton = btnCancel;
            // Fonts are scaled before AutoSizeToScreen, so the window is fitted to the scaled
            // text.
            Load += (_, _) => { DpiAutoScale.AutoScaleFonts(this); AutoSizeToScreen(); };
        }

        /// <summary>
        /// Builds the VIEWPORT LABELS section: a two-column grid holding the first and second VP
        /// name boxes with the capitalize box below them. The section's minimum width comes from
        /// measured text.
        /// </summary>
        private Control BuildSectionDupTitles()
        {
            var innerPanel = new TableLayoutPanel
            {
                Dock = DockStyle.Top,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                ColumnCount = 1,
                BackColor = DColor.Transparent,
                Padding = new Padding(DP.Scale(4))
            };
            for (int i = 0; i < 3; i++)
                innerPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            // Scale by the widest row.
            var labels = new[] { "FIRST VP NAME", "SECOND VP NAME" };
            // labelW is the width of the wider label text in the field-label font, with
            // DP.Scale(140) passed as the third argument. MakeFieldLabel gives both labels this
            // width.
            int labelW = DialogUtil.MaxTextWidth(labels, SheetAgentStyle.FieldLabelFont, DP.Scale(140));
            int bodyB = DialogUtil.MaxTextWidth(new[] { "CAPITALIZE VIEWPORT ENTITY NAMES" },
                                                SheetAgentStyle.CheckFont, DP.Scale(120)) + DP.Scale(24);
            // The sum is left padding, label column, gap, the 320-unit box width that
            // MakeFieldText also uses, gap, checkbox text width and right padding. At scale 1,
            // with labelW 140 and bodyB 254: anchor = 16+140+12+320+12+254+16 = 770, and
            // sectionWidth = 770 + 2*16 + 8 = 810.
            int anchor = DP.Scale(16) + labelW + DP.Scale(12) + DP.Scale(320) + DP.Scale(12) + bodyB + DP.Scale(16);
            int panelPadL = DP.Scale(16);
            int sectionWidth = anchor + panelPadL * 2 + DP.Scale(8);
            // Only the width is fixed; a height of 0 leaves the height to auto-sizing.
            innerPanel.MinimumSize = new DSize(sectionWidth, 0);

            var lblV1Prefix = MakeFieldLabel("FIRST VP NAME:", labelW);
            var lblV2Prefix = MakeFieldLabel("SECOND VP NAME:", labelW);

            _txtVp1 = MakeFieldText(_initVp1);
            _txtVp2 = MakeFieldText(_initVp2);

            // The checkbox starts from _capitalizeNames, and its handler keeps that field current,
            // so CapitalizeNames always reads the live choice.
            _chkCapitalize = SheetAgentStyle.Check("CAPITALIZE ALL TYPED TEXT", _capitalizeNames);
            _chkCapitalize.CheckedChanged += (_, _) => _capitalizeNames =  _chkCapitalize.Checked;
            _chkCapitalize.AutoSize = true;
            _chkCapitalize.ForeColor = C_Primary;
            // Anchoring to both sides stretches the checkbox across column 1.
            _chkCapitalize.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _chkCapitalize.Margin = new Padding(0, DP.Scale(4), 0, DP.Scale(6));

            // Label column on the left, the title boxes stretching across the right,
            // CAPITALIZE under the boxes.
            var titlesArea = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                ColumnCount = 2,
                RowCount = 3,
                BackColor = DColor.Transparent,
                Margin = new Padding(0)
            };
            // Column 0 auto-sizes to the labels, and column 1 takes the remaining width, so the
            // anchored text boxes stretch.
            titlesArea.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            titlesArea.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            titlesArea.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            titlesArea.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            titlesArea.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            titlesArea.Controls.Add(lblV1Prefix, 0, 0);
            titlesArea.Controls.Add(_txtVp1, 1, 0);
            titlesArea.Controls.Add(lblV2Prefix, 0, 1);
            titlesArea.Controls.Add(_txtVp2, 1, 1);
            // Putting the checkbox in column 1 of row 2 lines it up under the text boxes rather
            // than under the labels.
            titlesArea.Controls.Add(_chkCapitalize, 1, 2);

            var outer = new FlowLayoutPanel
            {
                Dock = DockStyle.Top,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                Padding = new Padding(0),
                BackColor = DColor.Transparent
            };
            outer.Controls.Add(titlesArea);
            innerPanel.Controls.Add(outer, 0, 0);

            // MakeSection returns a panel that already holds the header, so the grid is added
            // after it.
            var section = MakeSection("VIEWPORT LABELS");
            section.Controls.Add(innerPanel);
            return section;
        }

        /// <summary>
        /// Builds the source section with the Auto radio and, when allowed, the Select radio; the
        /// wording depends on whether this is the duplicated-plan case.
        /// </summary>
        private Control BuildSectionLabelSource()
        {
            var section = MakeSection("MODEL VIEWPORT DISPLAYS");

            // True when this target REBUILDS detail titles from the model
            // (MvVp2) rather than copying an existing LABEL (MvVp).
            bool dupFromModel = _isPlanDup;

            var innerPanel = new FlowLayoutPanel
            {
                Dock = DockStyle.Top,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                BackColor = DColor.Transparent,
                Padding = new Padding(DP.Scale(8), DP.Scale(4), 0, DP.Scale(4))
            };

            var radAuto = SheetAgentStyle.RadioGroup(
                dupFromModel ? "Build titles from the model viewports"
                             : "Build the label automatically");
            // Auto starts checked when Select is not allowed or the current source is Auto. With
            // allowSelect false and currentSource Select, Auto is still checked, and Capture
            // reports Auto because _radSelect stays null.
            radAuto.Checked = !_allowSelect || _initSource == LabelSource.Auto;
            innerPanel.Controls.Add(radAuto);

            // Without _allowSelect the Select radio is absent and Auto is the only source.
            if (_allowSelect)
            {
                _radSelect = SheetAgentStyle.RadioGroup(
                    dupFromModel ? "Use existing Detail titles"
                                 : "Select one existing label above");
                // Checked is set before the handler is attached, so no highlight refresh runs
                // while the stations controls and preview panels do not exist yet.
                _radSelect.Checked = _initSource == LabelSource.Select;

                _radSelect.CheckedChanged += (s, e) =>
                {
                    // Choosing Select disables and unhighlights both previews; leaving it restores
                    // them according to the stations box.
                    UpdateExampleHighlight();
                };

                innerPanel.Controls.Add(_radSelect);
            }

            section.Controls.Add(innerPanel);
            return section;
        }

        /// <summary>
        /// Builds the stations section: the include checkbox on top, and below it the two previews
        /// beside the Stacked and Inline radios.
        /// </summary>
        private Control BuildSectionStations()
        {
            var section = MakeSection("PLAN VIEWPORT STATIONS");

            var innerPanel = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                ColumnCount = 1,
                RowCount = 1,
                BackColor = DColor.Transparent,
                Padding = new Padding(0)
            };
            innerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            innerPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            // Toggling this box enables or disables the format radios and refreshes the previews.
            _chkStations = SheetAgentStyle.Check("INCLUDE STATIONS ON THE VIEWPORT LABEL", _initIncludeStations);
            _chkStations.CheckedChanged += (_, _) => UpdateStationEnabled();
            _chkStations.Dock = DockStyle.Fill;
            _chkStations.TextAlign = ContentAlignment.MiddleLeft;
            _chkStations.Margin = new Padding(0, DP.Scale(4), 0, 0);
            innerPanel.Controls.Add(_chkStations, 0, 0);

            _radStacked = SheetAgentStyle.RadioGroup("STACKED (PLAN ABOVE STATION)");
            // With currentStationFormat None, neither radio starts checked. If the user then turns
            // stations on without picking one, Capture reports Inline because Stacked is
            // unchecked.
            _radStacked.Checked = _initStationFormat == StationFormatChoice.Stacked;

            _radInline = SheetAgentStyle.RadioGroup("INLINE (PLAN | STATION ON ONE LINE)");
            _radInline.Checked = _initStationFormat == StationFormatChoice.Inline;

            // The handler is attached after Checked is set, for the same reason as on the Select
            // radio.
            _radStacked.CheckedChanged += (_, _) => UpdateExampleHighlight();

            var sub = new FlowLayoutPanel
            {
                AutoSize = true,
                BackColor = DColor.Transparent,
                WrapContents = false,
                FlowDirection = FlowDirection.TopDown,
                Margin = new Padding(DP.Scale(24), DP.Scale(4), 0, DP.Scale(4))
            };

            var cartoonWrap = new FlowLayoutPanel
            {
                AutoSize = true,
                BackColor = DColor.Transparent,
                WrapContents = false,
                Margin = new Padding(0)
            };

            // cartoonWrap flows left to right, so the stacked previews sit to the left of the
            // radios in the same top-down order.
            cartoonWrap.Controls.Add(BuildCartoonPanel());

            var radWrap = new FlowLayoutPanel
            {
                AutoSize = true,
                BackColor = DColor.Transparent,
                WrapContents = false,
                FlowDirection = FlowDirection.TopDown,
                Margin = new Padding(0)
            };
            radWrap.Controls.Add(_radStacked);
            radWrap.Controls.Add(_radInline);
            cartoonWrap.Controls.Add(radWrap);
            
            sub.Controls.Add(cartoonWrap);
            // sub goes in the row under the checkbox and is indented by its 24-unit left margin.
            innerPanel.Controls.Add(sub,0,1);
            section.Controls.Add(innerPanel);

            // Sets the radios' enabled state and the first highlight from the initial values; it
            // needs both radios and both previews, all created above.
            UpdateStationEnabled();
            // A hidden section's controls still exist and still feed Capture, so the caller's
            // initial station choice comes back unchanged unless Select is chosen.
            if (!_supportsStations)
            {
                // MvVp (the support-VP label path) has no station layout at all.
                section.Visible = false;
            }

            return section;
        }

        /// <summary>
        /// Stacks the two preview panels top-down, each built with the same example station range
        /// and scale.
        /// </summary>
        private Control BuildCartoonPanel()
        {
            var panel = new FlowLayoutPanel
            {
                AutoSize = true,
                BackColor = DColor.Transparent,
                WrapContents = false,
                FlowDirection = FlowDirection.TopDown,
                Margin = new Padding(0, 0, 0, 0),
            };

            _inlineCartoonPanel = new VpLabelCartoonPanel(
                     StationFormatChoice.Inline,
                     _exampleStationRange,
                     _exampleScale);

            _stackedCartoonPanel = new VpLabelCartoonPanel(
                     StationFormatChoice.Stacked,
                     _exampleStationRange,
                     _exampleScale);

            // Stacked goes above Inline, matching the order of the radios beside them.
            panel.Controls.Add(_stackedCartoonPanel);
            panel.Controls.Add(_inlineCartoonPanel);
            // A layout pass is forced so the auto-sized panel has its size before it is added to
            // cartoonWrap.
            panel.PerformLayout();
            return panel;
        }

        // -- behaviour -----------------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateStationEnabled()
        {
            // Both format radios follow the stations box, and the previews are refreshed to match.
            bool on = _chkStations.Checked;
            _radStacked.Enabled = on;
            _radInline.Enabled = on;

            UpdateExampleHighlight();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateExampleHighlight()
        {
            // The previews are live only when the source is not Select (or Select is absent) and
            // stations are checked. Every other case disables and unhighlights both.
            if (_radSelect == null || !_radSelect.Checked)
            {
                if (_chkStations.Checked)
                {
                    _stackedCartoonPanel.Enabled = true;
                    // Each preview is highlighted when its own radio is checked. With Stacked
                    // checked, only the stacked preview lights; with neither radio checked,
                    // neither does.
                    _stackedCartoonPanel.Highlight(_radStacked.Checked);

                    _inlineCartoonPanel.Enabled = true;
                    _inlineCartoonPanel.Highlight(_radInline.Checked);

                } else
                {
                    _inlineCartoonPanel.Enabled = false;
                    _inlineCartoonPanel.Highlight(false);
                    _stackedCartoonPanel.Enabled = false;
                    _stackedCartoonPanel.Highlight(false);
                }
            }
            else
            {
                _inlineCartoonPanel.Enabled = false;
                _inlineCartoonPanel.Highlight(false);
                _stackedCartoonPanel.Enabled = false;
                _stackedCartoonPanel.Highlight(false);
            }

            // Both previews are repainted so the new enabled and highlight state shows.
            _stackedCartoonPanel.Invalidate();
            _inlineCartoonPanel.Invalidate();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Capture()
        {
            // Select overrides everything else: it forces IncludeStations false, StationFormat
            // None and empty titles, whatever the stations box or the text boxes hold.
            bool selectSource = _radSelect != null && _radSelect.Checked;
            bool withStations = _chkStations.Checked;

            Source =  selectSource ? LabelSource.Select : LabelSource.Auto;
            IncludeStations = withStations && !selectSource;
            // With an Auto source: stations on and Stacked checked gives Stacked; stations on and
            // Stacked unchecked gives Inline; stations off gives None.
            StationFormat = withStations && !selectSource
                   ? (_radStacked.Checked ? StationFormatChoice.Stacked
                      : StationFormatChoice.Inline)
                   : StationFormatChoice.None;

            // Typed titles only apply when the label is built, not copied.
            Vp1Title = (!selectSource) ? _txtVp1.Text.Trim() : "";
            // Trim turns "  A-1 " into "A-1", and a blank box gives "". No upper-casing happens
            // here; the capitalize choice is reported only through CapitalizeNames.
            Vp2Title = (!selectSource) ? _txtVp2.Text.Trim() : "";
        }

        // -- small helpers -------------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static FlowLayoutPanel MakeSection(string title)
        {
            // Each section is a top-down panel whose first child is its header, and callers add
            // their content after it. The bottom margin spaces sections apart, and the 1-unit
            // padding lets the panel colour show around the children.
            var panel = new FlowLayoutPanel
            {
                AutoSize = true,
                BackColor = C_Panel,
                WrapContents = false,
                FlowDirection = FlowDirection.TopDown,
                Margin = new Padding(0, 0, 0, DP.Scale(10)),
                // Light border around each section.
                Padding = new Padding(1, 1, 1, 1)
            };
            panel.Controls.Add(SheetAgentStyle.SectionHeader(title));
            return panel;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Label MakeFieldLabel(string text, int w = 0)
        {
            var fieldLabel = SheetAgentStyle.FieldLabel(text);
            // Keeps the style's right margin, adds 8 scaled units to it, and zeroes the other
            // sides.
            fieldLabel.Margin = new Padding(0, 0,
                fieldLabel.Margin.Right + DP.Scale(8), 0);

            // A w of 0, the default, keeps whatever width the style gave the label.
            if (w > 0) fieldLabel.Width = w;

            return fieldLabel;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static TextBox MakeFieldText(string initialValue)
        {
            var textBox = SheetAgentStyle.TextField(initialValue);
            // 320 scaled units, the same figure the titles section adds into its minimum width.
            textBox.Width = DP.Scale(320);
            textBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            // Adds 6 scaled units below the style's bottom margin to space the rows.
            textBox.Margin = new Padding(0, 0, 0, textBox.Margin.Bottom + DP.Scale(6));
            return textBox;
        }
    }
}
