/*
 * Builds a modal dialog that asks whether to add an overview title block and collects its title
 * line, sheet name, capitalize choice and viewport orientation. The create checkbox gates the text
 * fields and the capitalize box through UpdateTitleEnabled. APPLY copies the control values into
 * the public properties; CANCEL and Esc set Cancelled without touching them. The CapitalizeNames
 * and FollowModelSpace setters write back into the controls, so a caller can preset them after
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DColor = System.Drawing.Color;
using DPoint = System.Drawing.Point;
using DSize = System.Drawing.Size;

namespace JalraTix.Tool
{
    /// <summary>
    /// Opt-in title + sheet-name editor for the support-VP title block
    /// (<c>MvVp</c>), shown when an <c>OVERVIEW</c> title block has to be created
    /// because the drawing has none. The fields stay disabled until the box is
    /// checked.
    /// </summary>
    internal class OverviewSheetDialog : SheetAgentDialogBase
    {
        /// <summary>
        /// Action starts as Cancelled, so closing the window without a button also reports
        /// Cancelled.
        /// </summary>
        internal enum ActionType { Cancelled, Applied }

        public ActionType Action { get; private set; }
        /// <summary>
        /// CreateOverview, Title and SheetNumber are set only by APPLY; after CANCEL they keep
        /// false, null and null.
        /// </summary>
        public bool CreateOverview { get; private set; }
        public string Title { get; private set; }
        public string SheetNumber { get; private set; }

        /// <summary>
        /// Starting values from the constructor; a null title or number becomes an empty string.
        /// </summary>
        private readonly bool _initCreate;
        private readonly string _initTitle, _initNumber;
        private readonly ISet<string> _detailNumbers;
        private CheckBox _chkCreate;
        private TextBox _txtTitle;
        private Label _lblTitle;
        private TextBox _txtNumber;
        private Label _lblNumber;
        private CheckBox _chkCapitalize;
        private bool _capitalizeNames = true;
        /// <summary>
        /// Both radios are created even when the orientation section is hidden, and APPLY reads
        /// _radCoverFollow either way.
        /// </summary>
        private RadioButton _radCoverFollow, _radCoverNorth;
        /// <summary>
        /// Starts true, and APPLY is the only place the radios copy their state back here.
        /// </summary>
        private bool _followModelSpace = true;
        private readonly bool _showOrientation;

        public bool CapitalizeNames
        {
            [System.Runtime.CompilerServices.MethodImpl(
                 System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _capitalizeNames;
            set
            {
                // The null check covers a set before the checkbox exists; once built, the
                // checkbox's handler writes the same value back to the field.
                _capitalizeNames = value;
                if (_chkCapitalize != null) _chkCapitalize.Checked = value;
            }
        }

        /// <summary>
        /// Whether the drawing follows the active model space rotation or is drawn
        /// unrotated. True = follow model space, false = always zero.
        /// </summary>
        public bool FollowModelSpace
        {
            [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _followModelSpace;
            set
            {
                // Once the radios exist, true checks Follow and unchecks North, and false does the
                // opposite, so the pair always disagree.
                _followModelSpace = value;
                if (_radCoverFollow != null) _radCoverFollow.Checked = value;
                if (_radCoverNorth != null) _radCoverNorth.Checked  = !_followModelSpace;
            }
        }
        /// <summary>
        /// Stores the defaults and builds the controls in one step; BuildLayout reads the _init
        /// fields, so they are assigned first. With showOrientation false, the radios are built but
        /// never added to the form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public OverviewSheetDialog(bool defaultCreate, string defaultTitle,
                                   string defaultNumber = null, ISet<string> detailNumbers = null,
                                   bool showOrientation = true)
            : base("ADD OVERVIEW / AXIS DRAWING", DSize.Empty, resizable: false, iconId: "support")
        {
            _initCreate = defaultCreate;
            _initTitle = defaultTitle ?? "";
            _initNumber = defaultNumber ?? "";
            _detailNumbers = detailNumbers;
            _showOrientation = showOrientation;

            BuildLayout();
        }

        // Default title is OVERVIEW, renamable.
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static OverviewSheetDialog Prompt(bool defaultCreate = false, string defaultTitle = "OVERVIEW", 
            string defaultNumber = null, ISet<string> detailNumbers = null, bool capitalizeNames = true, 
            bool followModelSpace = true, bool showOrientation = true)
        {
            return null;
        }


        /// <summary>
        /// Fills a two-row root table with the title and sheet section and, when shown, the
        /// orientation section. It then wires CANCEL and APPLY into the actions row and sets the
        /// fields' starting enabled state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildLayout()
        {
            // The label column width is the wider of the two measured strings in the field-label
            // font, with DP.Scale(80) passed as the third argument.
            int labelW = DialogUtil.MaxTextWidth(new[] { "NAME LINE", "SHEET NAME" },
                                                 SheetAgentStyle.FieldLabelFont, DP.Scale(80));

            var root = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                ColumnCount = 1,
                RowCount = 2,
                BackColor = DColor.Transparent,
                Padding = new Padding(DP.Scale(16), DP.Scale(16), DP.Scale(16), DP.Scale(8))
            };
            root.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            var section =  PaperSpaceElementsLayout.ScopeSection("TITLE/SHEET NAME PLACEMENT AND CONTENT");
            section.Dock = DockStyle.Fill;

            var sectionInner = PaperSpaceElementsLayout.ScopeSectionInner();
            sectionInner.Controls.Add(
                SheetAgentStyle.HelpText("Found sheets: select ALL CURRENT SHEETS or SELECT SHEETS."));

            // Toggling this box enables or disables the fields below it.
            _chkCreate = SheetAgentStyle.Check("ADD OVERVIEW / ALIGNMENT DRAWING TITLE BLOCK", _initCreate);
            _chkCreate.CheckedChanged += (_, _) => UpdateTitleEnabled();
            sectionInner.Controls.Add(_chkCreate);

            // --- Grid Column 1: TITLE INPUT FIELD -----------------
            _lblTitle = SheetAgentStyle.FieldLabel("TITLE LINE", labelW);
            // With AutoSize off, the label keeps the width it was given instead of resizing to its
            // text, so both rows share one label column.
            _lblTitle.AutoSize = false;
            _txtTitle = SheetAgentStyle.TextField(_initTitle);
            // The box is 360 scaled units wide and anchored on both sides, so it stretches across
            // the percent column.
            _txtTitle.Width = DP.Scale(360);
            _txtTitle.Anchor = AnchorStyles.Left | AnchorStyles.Right;

            // --- Grid Column 2: SHEET NAME INPUT ------------------- 
            _lblNumber = SheetAgentStyle.FieldLabel("SHEET NAME", labelW);
            _lblNumber.AutoSize = false;
            _txtNumber = SheetAgentStyle.TextField(_initNumber);
            _txtNumber.Width = DP.Scale(360);
            _txtNumber.Anchor = AnchorStyles.Left | AnchorStyles.Right;

            // --- Grid Column 1: Capitalize Checkbox ---------------
            _chkCapitalize = SheetAgentStyle.Check("CAPITALIZE ALL TYPED TEXT", _capitalizeNames);
            // The handler keeps _capitalizeNames current as the user clicks.
            _chkCapitalize.CheckedChanged += (_, _) => _capitalizeNames = _chkCapitalize.Checked;
            _chkCapitalize.ForeColor = PrimaryColor();

            // --- Label/field grid ---
            var fields = new TableLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                ColumnCount = 2,
                RowCount = 3,
                BackColor = DColor.Transparent,
                Margin = new Padding(0)
            };
            // Column 0 auto-sizes to the labels, and column 1 takes the remaining width.
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));

            fields.Controls.Add(_lblTitle, 0, 0);
            fields.Controls.Add(_txtTitle, 1, 0);

            fields.Controls.Add(_lblNumber, 0, 1);
            fields.Controls.Add(_txtNumber, 1, 1);

            // The checkbox spans both columns of the third row.
            fields.Controls.Add(_chkCapitalize, 0, 2); fields.SetColumnSpan(_chkCapitalize, 2);

            sectionInner.Controls.Add(fields);
            section.Controls.Add(sectionInner);
            root.Controls.Add(section, 0, 0);

            // ----- Orientation radio rows -------
            var orientationSection = _showOrientation
                ? PaperSpaceElementsLayout.ScopeSection("VIEWPORT ORIENTATION")
                : null;
            var orientationInner = _showOrientation
                ? PaperSpaceElementsLayout.ScopeSectionInner()
                : null;

            _radCoverFollow = SheetAgentStyle.RadioGroup("FOLLOW MODEL SPACE");
            _radCoverNorth = SheetAgentStyle.RadioGroup("DRAW REVISION TOP AT 90° ");

            // At build time the field is still true, so Follow starts checked; a later
            // FollowModelSpace set changes that.
            _radCoverFollow.Checked = _followModelSpace;
            _radCoverNorth.Checked = !_followModelSpace;

            // When hidden, the radios keep whatever the setter last gave them. A caller that sets
            // FollowModelSpace to false gets false back from APPLY.
            if (_showOrientation)
            {
                orientationInner.Controls.Add(_radCoverFollow);
                orientationInner.Controls.Add(_radCoverNorth);
                orientationSection.Controls.Add(orientationInner);
                root.Controls.Add(orientationSection, 0, 1);
            }

            var btnCancel = SheetAgentStyle.SecondaryButton("CANCEL");
            btnCancel.Click += (_, _) => { Action = ActionType.Cancelled; Close(); };
            var btnApply = SheetAgentStyle.PrimaryButton("APPLY", w: 120);
            // Values are copied even when the create box is unchecked, so Title and SheetNumber
            // carry the disabled boxes' trimmed text ("  OVERVIEW " becomes "OVERVIEW").
            // CapitalizeNames and FollowModelSpace go through their setters, which push the values
            // back into the controls.
            btnApply.Click += (_, _) =>
            {
                CreateOverview = _chkCreate.Checked;
                Title = _txtTitle.Text.Trim();
                SheetNumber =_txtNumber.Text.Trim();
                CapitalizeNames = _chkCapitalize.Checked;
                FollowModelSpace = _radCoverFollow.Checked;
                Action = ActionType.Applied;
                Close();
            };
            btnCancel.Anchor = btnApply.Anchor = AnchorStyles.Top | AnchorStyles.Right;

            // Same placement as the other dialogs: APPLY 16 scaled units from the right edge,
            // CANCEL 8 units to its left, both centred on APPLY's height.
            void placeActions()
            {
                int y = (ActionsPanel.ClientSize.Height - btnApply.Height) / 2;
                btnApply.Location = new DPoint(ActionsPanel.ClientSize.Width - btnApply.Width - DP.Scale(16), y);
                btnCancel.Location = new DPoint(btnApply.Left - btnCancel.Width - DP.Scale(8), y);
            }
            ActionsPanel.Controls.Add(btnCancel);
            ActionsPanel.Controls.Add(btnApply);
            // The handler reruns on every layout pass so the buttons follow the panel width; the
            // direct call places them before the first pass.
            ActionsPanel.Layout += (_, _) => placeActions();
            placeActions();

            ContentPanel.Controls.Clear();
            ContentPanel.Controls.Add(root);
            // ResumeLayout(true) runs a layout pass now, so the auto-sized root has its size
            // before the dialog is shown.
            ContentPanel.ResumeLayout(true);
            // Esc triggers CANCEL's Click, giving the same Cancelled result.
            CancelButton = btnCancel;

            // Applies the create box's starting state, so the fields start disabled when
            // defaultCreate is false.
            UpdateTitleEnabled();
            // The dialog is refitted whenever the title box changes size, for example after font
            // scaling on Load.
            _txtTitle.SizeChanged += (_, _) => AutoSizeToScreen();

            // Fonts are scaled before AutoSizeToScreen, so the window is fitted to the scaled
            // text.
            Load += (_, _) => { DpiAutoScale.AutoScaleFonts(this); AutoSizeToScreen(); };       
        }

        /// <summary>
        /// Enables or disables both labels, both text boxes and the capitalize box together from
        /// the create checkbox; the orientation radios stay enabled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateTitleEnabled()
        {
            bool on = _chkCreate.Checked;
            _lblTitle.Enabled = on;
            _txtTitle.Enabled = on;
            _lblNumber.Enabled = on;
            _txtNumber.Enabled = on;
            _chkCapitalize.Enabled = on;
        }
    }
}
