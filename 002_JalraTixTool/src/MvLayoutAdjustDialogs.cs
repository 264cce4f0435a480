/*
 * Collects the vertical spacing values for a multi-viewport sheet layout through two modal
 * WinForms dialogs, and picks a layout pattern through a third. Each spacing dialog builds its
 * controls once in its constructor and wires TextChanged on its number boxes to UpdateReadout. On
 * every edit, UpdateReadout recomputes coverage, sets the warning label and toggles the accent
 * buttons. Values are typed in UI units and divided by the caller's unitFactor to get back to
 * internal paper units, and those internal values are what the public properties hold after
 * Preview, Next or Continue. Callers read Action after the dialog closes to learn which button
 * ended it, and the pattern picker maps a ChoiceButtonDialog index back to a Pattern.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    // =====================================================================
    // Dialog 1 — MvLayoutAdjustment
    // =====================================================================
    //
    // Modal dialog for tuning the four structural parameters that drive
    // a multi-viewport layout. The values are pre-loaded from the
    // caller; the user clicks Preview / Next and the caller reads the
    // captured values.
    //
    // The four knobs are:
    //   1. BufferTop          — title-block headroom at top of the sheet
    //   2. BufferBottom       — empty space between plan layout bottom
    //                           edge and profile drawing top edge
    //   3. Gap                — empty space between profile drawing
    //                           bottom edge and profile layout top edge
    //   4. BottomMargin       — paper bottom → layout bottom edge. Both
    //                           plan and profile layouts share the
    //                           value.
    //
    // Live readouts recompute on every keystroke:
    //   - Plan coverage    = H_paper - BufferTop - BufferBottom - BottomMargin
    //   - Profile coverage = H_paper - Gap - BottomMargin
    //
    // Validation blocks OK when:
    //   - Any value is negative or unparsable
    //   - Plan or profile coverage would go negative or zero — the
    //     warning label tells the user.
    internal class MvLayoutAdjustmentDialog : SheetAgentDialogBase
    {
        /// <summary>
        /// Outcome the caller reads from Action once the dialog closes. Previewed comes only from
        /// Preview, Applied from Next or a parseable Continue, and Edit only from the Edit button.
        /// Cancelled comes from either Cancel button, from an unparseable Continue, or from any
        /// close that runs no handler.
        /// </summary>
        internal enum ActionType
        {
            Cancelled,
            Previewed,
            Applied,
            Edit,
        }

        // Mode controls which buttons the dialog exposes.
        //  - Editing    : Preview + Next + Cancel.
        //  - PostPreview: Continue + Edit + Cancel. Used after a
        //                 successful preview.
        internal enum Mode { Editing, PostPreview }

        /// <summary>
        /// Starts as Cancelled, so closing the window without clicking any button reports a cancel
        /// to the caller.
        /// </summary>
        public ActionType Action { get; private set; } = ActionType.Cancelled;

        // Captured values, valid when Action is Previewed or Applied.
        public double BufferTop { get; private set; }
        public double BufferBottom { get; private set; }
        public double Gap { get; private set; }
        public double BottomMargin { get; private set; }

        /// <summary>
        /// Initial values in internal paper units. They seed the text boxes once, through
        /// UIValueString, during BuildLayout and are not read again.
        /// </summary>
        private readonly double _initBufferTop;
        private readonly double _initBufferBottom;
        private readonly double _initGap;
        private readonly double _initBottomMargin;
        /// <summary>
        /// Full sheet height in internal units. It is the starting term of both coverage formulas
        /// in UpdateReadout and ValidateAndCapture.
        /// </summary>
        private readonly double _paperH;
        private readonly double _currentProfileVpPaperH;
        private readonly int _planScale;
        private readonly int _profileScale;
        /// <summary>
        /// Multiplying an internal value by this factor gives the UI value. TryReadFields divides
        /// by it to go back, so internal = typed / _unitFactor.
        /// </summary>
        private readonly double _unitFactor;
        private readonly UnitSystem _sys;
        private readonly Mode _mode;

        /// <summary>
        /// These boxes and labels are created by the section builders inside BuildLayout and are
        /// non-null only after it returns; UpdateReadout and TryReadFields both depend on that.
        /// </summary>
        private TextBox _txtTop;
        private TextBox _txtBottom;
        private TextBox _txtGap;
        private TextBox _txtBottomMargin;
        private Label _lblPlanCoverage;
        private Label _lblProfileCoverage;
        private Label _lblWarning;

        // -----------------------------------------------------------------
        // Constructor
        // -----------------------------------------------------------------
        //
        // initBufferTop      : initial value (paper internal units, but
        //                      the dialog converts to UI units for
        //                      display using unitFactor)
        // initBufferBottom   : same
        // initGap            : same
        // initBottomMargin   : same
        // paperH             : full sheet height (internal units),
        //                      used for the live readout maths
        // unitFactor         : multiply internal × unitFactor → UI
        // sys                : unit system, for the unit suffix
        //                      on the input boxes
        public MvLayoutAdjustmentDialog(
            double initBufferTop,
            double initBufferBottom,
            double initGap,
            double initBottomMargin,
            double paperH,
            double currentProfileVpPaperH,
            int planScale,
            int profileScale,
            double unitFactor,
            UnitSystem sys,
            Mode mode = Mode.Editing)
        {
            _initBufferTop = initBufferTop;
            _initBufferBottom = initBufferBottom;
            _initGap = initGap;
            _initBottomMargin = initBottomMargin;
            _paperH = paperH;
            _currentProfileVpPaperH = currentProfileVpPaperH;
            _planScale = planScale;
            _profileScale = profileScale;
            _unitFactor = unitFactor;
            _sys = sys;
            _mode = mode;

            // BuildLayout runs last so that every field it reads, including _mode and the initial
            // values, is already assigned.
            BuildLayout();
        }

        // -----------------------------------------------------------------
        // Layout
        // -----------------------------------------------------------------
        //
        // Sections:
        //   Sheet-Wide Buffers
        //     BufferTop    [▲▼]  unit
        //   Spacing
        //     BufferBottom [▲▼]  unit
        //     Gap          [▲▼]  unit
        //     BottomMargin [▲▼]  unit
        //   cartoon  (sheet diagram, compact)
        //   Readout panel (Plan coverage, Profile coverage)
        //   Warning label
        //
        // Dynamic window sizing: form height is computed from content
        // height + ButtonRowZone. Width isn't explicitly set.
        private void BuildLayout()
        {
            // The title suffix tells the user they are in the post-preview pass, where only
            // Continue, Edit and Cancel are offered.
            Text = _mode == Mode.PostPreview
                ? "MV Layout Adjustment (Step 1) – Preview complete"
                : "MV Layout Adjustment (Step 1)";
            LabelMaxWidth = 600;

            // Build sections
            var sectionBuffers = BuildSectionBuffers();
            var sectionSpacing = BuildSectionSpacing();
            // The cartoon is a fixed 360 px wide illustration, and its drawing does not read any
            // of the typed values.
            var cartoon = new PpSheetLayoutCartoon();
            cartoon.Width = 360;
            var readout = BuildReadoutPanel();
            _lblWarning = new Label
            {
                AutoSize = false,
                Text = "",
                ForeColor = Color.Red,
                Font = new Font(Label1.Font.FontFamily, 9.0F, FontStyle.Regular),
                TextAlign = ContentAlignment.MiddleLeft,
            };

            // Vertical layout with manual Y positions

            var panel = new Panel
            {
                Width = ClientWidth - FormMargin * 2,
                AutoSize = true,
            };
            // Each section is placed below the Bottom of the control added before it. The order of
            // these statements therefore fixes both the vertical order and the 16, 12, 8 and 8 px
            // gaps between sections.
            panel.Controls.Add(sectionBuffers);
            sectionSpacing.Location = new Point(0, sectionBuffers.Bottom + 16);
            panel.Controls.Add(sectionSpacing);
            // Centres the cartoon horizontally. For example, in a 400 px wide panel the 360 px
            // cartoon's left edge lands at (400 − 360) / 2 = 20.
            cartoon.Location = new Point((panel.Width - cartoon.Width) / 2,
                sectionSpacing.Bottom + 12);
            panel.Controls.Add(cartoon);
            readout.Location = new Point(0, cartoon.Bottom + 8);
            readout.Width = panel.Width;
            panel.Controls.Add(readout);
            _lblWarning.Left = FormMargin; _lblWarning.Top = readout.Bottom + 8;
            // The warning label is inset by FormMargin on both sides within the panel.
            _lblWarning.Width = panel.Width - FormMargin * 2;
            _lblWarning.Height = 20;
            panel.Controls.Add(_lblWarning);

            // The panel height is pinned to the warning label's bottom so that panel.Bottom, used
            // for the form height below, measures the real content.
            panel.Height = _lblWarning.Bottom;
            panel.Location = new Point(FormMargin, FormMargin);
            Controls.Add(panel);

            // Dynamic form height: content + ButtonRowZone
            var buttonRow = BuildButtonRow();
            Controls.Add(buttonRow);

            // The form height is derived from panel.Bottom plus the reserved button zone, so
            // adding or enlarging a section above grows the window automatically.
            Height = SheetAgentDialogBase.ComputeContentHeight(
                panel.Bottom, SheetAgentDialogBase.ButtonRowZone);

            // Handlers are attached only after every label exists, so text assigned while the
            // boxes are being built cannot run UpdateReadout against null labels.
            _txtTop.TextChanged    += (_, __) => UpdateReadout();
            _txtBottom.TextChanged += (_, __) => UpdateReadout();
            _txtGap.TextChanged    += (_, __) => UpdateReadout();
            _txtBottomMargin.TextChanged += (_, __) => UpdateReadout();
            // One explicit call fills the readout and sets the button state for the initial
            // values, because no TextChanged event has fired yet.
            UpdateReadout();
        }

        /// <summary>
        /// Builds the one-row top-buffer section: a bold header, then label, number box and unit
        /// suffix on a single line, all positioned from the header's Bottom.
        /// </summary>
        private Control BuildSectionBuffers()
        {
            var panel = new Panel
            {
                AutoSize = true,
            };

            var lblHeader = new Label
            {
                Text = "Sheet-Wide Buffers",
                Left = FormMargin,
                Top = 0,
                AutoSize = true,
                Font = new Font(Label1.Font, FontStyle.Bold),
                UseMnemonic = false,
            };
            panel.Controls.Add(lblHeader);

            var lblT = new Label
            {
                Text = "BufferTop",
                Left = FormMargin,
                Top = lblHeader.Bottom + 12,
                AutoSize = true,
                Font = Label1.Font,
                UseMnemonic = false,
            };
            // Each box sits at a fixed 100 px indent and 2 px above its label's Top so the two
            // texts line up; the unit label follows the box's Right edge plus InputLabelGap.
            _txtTop = NumericUpDown(UIValueString(_initBufferTop));
            _txtTop.Left = FormMargin + 100;
            _txtTop.Top = lblT.Top - 2;

            var lblU = new Label
            {
                Text = SheetAgentDialogBase.UnitSuffix(_sys),
                Left = _txtTop.Right + SheetAgentDialogBase.InputLabelGap,
                Top = lblT.Top,
                AutoSize = true,
                Font = Label1.Font,
                UseMnemonic = false,
            };

            panel.Controls.Add(lblT);
            panel.Controls.Add(_txtTop);
            panel.Controls.Add(lblU);

            return panel;
        }

        /// <summary>
        /// Builds the Spacing section with three rows, each placed 8 px below the previous row's
        /// label Bottom (the first is 12 px below the header). The rows repeat the label, box and
        /// suffix pattern of BuildSectionBuffers.
        /// </summary>
        private Control BuildSectionSpacing()
        {
            var panel = new Panel
            {
                AutoSize = true,
            };

            var lblHeader = new Label
            {
                Text = "Spacing",
                Left = FormMargin,
                Top = 0,
                AutoSize = true,
                Font = new Font(Label1.Font, FontStyle.Bold),
                UseMnemonic = false,
            };
            panel.Controls.Add(lblHeader);

            // BufferBottom row
            var lblB = new Label
            {
                Text = "BufferBottom",
                Left = FormMargin,
                Top = lblHeader.Bottom + 12,
                AutoSize = true,
                Font = Label1.Font,
                UseMnemonic = false,
            };
            _txtBottom = NumericUpDown(UIValueString(_initBufferBottom));
            _txtBottom.Left = FormMargin + 100;
            _txtBottom.Top = lblB.Top - 2;
            var lblBu = new Label
            {
                Text = SheetAgentDialogBase.UnitSuffix(_sys),
                Left = _txtBottom.Right + SheetAgentDialogBase.InputLabelGap,
                Top = lblB.Top,
                AutoSize = true,
                Font = Label1.Font,
                UseMnemonic = false,
            };

            panel.Controls.Add(lblB);
            panel.Controls.Add(_txtBottom);
            panel.Controls.Add(lblBu);

            // Gap row
            var lblG = new Label
            {
                Text = "Gap",
                Left = FormMargin,
                Top = lblB.Bottom + 8,
                AutoSize = true,
                Font = Label1.Font,
                UseMnemonic = false,
            };
            _txtGap = NumericUpDown(UIValueString(_initGap));
            _txtGap.Left = FormMargin + 100;
            _txtGap.Top = lblG.Top - 2;
            var lblGu = new Label
            {
                Text = SheetAgentDialogBase.UnitSuffix(_sys),
                Left = _txtGap.Right + SheetAgentDialogBase.InputLabelGap,
                Top = lblG.Top,
                AutoSize = true,
                Font = Label1.Font,
                UseMnemonic = false,
            };

            panel.Controls.Add(lblG);
            panel.Controls.Add(_txtGap);
            panel.Controls.Add(lblGu);

            // BottomMargin row
            var lblM = new Label
            {
                Text = "BottomMargin",
                Left = FormMargin,
                Top = lblG.Bottom + 8,
                AutoSize = true,
                Font = Label1.Font,
                UseMnemonic = false,
            };
            _txtBottomMargin = NumericUpDown(UIValueString(_initBottomMargin));
            _txtBottomMargin.Left = FormMargin + 100;
            _txtBottomMargin.Top = lblM.Top - 2;
            var lblMu = new Label
            {
                Text = SheetAgentDialogBase.UnitSuffix(_sys),
                Left = _txtBottomMargin.Right + SheetAgentDialogBase.InputLabelGap,
                Top = lblM.Top,
                AutoSize = true,
                Font = Label1.Font,
                UseMnemonic = false,
            };

            panel.Controls.Add(lblM);
            panel.Controls.Add(_txtBottomMargin);
            panel.Controls.Add(lblMu);

            return panel;
        }

        /// <summary>
        /// Two fixed-width bold labels whose text UpdateReadout rewrites. The panel's height ends
        /// at the second label so the warning label can be stacked directly below.
        /// </summary>
        private Control BuildReadoutPanel()
        {
            var panel = new Panel { AutoSize = true };

            _lblPlanCoverage = new Label
            {
                Text = "",
                Left = FormMargin,
                Top = 0,
                AutoSize = false,
                Width = 560,
                Font = new Font(Label1.Font, FontStyle.Bold),
            };
            panel.Controls.Add(_lblPlanCoverage);

            _lblProfileCoverage = new Label
            {
                Text = "",
                Left = FormMargin,
                Top = _lblPlanCoverage.Bottom + 4,
                AutoSize = false,
                Width = 560,
                Font = new Font(Label1.Font, FontStyle.Bold),
            };
            panel.Controls.Add(_lblProfileCoverage);

            panel.Height = _lblProfileCoverage.Bottom;
            return panel;
        }

        // -----------------------------------------------------------------
        // Button row — mode-dependent:
        //   Editing:     Preview · Next · Cancel
        //   PostPreview: Continue · Edit · Cancel
        //
        // Both build via SheetAgentDialogBase.MakeButtonRow.
        // -----------------------------------------------------------------

        private Control BuildButtonRow()
        {
            // In PostPreview mode, Continue, Edit and Cancel all get a false flag. In both
            // branches the three handlers are listed in the same order as the three captions.
            if (_mode == Mode.PostPreview)
            {
                return MakeButtonRow(
                    OnContinueClick, OnEditClick, OnPostPreviewCancelClick,
                    Tuple.Create("Continue", false, (EventHandler)null),
                    Tuple.Create("Edit",     false, (EventHandler)null),
                    Tuple.Create("Cancel",   false, (EventHandler)null));
            }
            // Editing — Preview + Next locked until fields are valid.
            return MakeButtonRow(
                OnPreviewClick, OnNextClick, OnCancelClick,
                Tuple.Create("Preview", true,  (EventHandler)null),
                Tuple.Create("Next",    true,  (EventHandler)null),
                Tuple.Create("Cancel",  false, (EventHandler)null));
        }

        // -----------------------------------------------------------------
        // Live readout — recomputes on every keystroke
        // -----------------------------------------------------------------
        //
        // Plan coverage    = paperH - BufferTop - BufferBottom - BottomMargin
        // Profile coverage = paperH - Gap - BottomMargin
        // The fields are read in UI units and converted to internal
        // units by TryReadFields.
        private void UpdateReadout()
        {
            // Both a parse failure and any negative value land here. The readout shows dashes, the
            // warning is cleared and the accent buttons are disabled, so a negative entry never
            // produces the coverage warning text.
            if (!TryReadFields(out double bufTop, out double bufBottom,
                               out double gap, out double bottomMargin))
            {
                _lblWarning.Text = "";
                _lblPlanCoverage.Text = "Plan coverage: --";
                _lblProfileCoverage.Text = "Profile coverage: --";
                UpdateAccentButtons(false);
                return;
            }
            // Worked example in internal units: paperH 800, BufferTop 50, BufferBottom 30 and
            // BottomMargin 20 give plan coverage 800 − 50 − 30 − 20 = 700. With Gap 100, profile
            // coverage is 800 − 100 − 20 = 680.
            double planCoverage = _paperH - bufTop - bufBottom - bottomMargin;
            double profileCoverage = _paperH - gap - bottomMargin;
            double unit = _unitFactor;
            string suffix = SheetAgentDialogBase.UnitSuffix(_sys);
            // Only the final coverage figure is multiplied by _unitFactor for display. The
            // subtraction terms printed before it are the internal-unit values returned by
            // TryReadFields.
            string planUnit = FormatForSys(planCoverage * unit);
            string profileUnit = FormatForSys(profileCoverage * unit);

            // Both status words switch to WARNING together whenever either coverage is zero or
            // negative, so a single failing layout marks both lines.
            string okWidth = planCoverage > 0 && profileCoverage > 0 ? "OK" : "WARNING";
            string okHeight = planCoverage > 0 && profileCoverage > 0 ? "OK" : "WARNING";
            _lblPlanCoverage.Text =
                "Plan       (W by H):  " + okWidth + " W "
                + _paperH.ToString("F2")
                + " - " + bufTop.ToString("F2")
                + " - " + bufBottom.ToString("F2")
                + " - " + bottomMargin.ToString("F2")
                + " = " + planCoverage.ToString("F2")
                + " " + suffix + "  " + okHeight + " H " + planUnit + " " + suffix;
            _lblProfileCoverage.Text =
                "Profile                       :  " + okWidth + " W "
                + _paperH.ToString("F2")
                + " - " + gap.ToString("F2")
                + " - " + bottomMargin.ToString("F2")
                + " = " + profileCoverage.ToString("F2")
                + " " + suffix + "  " + okHeight + " H " + profileUnit + " " + suffix;
            // The plan is checked first, so when both coverages fail only the plan message appears
            // until the plan values are corrected.
            if (planCoverage <= 0)
            {
                _lblWarning.Text = "WARNING Plan coverage would be zero or negative.";
            }
            else if (profileCoverage <= 0)
            {
                _lblWarning.Text = "WARNING Profile coverage would be zero or negative.";
            }
            else
            {
                _lblWarning.Text = "";
            }

            // The buttons are enabled only when ValidateAndCapture agrees. It repeats the parse
            // and both coverage checks independently of the label text set above.
            UpdateAccentButtons(ValidateAndCapture());
        }

        // -----------------------------------------------------------------
        // Validation + capture
        // -----------------------------------------------------------------

        private bool TryReadFields(out double bufTop, out double bufBottom,
                                   out double gap, out double bottomMargin)
        {
            // The outputs are zeroed first because every out parameter must be assigned before the
            // early returns. After a false result they carry no meaningful values.
            bufTop = bufBottom = gap = bottomMargin = 0.0;
            // Parsing goes through SheetAgentDialogBase.TryParseNumber, and the first box that
            // fails stops the read.
            if (!SheetAgentDialogBase.TryParseNumber(_txtTop.Text, out bufTop)) return false;
            if (!SheetAgentDialogBase.TryParseNumber(_txtBottom.Text, out bufBottom)) return false;
            if (!SheetAgentDialogBase.TryParseNumber(_txtGap.Text, out gap)) return false;
            if (!SheetAgentDialogBase.TryParseNumber(_txtBottomMargin.Text, out bottomMargin)) return false;

            // UI may be displaying a non-POINTS unit (mm or cm).
            // Convert UI values to paper internal units before
            // storing or passing to caller.
            double unit = _unitFactor;
            // Converts each typed value to internal units. For example, with a _unitFactor of 0.5,
            // a typed 10 becomes 20.
            bufTop /= unit; bufBottom /= unit; gap /= unit; bottomMargin /= unit;

            // Zero is accepted and only negative spacing is rejected; the check runs on the
            // converted values.
            if (bufTop < 0 || bufBottom < 0 || gap < 0 || bottomMargin < 0)
                return false;
            return true;
        }

        /// <summary>
        /// Returns true only when all four fields parse, none is negative, and both plan and
        /// profile coverage stay strictly positive. It writes no properties, so each click handler
        /// reads the fields again to capture them.
        /// </summary>
        private bool ValidateAndCapture()
        {
            if (!TryReadFields(out _, out _, out _, out _)) return false;

            if (!TryReadFields(out double bufTop, out double bufBottom,
                               out double gap, out double bottomMargin))
                return false;

            if (_paperH - bufTop - bufBottom - bottomMargin <= 0) return false;
            if (_paperH - gap - bottomMargin <= 0) return false;
            return true;
        }

        /// <summary>
        /// When validation passes, captures the converted values and closes as Previewed. A click
        /// while validation fails does nothing and leaves the dialog open.
        /// </summary>
        private void OnPreviewClick(object s, EventArgs e)
        {
            if (!ValidateAndCapture()) return;
            TryReadFields(out double t, out double b,
                          out double g, out double m);
            BufferTop = t; BufferBottom = b; Gap = g; BottomMargin = m;
            Action = ActionType.Previewed;
            Close();
        }

        /// <summary>
        /// Same capture as OnPreviewClick but reports Applied, so the caller takes the values
        /// without a preview pass.
        /// </summary>
        private void OnNextClick(object s, EventArgs e)
        {
            if (!ValidateAndCapture()) return;
            TryReadFields(out double t, out double b,
                          out double g, out double m);
            BufferTop = t; BufferBottom = b; Gap = g; BottomMargin = m;
            Action = ActionType.Applied;
            Close();
        }

        private void OnCancelClick(object s, EventArgs e)
        {
            Action = ActionType.Cancelled; Close();
        }

        /// <summary>
        /// In PostPreview mode the fields are read again. If they parse and are non-negative they
        /// are captured as Applied; coverage is not rechecked here, and a failed read turns
        /// Continue into Cancelled.
        /// </summary>
        private void OnContinueClick(object s, EventArgs e)
        {
            if (TryReadFields(out double t, out double b,
                             out double g, out double m))
            {
                BufferTop = t; BufferBottom = b; Gap = g; BottomMargin = m;
                Action = ActionType.Applied;
            }
            else
            {
                Action = ActionType.Cancelled;
            }
            Close();
        }

        /// <summary>
        /// Edit captures nothing, so the value properties keep their default of 0 after this
        /// button.
        /// </summary>
        private void OnEditClick(object s, EventArgs e)
        {
            Action = ActionType.Edit;
            Close();
        }

        private void OnPostPreviewCancelClick(object s, EventArgs e)
        {
            Action = ActionType.Cancelled; Close();
        }

        /// <summary>
        /// Static schematic of the sheet: a plan block over a profile block, dark bands for the top
        /// buffer and the bottom margin, badges A to D, and rotated dimension labels. Every
        /// position comes from fixed fractions of an 80 × 60 px sheet drawn at (140, 20), not from
        /// the dialog's values.
        /// </summary>
        private sealed class PpSheetLayoutCartoon : Panel
        {
            private static readonly Color SheetBorder = Color.FromArgb(80, 80, 80);
            private static readonly Color PlanFill = Color.FromArgb(216, 234, 250);
            private static readonly Color PlanBorder = Color.FromArgb(64, 117, 178);
            private static readonly Color ProfileFill = Color.FromArgb(250, 240, 215);
            private static readonly Color ProfileBorder = Color.FromArgb(178, 142, 64);
            private static readonly Color BadgeColor = Color.FromArgb(0, 128, 160);
            private static readonly Color BufferGuide = Color.FromArgb(0, 128, 160);

            public PpSheetLayoutCartoon()
            {
                Height = SheetAgentDialogBase.CartoonHeight;
                // Double buffering avoids flicker when the panel repaints.
                DoubleBuffered = true;
                BackColor = Color.White;
                BorderStyle = BorderStyle.FixedSingle;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                var g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.Clear(Color.White);

                int sheetX = 140, sheetY = 20;
                int sheetW = 80, sheetH = 60;
                // Trace for the fixed 60 px sheet: scale 0.3, startY 21.2, planBottom 50,
                // profileTop 53, profileBottom 74 and scaledMargin 3. The sheet itself spans y 20
                // to 80.
                float scale = sheetH / 200.0f;
                float startY = sheetY + 4.0f * scale;
                float planBottom = sheetY + sheetH * 0.5f;
                float profileTop = planBottom + sheetH * 0.05f;
                float profileBottom = profileTop + sheetH * 0.35f;
                float scaledMargin = sheetH * 0.05f;

                // Every font, pen and brush is created in a using block so its GDI resources are
                // released at the end of each paint.
                using (Font titleFont = new Font("Arial", 6.0F))
                using (Font planFont = new Font("Arial", 7.0F, FontStyle.Bold))
                using (Font profileFont = new Font("Arial", 7.0F, FontStyle.Bold))
                using (Pen sheetPen = new Pen(SheetBorder, 1.4f))
                using (Pen blankPen = new Pen(Color.FromArgb(200, 200, 200), 1.2f) { DashPattern = new float[] { 2, 2 } })
                using (Pen bufferPen = new Pen(BufferGuide, 1.0f) { DashPattern = new float[] { 4, 2 } })
                using (SolidBrush blankFill = new SolidBrush(Color.FromArgb(245, 245, 245)))
                using (SolidBrush bandFill = new SolidBrush(Color.FromArgb(60, 60, 60)))
                using (SolidBrush planFill = new SolidBrush(PlanFill))
                using (Pen planPen = new Pen(PlanBorder, 1.4f))
                using (SolidBrush profileFill = new SolidBrush(ProfileFill))
                using (Pen profilePen = new Pen(ProfileBorder, 1.4f))
                {
                    Rectangle sheetRect = new Rectangle(sheetX, sheetY, sheetW, sheetH);
                    g.FillRectangle(blankFill, sheetRect);
                    g.DrawRectangle(sheetPen, sheetRect);

                    // Math.Max keeps the block at least 8 px tall even if the fractions above are
                    // changed to give a tiny or negative height.
                    RectangleF planRect = new RectangleF(sheetX, startY,
                        sheetW,
                        Math.Max(8.0f, planBottom - startY));
                    g.FillRectangle(planFill, planRect);
                    g.DrawRectangle(planPen, planRect.X, planRect.Y, planRect.Width, planRect.Height);
                    DrawCentered(g, "P-Layout", planFont, Color.FromArgb(30, 80, 150),
                        sheetX, (int)(startY + (planBottom - startY) / 2.0f) - 4,
                        sheetW, 10);

                    // The profile height is clipped so the block stays above the bottom margin.
                    // With the current fractions, min(74, 80 − 3 = 77) − 53 gives 21 px.
                    RectangleF profileRect = new RectangleF(sheetX, profileTop,
                        sheetW,
                        Math.Max(8.0f, Math.Min(profileBottom, sheetY + sheetH - scaledMargin) - profileTop));
                    g.FillRectangle(profileFill, profileRect);
                    g.DrawRectangle(profilePen, profileRect.X, profileRect.Y, profileRect.Width, profileRect.Height);
                    DrawCentered(g, "Profile", profileFont, Color.FromArgb(130, 100, 30),
                        sheetX, (int)(profileTop + profileRect.Height / 2.0f) - 4,
                        sheetW, 10);

                    // Dashed guide at the plan bottom, extending 4 px past both sheet edges.
                    g.DrawLine(bufferPen, sheetX - 4, planBottom, sheetX + sheetW + 4, planBottom);

                    // The top band starts at 20 + 1 + 6 × 0.3 = 22.8, which is below startY
                    // (21.2). The computed height is therefore negative, and Math.Max draws a 2 px
                    // strip.
                    g.FillRectangle(bandFill,
                        sheetX + 1, sheetY + 1 + 6 * scale,
                        sheetW - 2, Math.Max(2.0f, startY - (sheetY + 1 + 6 * scale)));
                    // The bottom band sits just inside the sheet's lower edge, at y = 80 − 1 − 3 =
                    // 76 with a height of 3.
                    g.FillRectangle(bandFill,
                        sheetX + 1, sheetY + sheetH - 1 - scaledMargin,
                        sheetW - 2, Math.Max(1.0f, scaledMargin));
                    g.DrawRectangle(blankPen, sheetX + 2, sheetY + 2.0f,
                        sheetW - 4, Math.Max(2.0f, sheetH - 4.0f));
                    DrawCentered(g, "TOP", titleFont, Color.FromArgb(80, 80, 80),
                        sheetX, (int)(sheetY + 3.0f * scale), sheetW, 6);
                    DrawCentered(g, "BOTTOM", titleFont, Color.FromArgb(80, 80, 80),
                        sheetX, (int)(sheetY + sheetH - 3.0f * scale - 6.0f),
                        sheetW, 6);

                    // Badges sit 20 px left of the sheet. B is 1.5 px (5 × 0.3) above planBottom,
                    // at 48.5. C is at profile mid-height minus half a badge, 53 + 10.5 − 5 =
                    // 58.5. D is 10 px above the bottom band, at 67.
                    DrawBadge(g, "A", sheetX - 20, sheetY + 8);
                    const float B_LETTER_OFFSET_MM = 5.0f;
                    DrawBadge(g, "B",
                        sheetX - 20,
                        planBottom - B_LETTER_OFFSET_MM * scale);
                    DrawBadge(g, "C",
                        sheetX - 20,
                        profileTop + profileRect.Height / 2.0f - 5);
                    DrawBadge(g, "D",
                        sheetX - 20,
                        sheetY + sheetH - scaledMargin - 10);

                    // Each dimension line steps 15 px further right so the rotated labels do not
                    // overlap. The last two share the clipped profile bottom, so the spans chain
                    // without gaps.
                    DrawVerticalDim(g, sheetX + sheetW + 12, sheetY + 2.0f,
                        startY, "TopMargin");
                    DrawVerticalDim(g, sheetX + sheetW + 27, startY, planBottom,
                        "Plan heightTop - HeightVP - TopMargin - BufEnd");
                    DrawVerticalDim(g, sheetX + sheetW + 42, planBottom, profileTop,
                        "BufEnd");
                    DrawVerticalDim(g, sheetX + sheetW + 57, profileTop,
                        Math.Min(profileTop + profileRect.Height, sheetY + sheetH - scaledMargin),
                        "Profile heightTop - HeightVP - DrwBoundsHeight");
                    DrawVerticalDim(g, sheetX + sheetW + 72,
                        Math.Min(profileTop + profileRect.Height, sheetY + sheetH - scaledMargin),
                        sheetY + sheetH,
                        "BottomMargin");
                }
            }

            /// <summary>
            /// Creates and disposes its own brush and string format on each call, centring the text
            /// both horizontally and vertically within the given box.
            /// </summary>
            private static void DrawCentered(Graphics g, string text, Font font, Color color,
                int x, int y, int w, int h)
            {
                using (var br = new SolidBrush(color))
                using (var sf = new StringFormat()
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center,
                })
                {
                    g.DrawString(text, font, br, new RectangleF(x, y, w, h), sf);
                }
            }

            /// <summary>
            /// Draws a filled 10 px circle with (x, y) as its top-left corner and the letter
            /// centred in white.
            /// </summary>
            private static void DrawBadge(Graphics g, string letter, float x, float y)
            {
                const float size = 10.0f;
                using (var fill = new SolidBrush(BadgeColor))
                using (var font = new Font("Arial", 6.0F))
                using (var sf = new StringFormat()
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center,
                })
                {
                    g.FillEllipse(fill, new RectangleF(x, y, size, size));
                    g.DrawString(letter, font, Brushes.White,
                        new RectangleF(x, y, size, size), sf);
                }
            }

            /// <summary>
            /// Draws a vertical line from y1 to y2 with 8 px ticks at both ends, then the label
            /// turned 90° and placed beside the line's midpoint, 8 px to its right.
            /// </summary>
            private static void DrawVerticalDim(Graphics g, float x, float y1, float y2, string label)
            {
                using (Pen pen = new Pen(Color.FromArgb(140, 140, 140), 1.0f))
                using (Font dimFont = new Font("Arial", 5.0F, FontStyle.Regular))
                using (var sb = new SolidBrush(Color.FromArgb(140, 140, 140)))
                {
                    g.DrawLine(pen, x, y1, x, y2);
                    g.DrawLine(pen, x - 4, y1, x + 4, y1);
                    g.DrawLine(pen, x - 4, y2, x + 4, y2);
                    // Rotated label text
                    var state = g.Save();
                    g.TranslateTransform(x + 8, (y1 + y2) / 2.0f);
                    g.RotateTransform(90);
                    // The offset of two pixels per character roughly centres the rotated text on
                    // the midpoint, and −6 shifts it sideways off the line.
                    g.DrawString(label, dimFont, sb, -label.Length * 2.0f, -6);
                    g.Restore(state);
                }
            }
        }
    }

    // =====================================================================
    // Dialog 2 — MvLayoutAdjustmentSimple
    // =====================================================================
    //
    // Slimmer sibling of MvLayoutAdjustmentDialog. Only two knobs are
    // exposed:
    //
    //   - Gap          empty space between the layout block and the
    //                  bottom edge of the sheet.
    //   - BottomMargin paper bottom → layout bottom edge.
    //
    // The readout shows the remaining coverage
    // (H_paper - Gap - BottomMargin).
    internal class MvLayoutAdjustmentSimpleDialog : SheetAgentDialogBase
    {
        /// <summary>
        /// Same outcomes as the full dialog: Previewed from Preview, Applied from Next or a
        /// parseable Continue, Edit from Edit, and Cancelled otherwise, including a plain window
        /// close.
        /// </summary>
        internal enum ActionType
        {
            Cancelled,
            Previewed,
            Applied,
            Edit,
        }

        // Mode controls which buttons the dialog exposes.
        //  - Editing    : Preview + Next + Cancel (pre-preview)
        //  - PostPreview: Continue + Edit + Cancel (post-preview)
        internal enum Mode { Editing, PostPreview }

        /// <summary>
        /// Defaults to Cancelled. Gap and BottomMargin hold internal-unit values only after
        /// Preview, Next or a successful Continue.
        /// </summary>
        public ActionType Action { get; private set; } = ActionType.Cancelled;
        public double Gap { get; private set; }
        public double BottomMargin { get; private set; }

        private readonly double _initGap;
        private readonly double _initBottomMargin;
        private readonly double _paperH;
        private readonly bool _stackGapVisible;
        private readonly int _planScale;
        private readonly double _unitFactor;
        private readonly UnitSystem _sys;
        /// <summary>
        /// Passed to the cartoon's constructor in BuildLayout.
        /// </summary>
        private readonly int _vpCount;
        private readonly string _workflowName;
        private readonly Mode _mode;

        private TextBox _txtGap;
        private TextBox _txtBottomMargin;
        private Label _lblCoverage;
        private Label _lblWarning;

        public MvLayoutAdjustmentSimpleDialog(
            double initGap,
            double initBottomMargin,
            double paperH,
            int planScale,
            double unitFactor,
            UnitSystem sys,
            int vpCount,
            string workflowName,
            Mode mode = Mode.Editing,
            bool stackGapVisible = false)
        {
            _initGap = initGap;
            _initBottomMargin = initBottomMargin;
            _paperH = paperH;
            _stackGapVisible = stackGapVisible;
            _planScale = planScale;
            _unitFactor = unitFactor;
            _sys = sys;
            _vpCount = vpCount;
            _workflowName = workflowName;
            _mode = mode;

            BuildLayout();
        }

        private void BuildLayout()
        {
            // The workflow-specific prefix from ModelPrefix.Mv is prepended to both title
            // variants.
            string prefix = ModelPrefix.Mv(_workflowName);
            Text = _mode == Mode.PostPreview
                ? prefix + "MV Layout Adjustment (Step 1) — Preview complete"
                : prefix + "MV Layout Adjustment (Step 1)";
            LabelMaxWidth = 600;

            // Same stacking approach as the full dialog without the buffers section: spacing,
            // cartoon, readout and warning are placed top to bottom, each from the Bottom of the
            // control above it.
            var sectionSpacing = BuildSectionSpacing();
            var cartoon = new StackedSheetLayoutCartoon(_vpCount);
            cartoon.Width = 360;
            var readout = BuildReadoutPanel();
            _lblWarning = new Label
            {
                AutoSize = false, Text = "",
                ForeColor = Color.Red,
                Font = new Font(Label1.Font.FontFamily, 9.0F, FontStyle.Bold),
                TextAlign = ContentAlignment.MiddleLeft,
            };

            var panel = new Panel
            {
                Width = ClientWidth - FormMargin * 2,
                AutoSize = true,
            };
            panel.Controls.Add(sectionSpacing);
            cartoon.Location = new Point((panel.Width - cartoon.Width) / 2,
                sectionSpacing.Bottom + 12);
            panel.Controls.Add(cartoon);
            readout.Location = new Point(0, cartoon.Bottom + 8);
            readout.Width = panel.Width;
            panel.Controls.Add(readout);
            _lblWarning.Left = FormMargin; _lblWarning.Top = readout.Bottom + 8;
            _lblWarning.Width = panel.Width - FormMargin * 2;
            _lblWarning.Height = 20;
            panel.Controls.Add(_lblWarning);
            panel.Height = _lblWarning.Bottom;
            panel.Location = new Point(FormMargin, FormMargin);
            Controls.Add(panel);

            var buttonRow = BuildButtonRow();
            Controls.Add(buttonRow);

            // The window height tracks the content panel plus the reserved button zone.
            Height = SheetAgentDialogBase.ComputeContentHeight(
                panel.Bottom, SheetAgentDialogBase.ButtonRowZone);

            // Handlers are attached only once the labels exist, and the direct call seeds the
            // readout and button state for the initial values.
            _txtGap.TextChanged   += (_, __) => UpdateReadout();
            _txtBottomMargin.TextChanged += (_, __) => UpdateReadout();
            UpdateReadout();
        }

        /// <summary>
        /// Two rows, Gap then BottomMargin, each label 8 px below the one above, with the box at a
        /// 100 px indent and the unit suffix after the box.
        /// </summary>
        private Control BuildSectionSpacing()
        {
            var panel = new Panel
            {
                AutoSize = true,
            };

            var lblHeader = new Label
            {
                Text = "Spacing",
                Left = FormMargin,
                Top = 0,
                AutoSize = true,
                Font = new Font(Label1.Font, FontStyle.Bold),
                UseMnemonic = false,
            };
            panel.Controls.Add(lblHeader);

            var lblG = new Label
            {
                Text = "Gap",
                Left = FormMargin,
                Top = lblHeader.Bottom + 8,
                AutoSize = true,
                Font = Label1.Font,
                UseMnemonic = false,
            };
            _txtGap = NumericUpDown(UIValueString(_initGap));
            _txtGap.Left = FormMargin + 100;
            _txtGap.Top = lblG.Top - 2;
            var lblGu = new Label
            {
                Text = SheetAgentDialogBase.UnitSuffix(_sys),
                Left = _txtGap.Right + SheetAgentDialogBase.InputLabelGap,
                Top = lblG.Top,
                AutoSize = true,
                Font = Label1.Font,
                UseMnemonic = false,
            };

            panel.Controls.Add(lblG);
            panel.Controls.Add(_txtGap);
            panel.Controls.Add(lblGu);

            var lblM = new Label
            {
                Text = "BottomMargin",
                Left = FormMargin,
                Top = lblG.Bottom + 8,
                AutoSize = true,
                Font = Label1.Font,
                UseMnemonic = false,
            };
            _txtBottomMargin = NumericUpDown(UIValueString(_initBottomMargin));
            _txtBottomMargin.Left = FormMargin + 100;
            _txtBottomMargin.Top = lblM.Top - 2;
            var lblMu = new Label
            {
                Text = SheetAgentDialogBase.UnitSuffix(_sys),
                Left = _txtBottomMargin.Right + SheetAgentDialogBase.InputLabelGap, Top = lblM.Top,
                AutoSize = true, Font = Label1.Font,
                UseMnemonic = false,
            };

            panel.Controls.Add(lblM);
            panel.Controls.Add(_txtBottomMargin);
            panel.Controls.Add(lblMu);
            return panel;
        }

        /// <summary>
        /// A single fixed-width label; the panel's height ends at its bottom so the warning label
        /// can be stacked below.
        /// </summary>
        private Control BuildReadoutPanel()
        {
            var panel = new Panel { AutoSize = true };

            _lblCoverage = new Label
            {
                Text = "", Left = FormMargin, Top = 0,
                AutoSize = false, Width = 560,
                Font = new Font(Label1.Font, FontStyle.Bold),
            };
            panel.Controls.Add(_lblCoverage);

            panel.Height = _lblCoverage.Bottom;
            return panel;
        }

        // ----- button rows (mirror MvLayoutAdjustmentDialog) -----

        private Control BuildButtonRow()
        {
            // Matches the full dialog's buttons: Continue, Edit and Cancel after a preview, and
            // otherwise Preview and Next flagged true with a plain Cancel.
            if (_mode == Mode.PostPreview)
            {
                return MakeButtonRow(
                    OnContinueClick, OnEditClick, OnPostPreviewCancelClick,
                    Tuple.Create("Continue", false, (EventHandler)null),
                    Tuple.Create("Edit",     false, (EventHandler)null),
                    Tuple.Create("Cancel",   false, (EventHandler)null));
            }
            return MakeButtonRow(
                OnPreviewClick, OnNextClick, OnCancelClick,
                Tuple.Create("Preview", true,  (EventHandler)null),
                Tuple.Create("Next",    true,  (EventHandler)null),
                Tuple.Create("Cancel",  false, (EventHandler)null));
        }

        // ----- live readout -----

        private void UpdateReadout()
        {
            // Unparseable or negative input shows dashes, clears the warning and disables the
            // accent buttons.
            if (!TryReadFields(out double gap, out double bottomMargin))
            {
                _lblWarning.Text = "";
                _lblCoverage.Text = "Coverage: --";
                UpdateAccentButtons(false);
                return;
            }
            // For example, paperH 800, Gap 100 and BottomMargin 20 give coverage 680, while Gap
            // 790 would give −10 and the WARNING text.
            double coverage = _paperH - gap - bottomMargin;
            double unit = _unitFactor;
            string suffix = SheetAgentDialogBase.UnitSuffix(_sys);
            string coverageUnit = FormatForSys(coverage * unit);
            string ok = coverage > 0 ? "OK" : "WARNING";
            _lblCoverage.Text =
                "Coverage                :  " + ok + " W "
                + _paperH.ToString("F2")
                + " - " + gap.ToString("F2")
                + " - " + bottomMargin.ToString("F2")
                + " = " + coverage.ToString("F2")
                + " " + suffix + "  " + ok + " H " + coverageUnit + " " + suffix;
            _lblWarning.Text = coverage <= 0
                ? "WARNING Coverage would be zero or negative."
                : "";

            // The button state follows ValidateAndCapture, which repeats the parse and the
            // strictly-positive coverage check.
            UpdateAccentButtons(ValidateAndCapture());
        }

        // ----- validation + capture -----

        private bool TryReadFields(out double gap, out double bottomMargin)
        {
            // The outputs are zeroed so the early returns compile; after a false result they carry
            // no meaningful values.
            gap = bottomMargin = 0.0;
            if (!SheetAgentDialogBase.TryParseNumber(_txtGap.Text, out gap)) return false;
            if (!SheetAgentDialogBase.TryParseNumber(_txtBottomMargin.Text, out bottomMargin)) return false;

            // UI may be displaying a non-POINTS unit (mm or cm).
            double unit = _unitFactor;
            // Divides by _unitFactor to get back to internal units, so a factor of 2 turns a typed
            // 40 into 20.
            gap /= unit; bottomMargin /= unit;

            // Zero passes and only negatives are rejected.
            if (gap < 0 || bottomMargin < 0) return false;
            return true;
        }

        /// <summary>
        /// True only for parseable, non-negative values whose coverage stays above zero. It
        /// captures nothing itself and leaves that to the click handlers.
        /// </summary>
        private bool ValidateAndCapture()
        {
            if (!TryReadFields(out _, out _)) return false;
            if (!TryReadFields(out double gap, out double bottomMargin)) return false;
            if (_paperH - gap - bottomMargin <= 0) return false;
            return true;
        }

        /// <summary>
        /// On a valid form, stores the internal-unit values and closes as Previewed; otherwise the
        /// click is ignored.
        /// </summary>
        private void OnPreviewClick(object s, EventArgs e)
        {
            if (!ValidateAndCapture()) return;
            TryReadFields(out double g, out double m);
            Gap = g; BottomMargin = m;
            Action = ActionType.Previewed; Close();
        }

        /// <summary>
        /// Same as OnPreviewClick but closes as Applied.
        /// </summary>
        private void OnNextClick(object s, EventArgs e)
        {
            if (!ValidateAndCapture()) return;
            TryReadFields(out double g, out double m);
            Gap = g; BottomMargin = m;
            Action = ActionType.Applied; Close();
        }

        private void OnCancelClick(object s, EventArgs e)
        {
            Action = ActionType.Cancelled; Close();
        }

        /// <summary>
        /// Confirm step after a preview: only the parse and sign checks apply, and a failed read is
        /// reported as Cancelled.
        /// </summary>
        private void OnContinueClick(object s, EventArgs e)
        {
            if (TryReadFields(out double g, out double m))
            {
                Gap = g; BottomMargin = m;
                Action = ActionType.Applied;
            }
            else
            {
                Action = ActionType.Cancelled;
            }
            Close();
        }

        /// <summary>
        /// Closes as Edit without touching Gap or BottomMargin.
        /// </summary>
        private void OnEditClick(object s, EventArgs e)
        {
            Action = ActionType.Edit;
            Close();
        }

        private void OnPostPreviewCancelClick(object s, EventArgs e)
        {
            Action = ActionType.Cancelled; Close();
        }

        /// <summary>
        /// Simplified schematic of a single stacked plan/profile block on an 80 × 60 px sheet, with
        /// a top buffer band and three dimension spans. All of it comes from fixed proportions
        /// rather than the dialog's values.
        /// </summary>
        private sealed class StackedSheetLayoutCartoon : Panel
        {
            private static readonly Color SheetBorder = Color.FromArgb(80, 80, 80);
            private static readonly Color PlanFill = Color.FromArgb(216, 234, 250);
            private static readonly Color PlanBorder = Color.FromArgb(64, 117, 178);
            private static readonly Color BadgeColor = Color.FromArgb(0, 128, 160);
            private readonly int _vpCount;

            public StackedSheetLayoutCartoon(int vpCount)
            {
                Height = SheetAgentDialogBase.CartoonHeight;
                DoubleBuffered = true;
                BackColor = Color.White;
                BorderStyle = BorderStyle.FixedSingle;
                _vpCount = vpCount;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                var g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.Clear(Color.White);

                int sheetX = 140, sheetY = 20;
                int sheetW = 80, sheetH = 60;
                // Trace: planH 42, planTop 28, planBot 70 and scale 0.3. The sheet bottom is at
                // 80, so the Gap span runs from 70 to 80.
                float planH = sheetH * 0.7f;
                float planTop = sheetY + 8;
                float planBot = planTop + planH;
                float scale = sheetH / 200.0f;

                using (Font planFont = new Font("Arial", 8.0F, FontStyle.Bold))
                using (Pen sheetPen = new Pen(SheetBorder, 1.4f))
                using (Pen planPen = new Pen(PlanBorder, 1.4f))
                using (SolidBrush blankFill = new SolidBrush(Color.FromArgb(245, 245, 245)))
                using (SolidBrush planFill = new SolidBrush(PlanFill))
                using (var fill = new SolidBrush(Color.FromArgb(60, 60, 60)))
                {
                    Rectangle sheetRect = new Rectangle(sheetX, sheetY, sheetW, sheetH);
                    g.FillRectangle(blankFill, sheetRect);
                    g.DrawRectangle(sheetPen, sheetRect);

                    // sheetY + 8 equals planTop, so this rectangle matches the span marked by the
                    // middle dimension line.
                    RectangleF planRect = new RectangleF(sheetX, sheetY + 8, sheetW, planH);
                    g.FillRectangle(planFill, planRect);
                    g.DrawRectangle(planPen, planRect.X, planRect.Y, planRect.Width, planRect.Height);
                    DrawCentered(g, "P-Layout", planFont, Color.FromArgb(30, 80, 150),
                        sheetX, (int)(planTop + planH / 2.0f) - 4,
                        sheetW, 10);

                    // The band starts at 22.8 and reaches planTop (28), giving 5.2 px; Math.Max
                    // keeps it at least 2 px tall.
                    g.FillRectangle(fill,
                        sheetX + 1, sheetY + 1 + 6 * scale,
                        sheetW - 2, Math.Max(2, planTop - (sheetY + 1 + 6 * scale)));

                    // Dimension lines sit 12, 18 and 30 px right of the sheet. They chain from the
                    // sheet's top inset to planTop, from planTop to planBot, and from planBot to
                    // the sheet bottom.
                    DrawVerticalDim(g, sheetX + sheetW + 12,
                        sheetY + 2, planTop, "TopMargin");
                    DrawVerticalDim(g, sheetX + sheetW + 18, planTop, planBot,
                        "Plan/Profile");
                    DrawVerticalDim(g, sheetX + sheetW + 30, planBot, sheetY + sheetH,
                        "Gap");
                }
            }

            /// <summary>
            /// Centres the text within the given box using a short-lived brush and string format.
            /// </summary>
            private static void DrawCentered(Graphics g, string text, Font font, Color color,
                int x, int y, int w, int h)
            {
                using (var br = new SolidBrush(color))
                using (var sf = new StringFormat()
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center,
                })
                {
                    g.DrawString(text, font, br, new RectangleF(x, y, w, h), sf);
                }
            }

            /// <summary>
            /// Draws the span with end ticks and a label turned 90° beside its midpoint; Save and
            /// Restore keep the rotation local to this call.
            /// </summary>
            private static void DrawVerticalDim(Graphics g, float x, float y1, float y2, string label)
            {
                using (Pen pen = new Pen(Color.FromArgb(140, 140, 140), 1.0f))
                using (Font dimFont = new Font("Arial", 5.0F, FontStyle.Regular))
                using (var sb = new SolidBrush(Color.FromArgb(140, 140, 140)))
                {
                    g.DrawLine(pen, x, y1, x, y2);
                    g.DrawLine(pen, x - 4, y1, x + 4, y1);
                    g.DrawLine(pen, x - 4, y2, x + 4, y2);
                    // Rotated label text
                    var state = g.Save();
                    g.TranslateTransform(x + 8, (y1 + y2) / 2.0f);
                    g.RotateTransform(90);
                    g.DrawString(label, dimFont, sb, -label.Length * 2.0f, -6);
                    g.Restore(state);
                }
            }
        }
    }

// =====================================================================
// Dialog 3 — MvPatternPicker (menu-driven pattern selection)
// =====================================================================
//
// Menu-driven selection of the MV alignment pattern, a thin subclass
// over ChoiceButtonDialog: one button per pattern.
internal class MvPatternPickerDialog : ChoiceButtonDialog
{
    /// <summary>
    /// Chooses which set of pattern buttons is offered. Patterns maps each mode to an ordered list,
    /// and that order is the button order.
    /// </summary>
    internal enum Mode
    {
        PathAlignment,          // Path + Alignment
        PathAlignmentFree,      // Path + Alignment + Free
        ArrayPathAlignmentFree, // Array + Path + Alignment + Free
    }

    /// <summary>
    /// Cancelled never appears in a button list; Picked returns it when no valid button index is
    /// available.
    /// </summary>
    internal enum Pattern { Cancelled, Path, Alignment, Free, Array }

    /// <summary>
    /// Maps the base dialog's SelectedIndex back through _byIndex. If SelectedIndex is not an int,
    /// is negative or is past the end of the list, the result is Cancelled. For example, index 0
    /// under ArrayPathAlignmentFree gives Array.
    /// </summary>
    public Pattern Picked =>
        SelectedIndex is int i && i >= 0 && i < _byIndex.Length ? _byIndex[i] : Pattern.Cancelled;

    /// <summary>
    /// Indexed by button position to find the chosen Pattern.
    /// </summary>
    private readonly Pattern[] _byIndex;

    /// <summary>
    /// The fallback arm applies only to Mode values outside the three named members, and for those
    /// it offers Path, Alignment and Free.
    /// </summary>
    private static Pattern[] Patterns(Mode mode) => mode switch
    {
        Mode.PathAlignment       => new[] { Pattern.Path, Pattern.Alignment },
        Mode.PathAlignmentFree   => new[] { Pattern.Path, Pattern.Alignment, Pattern.Free },
        Mode.ArrayPathAlignmentFree => new[] { Pattern.Array, Pattern.Path, Pattern.Alignment, Pattern.Free },
        _ => new[] { Pattern.Path, Pattern.Alignment, Pattern.Free },
    };

    /// <summary>
    /// Path and Alignment captions come from JalraTixBrand, while Free and Array use two-line
    /// literal captions split by a newline. Any other value gives an empty caption.
    /// </summary>
    private static string Caption(Pattern p) => p switch
    {
        Pattern.Path       => JalraTixBrand.PathDialogTitle(),
        Pattern.Alignment  => JalraTixBrand.AlignmentDialogTitle(),
        Pattern.Free       => "Free\n(customizable layout)",
        Pattern.Array      => "Array\n(row / column grid)",
        _                  => "",
    };

    /// <summary>
    /// Builds the option list in Patterns order, pairing each caption with a null help text, so
    /// list position i matches the pattern at index i.
    /// </summary>
    private static System.Collections.Generic.List<(string caption, string helpText)> Options(Mode mode) =>
        Patterns(mode).Select(p => (Caption(p), (string)null)).ToList();
}
}
