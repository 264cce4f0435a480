/*
 * A modal sheet dialog that lets the user pick a hatch pattern name from a fixed list, a scale, an
 * angle in degrees, a target page (A, B or, when allowed, both) and a save-as-default flag, while
 * a preview draws a simple picture of the choice. The constructor runs BuildLayout, which creates
 * every control from the values passed in. The list and the two numeric boxes then feed
 * RefreshPreview, which pushes pattern, scale and angle into the nested PreviewPanel, whose paint
 * handler calls the static HatchCartoonRenderer. The result properties keep their defaults until
 * Capture copies the control state into them, on OK or on a double-click in the pattern list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace JalraTix.Tool;

internal class MvKeymapHatchDialog : SheetAgentDialogBase
{
    /// <summary>
    /// The outcome reported to the caller; it stays Cancelled unless Capture runs.
    /// </summary>
    internal enum ActionType
    {
        Cancelled,
        Applied
    }

    /// <summary>
    /// These are the only names the list offers, and an initial pattern that is not found here is
    /// replaced by SOLID. Every entry has its own case in HatchCartoonRenderer.Draw.
    /// </summary>
    public static readonly string[] Patterns = new string[13]
    {
        "SOLID", "ANSI31", "ANSI32", "ANSI33", "ANSI34", "ANSI35", "ANSI36", "ANSI37", "ANSI38", "EARTH",
        "GRAVEL", "GRASS", "DOTS"
    };

    /// <summary>
    /// When false, the Both radio button is hidden.
    /// </summary>
    private readonly bool _hasBoth;

    private readonly bool _fromRegistry;

    /// <summary>
    /// Constructor values are kept in fields because the controls that show them are only created
    /// afterwards, in BuildLayout.
    /// </summary>
    private readonly KeymapTarget _initTarget;

    private readonly string? _initPattern;

    private readonly double _initScale;

    private readonly double _initAngle;

    private RadioButton? _radTargetA;

    private RadioButton? _radTargetB;

    private RadioButton? _radTargetBoth;

    private NumericUpDown? _numScale;

    private NumericUpDown? _numAngle;

    private CheckBox? _chkSaveDefault;

    private PreviewPanel? _preview;

    private ListBox? _lstPatterns;

    /// <summary>
    /// Once BuildLeftColumn has run, this always holds one of Patterns; RefreshPreview and Capture
    /// fall back to SOLID while it is null.
    /// </summary>
    private string? _selectedPattern;

    /// <summary>
    /// The caller reads these result properties after the dialog closes; their initial values match
    /// the fallbacks used in RefreshPreview and Capture.
    /// </summary>
    public ActionType Action { get; private set; } = ActionType.Cancelled;

    public KeymapTarget Target { get; private set; } = KeymapTarget.A;

    public string Pattern { get; private set; } = "SOLID";

    public double Scale { get; private set; } = 1.0;

    public double AngleDegrees { get; private set; } = 45.0;

    public bool SaveAsDefault { get; private set; } = true;

    /// <summary>
    /// Stores the initial values and builds every control at once, so the dialog is complete before
    /// it is shown.
    /// </summary>
    public MvKeymapHatchDialog(bool hasBoth, KeymapTarget initialTarget, string? initialPattern, double initialScale, double initialAngleDegrees, bool fromRegistry)
    {
        _hasBoth = hasBoth;
        _initTarget = initialTarget;
        _initPattern = initialPattern;
        _initScale = initialScale;
        _initAngle = initialAngleDegrees;
        _fromRegistry = fromRegistry;
        BuildLayout();
    }

    private void BuildLayout()
    {
        base.Text = "Keymap Hatch";
        base.ClientSize = new Size(720, 460);
        base.MinimumSize = new Size(720, 460);
        // The sections are built in this order, so _preview is still null while the list and
        // numeric boxes receive their first values. RefreshPreview returns early in that case, and
        // the call at the end pushes the initial pattern, scale and angle once the preview exists.
        Control root = BuildTargetSection();
        Control leftColumn = BuildLeftColumn();
        Control previewPanel = BuildPreviewPanel();
        // The position and size set in BuildPreviewPanel are replaced here: the preview sits 10
        // pixels below the target section and stretches with all four anchors when the dialog is
        // resized.
        previewPanel.Top = root.Bottom + 10;
        previewPanel.Left = 10;
        previewPanel.Width = 700;
        previewPanel.Height = 380;
        previewPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
        base.SheetContentColumn.Controls.Add(root);
        base.SheetContentColumn.Controls.Add(leftColumn);
        base.SheetContentColumn.Controls.Add(previewPanel);
        base.AcceptButton = base.BtnOK;
        base.CancelButton = base.BtnCancel;
        // OK only records the control values through Capture; this handler does not close the form
        // itself.
        base.BtnOK.Click += OnOkClick;
        base.BtnCancel.Click += OnCancelClick;
        RefreshPreview();
    }

    private Control BuildTargetSection()
    {
        FlowLayoutPanel section = MakeSection("Target");
        section.Height = 56;
        _radTargetA = new RadioButton
        {
            Text = "Page A",
            AutoSize = true,
            Width = 100,
            Checked = (_initTarget == KeymapTarget.A),
            Tag = KeymapTarget.A
        };
        _radTargetB = new RadioButton
        {
            Text = "Page B",
            AutoSize = true,
            Width = 100,
            Checked = (_initTarget == KeymapTarget.B),
            Tag = KeymapTarget.B
        };
        _radTargetBoth = new RadioButton
        {
            Text = "Both (A+B)",
            AutoSize = true,
            Width = 130,
            Checked = (_initTarget == KeymapTarget.Both),
            Tag = KeymapTarget.Both
        };
        _radTargetA.Margin = new Padding(0, 10, 30, 0);
        _radTargetB.Margin = new Padding(0, 10, 30, 0);
        _radTargetBoth.Margin = new Padding(0, 10, 0, 0);
        section.Controls.Add(_radTargetA);
        section.Controls.Add(_radTargetB);
        section.Controls.Add(_radTargetBoth);
        // The button is hidden rather than removed, so it still exists for Capture to read.
        _radTargetBoth.Visible = _hasBoth;
        return section;
    }

    private Control BuildLeftColumn()
    {
        FlowLayoutPanel col = new FlowLayoutPanel
        {
            FlowDirection = FlowDirection.TopDown,
            WrapContents = false,
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            Padding = new Padding(4),
            Top = 76,
            Left = 10
        };
        FlowLayoutPanel flowLayoutPanel = MakeSection("Pattern");
        flowLayoutPanel.Width = 280;
        flowLayoutPanel.Height = 220;
        _lstPatterns = new ListBox
        {
            Width = 140,
            Height = 200,
            SelectionMode = SelectionMode.One
        };
        ListBox val = _lstPatterns;
        object[] items = Patterns;
        val.Items.AddRange(items);
        // Normalises the caller's pattern before the lookup: " ansi31 " becomes "ANSI31" and is
        // selected, while null or a name not in Patterns, such as "BRICK", falls back to SOLID.
        string? initial = _initPattern?.Trim().ToUpperInvariant();
        _selectedPattern = (initial != null && Array.IndexOf(Patterns, initial) >= 0) ? initial : "SOLID";
        val.SelectedItem = _selectedPattern;
        // The handlers are attached after the initial selection, so setting SelectedItem above
        // does not go through OnPatternSelected.
        val.SelectedIndexChanged += OnPatternSelected;
        val.DoubleClick += OnPatternDoubleClick;
        FlowLayoutPanel scaleAngleRow = new FlowLayoutPanel
        {
            FlowDirection = FlowDirection.TopDown,
            WrapContents = false,
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            Padding = new Padding(4)
        };
        scaleAngleRow.Controls.Add(MakeFieldLabel("Scale"));
        // NumericUpDown does not accept a Value outside Minimum..Maximum, so the initial scale is
        // clamped first: an initial scale of 5000 starts as 1000, and 0 starts as 0.01.
        _numScale = new NumericUpDown
        {
            DecimalPlaces = 3,
            Minimum = 0.01m,
            Maximum = 1000m,
            Increment = 0.1m,
            Value = ClampDec(new decimal(_initScale), 0.01m, 1000m),
            Width = 120
        };
        _numScale.ValueChanged += OnScaleChanged;
        scaleAngleRow.Controls.Add(_numScale);
        scaleAngleRow.Controls.Add(MakeFieldLabel("Angle (deg)"));
        // The angle is clamped the same way, so an initial 400 degrees starts as 360 rather than
        // being wrapped to 40.
        _numAngle = new NumericUpDown
        {
            DecimalPlaces = 2,
            Minimum = -360m,
            Maximum = 360m,
            Increment = 1m,
            Value = ClampDec(new decimal(_initAngle), -360m, 360m),
            Width = 120
        };
        _numAngle.ValueChanged += OnAngleChanged;
        scaleAngleRow.Controls.Add(_numAngle);
        flowLayoutPanel.Controls.Add(val);
        flowLayoutPanel.Controls.Add(scaleAngleRow);
        col.Controls.Add(flowLayoutPanel);
        // Starts from SaveAsDefault, which is true until Capture changes it.
        _chkSaveDefault = new CheckBox
        {
            Text = "\u5c07\u6b64\u7d44\u5408\u8a18\u70ba\u9810\u8a2d\uff08\u4e0b\u6b21\u4e0d\u6703\u518d\u554f\uff09",
            AutoSize = true,
            Checked = SaveAsDefault,
            Margin = new Padding(0, 6, 0, 0)
        };
        col.Controls.Add(_chkSaveDefault);
        return col;
    }

    private Control BuildPreviewPanel()
    {
        // BuildLayout overwrites the size and position given here; the colours and border set here
        // are kept.
        _preview = new PreviewPanel
        {
            Width = 360,
            Height = 300,
            Left = 300,
            Top = 76,
            BackColor = Color.FromArgb(60, 60, 80),
            BorderStyle = BorderStyle.FixedSingle
        };
        return _preview;
    }

    private void OnPatternSelected(object s, EventArgs e)
    {
        // A change that leaves no string selected is ignored.
        if (_lstPatterns?.SelectedItem is string pattern)
        {
            SelectPattern(pattern);
        }
    }

    /// <summary>
    /// RefreshPreview reads scale and angle back from the controls itself, so these handlers pass
    /// nothing along.
    /// </summary>
    private void OnScaleChanged(object s, EventArgs e)
    {
        RefreshPreview();
    }

    private void OnAngleChanged(object s, EventArgs e)
    {
        RefreshPreview();
    }

    /// <summary>
    /// A double-click accepts the dialog in one step: it captures every control, not just the
    /// pattern, and closes with OK.
    /// </summary>
    private void OnPatternDoubleClick(object s, EventArgs e)
    {
        Capture();
        base.DialogResult = DialogResult.OK;
        Close();
    }

    private void OnOkClick(object s, EventArgs e)
    {
        Capture();
    }

    private void OnCancelClick(object s, EventArgs e)
    {
        // Only Action changes here; Target, Pattern and the other result properties keep whatever
        // values they already had.
        Action = ActionType.Cancelled;
    }

    private void SelectPattern(string pattern)
    {
        _selectedPattern = pattern;
        RefreshPreview();
    }

    /// <summary>
    /// Each PreviewPanel setter invalidates the panel, so this causes a repaint with the new
    /// values. The fallbacks SOLID, 1 and 45 match the defaults of the result properties.
    /// </summary>
    private void RefreshPreview()
    {
        if (_preview == null)
        {
            return;
        }
        _preview.Pattern = _selectedPattern ?? "SOLID";
        _preview.Scale = (double)(_numScale?.Value ?? 1m);
        _preview.AngleDegrees = (double)(_numAngle?.Value ?? 45m);
    }

    private void Capture()
    {
        // B is tested first, then Both; anything else, including no checked button, gives A.
        Target = (_radTargetB?.Checked ?? false) ? KeymapTarget.B : ((_radTargetBoth?.Checked ?? false) ? KeymapTarget.Both : KeymapTarget.A);
        Pattern = _selectedPattern ?? "SOLID";
        Scale = (double)(_numScale?.Value ?? 1m);
        AngleDegrees = (double)(_numAngle?.Value ?? 45m);
        // Without the checkbox the value stays true.
        SaveAsDefault = _chkSaveDefault?.Checked ?? true;
        Action = ActionType.Applied;
    }

    /// <summary>
    /// Limits v to the closed range lo..hi. For example, (5000, 0.01, 1000) gives 1000 and (-5,
    /// 0.01, 1000) gives 0.01. Callers pass lo &lt;= hi.
    /// </summary>
    private static decimal ClampDec(decimal v, decimal lo, decimal hi)
    {
        if (v < lo)
        {
            return lo;
        }
        if (v > hi)
        {
            return hi;
        }
        return v;
    }

    /// <summary>
    /// Creates a horizontal, auto-sizing row whose first child is a label with the title; callers
    /// append their own controls after it.
    /// </summary>
    private static FlowLayoutPanel MakeSection(string title)
    {
        FlowLayoutPanel section = new FlowLayoutPanel
        {
            FlowDirection = FlowDirection.LeftToRight,
            WrapContents = false,
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            Padding = new Padding(4),
            Margin = new Padding(0, 4, 0, 6)
        };
        section.Controls.Add(MakeFieldLabel(title));
        return section;
    }

    /// <summary>
    /// The width w is applied only when it is positive, so the default 0 leaves the size to
    /// AutoSize. The top margin of 5 pixels lines the label up with the inputs beside it.
    /// </summary>
    private static Label MakeFieldLabel(string text, int w = 0)
    {
        Label obj = new Label
        {
            Text = text,
            AutoSize = true
        };
        if (w > 0)
        {
            obj.Width = w;
        }
        obj.TextAlign = ContentAlignment.TopLeft;
        obj.Margin = new Padding(0, 5, 8, 0);
        return obj;
    }

    /// <summary>
    /// A panel that holds the three preview values and repaints whenever any of them is set.
    /// </summary>
    private sealed class PreviewPanel : Panel
    {
        private string _pattern = "SOLID";

        private double _scale = 1.0;

        private double _angleDegrees = 45.0;

        public string Pattern
        {
            get
            {
                return _pattern;
            }
            set
            {
                // A null pattern is stored as SOLID, so OnPaint never passes null to the renderer.
                _pattern = value ?? "SOLID";
                Invalidate();
            }
        }

        /// <summary>
        /// The new modifier hides the inherited Control member named Scale, so this property is
        /// reached only through a PreviewPanel reference.
        /// </summary>
        public new double Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
                Invalidate();
            }
        }

        public double AngleDegrees
        {
            get
            {
                return _angleDegrees;
            }
            set
            {
                _angleDegrees = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Double buffering avoids flicker from the many separate line draws. ResizeRedraw repaints
        /// the whole panel when its anchored size changes.
        /// </summary>
        public PreviewPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Leaves an 8-pixel margin on every side. A panel 16 pixels or smaller in either
            // direction yields an empty rectangle, which Draw skips.
            RectangleF rect = new RectangleF(8f, 8f, ClientSize.Width - 16f, ClientSize.Height - 16f);
            HatchCartoonRenderer.Draw(e.Graphics, rect, _pattern, _scale, _angleDegrees);
        }
    }

    /// <summary>
    /// Draws each pattern name as a simple arrangement of lines, dots or ellipses in one light
    /// colour.
    /// </summary>
    private static class HatchCartoonRenderer
    {
        public static void Draw(Graphics g, RectangleF rect, string pattern, double scale, double angleDeg)
        {
            if (rect.Width <= 0f || rect.Height <= 0f)
            {
                return;
            }
            // The base spacing in pixels is ten times the absolute scale, clamped to 4..80. Scale
            // 1 gives 10, scale 0.2 gives 4 instead of 2, scale 12 gives 80, and a negative scale
            // behaves like its positive value.
            float baseSp = (float)Math.Max(4.0, Math.Min(80.0, 10.0 * Math.Abs(scale)));
            // The graphics state is saved so that the clip and smoothing mode set here are undone
            // by Restore before control returns to the paint handler.
            GraphicsState state = g.Save();
            g.SetClip(rect);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(Color.FromArgb(220, 220, 230), 1.2f))
            using (SolidBrush br = new SolidBrush(Color.FromArgb(220, 220, 230)))
            {
                // The name is upper-cased again so that a lower-case name still matches. Any
                // unknown name falls to the default case, which draws the same lines as ANSI31.
                switch ((pattern ?? "SOLID").ToUpperInvariant())
                {
                    case "SOLID":
                        g.FillRectangle(br, rect);
                        break;
                    case "ANSI31":
                        DrawParallelLines(g, pen, rect, angleDeg, baseSp);
                        break;
                    case "ANSI32":
                        DrawParallelPairs(g, pen, rect, angleDeg, baseSp * 2f, baseSp * 0.3f);
                        break;
                    case "ANSI33":
                        DrawParallelLines(g, pen, rect, angleDeg, baseSp * 2f);
                        DrawDashedParallelLines(g, pen, rect, angleDeg, baseSp, baseSp, baseSp * 0.5f);
                        break;
                    case "ANSI34":
                        DrawParallelPairs(g, pen, rect, angleDeg, baseSp * 3f, baseSp * 0.3f);
                        DrawParallelPairs(g, pen, rect, angleDeg, baseSp * 3f, baseSp * 0.6f);
                        break;
                    case "ANSI35":
                        DrawParallelLines(g, pen, rect, angleDeg, baseSp * 2f);
                        DrawDashedParallelLines(g, pen, rect, angleDeg, baseSp, baseSp * 0.6f, baseSp * 0.4f);
                        break;
                    case "ANSI36":
                        DrawDashedParallelLines(g, pen, rect, angleDeg, baseSp, baseSp * 1.5f, baseSp * 0.4f);
                        break;
                    case "ANSI37":
                        DrawParallelLines(g, pen, rect, angleDeg, baseSp);
                        DrawParallelLines(g, pen, rect, angleDeg + 90.0, baseSp);
                        break;
                    case "ANSI38":
                        DrawParallelLines(g, pen, rect, angleDeg, baseSp);
                        DrawDashedParallelLines(g, pen, rect, angleDeg + 90.0, baseSp * 2f, baseSp, baseSp);
                        break;
                    // The last four patterns ignore the angle and are laid out along the
                    // rectangle's axes.
                    case "EARTH":
                        DrawEarth(g, pen, rect, baseSp);
                        break;
                    case "GRAVEL":
                        DrawGravel(g, br, rect, baseSp);
                        break;
                    case "GRASS":
                        DrawGrass(g, pen, rect, baseSp);
                        break;
                    case "DOTS":
                        DrawDotGrid(g, br, rect, baseSp);
                        break;
                    default:
                        DrawParallelLines(g, pen, rect, angleDeg, baseSp);
                        break;
                }
            }
            g.Restore(state);
        }

        /// <summary>
        /// Covers the rectangle with lines at angleDeg, turning counter-clockwise on screen because
        /// the y component is negated for the downward y axis. Each line passes through a point
        /// offset t along the normal (nx, ny) from the centre and extends half a diagonal each way,
        /// so at any angle the lines reach every corner and the clip trims the excess. Example: a
        /// 100 by 100 rectangle gives half ≈ 70.7, and spacing 10 draws 15 lines, from t = -70.7 up
        /// to 69.3.
        /// </summary>
        private static void DrawParallelLines(Graphics g, Pen pen, RectangleF rect, double angleDeg, float spacing)
        {
            // The floor of 2 pixels keeps the loop finite when the spacing passed in is zero or
            // tiny.
            spacing = Math.Max(spacing, 2f);
            double rad = angleDeg * Math.PI / 180.0;
            float ux = (float)Math.Cos(rad);
            float uy = (float)(-Math.Sin(rad));
            float nx = -uy;
            float ny = ux;
            float cx = rect.X + rect.Width / 2f;
            float cy = rect.Y + rect.Height / 2f;
            float half = (float)Math.Sqrt(rect.Width * rect.Width + rect.Height * rect.Height) / 2f;
            for (float t = -half; t <= half; t += spacing)
            {
                float px = cx + nx * t;
                float py = cy + ny * t;
                g.DrawLine(pen, px - ux * half, py - uy * half, px + ux * half, py + uy * half);
            }
        }

        /// <summary>
        /// Uses the same sweep as DrawParallelLines, but each line gets a partner shifted pairGap
        /// further along the normal. For example, ANSI32 draws pairs 0.3 base spacings apart, every
        /// 2 base spacings.
        /// </summary>
        private static void DrawParallelPairs(Graphics g, Pen pen, RectangleF rect, double angleDeg, float spacing, float pairGap)
        {
            spacing = Math.Max(spacing, 2f);
            double rad = angleDeg * Math.PI / 180.0;
            float ux = (float)Math.Cos(rad);
            float uy = (float)(-Math.Sin(rad));
            float nx = -uy;
            float ny = ux;
            float cx = rect.X + rect.Width / 2f;
            float cy = rect.Y + rect.Height / 2f;
            float half = (float)Math.Sqrt(rect.Width * rect.Width + rect.Height * rect.Height) / 2f;
            for (float t = -half; t <= half; t += spacing)
            {
                float px = cx + nx * t;
                float py = cy + ny * t;
                g.DrawLine(pen, px - ux * half, py - uy * half, px + ux * half, py + uy * half);
                float qx = px + nx * pairGap;
                float qy = py + ny * pairGap;
                g.DrawLine(pen, qx - ux * half, qy - uy * half, qx + ux * half, qy + uy * half);
            }
        }

        /// <summary>
        /// Uses the same sweep, but each line is cut into dashes. Dash starts step by dashLen +
        /// dashGap from -half, and the last dash is cut off at half. The floors of 2 and 1 keep
        /// both loops finite.
        /// </summary>
        private static void DrawDashedParallelLines(Graphics g, Pen pen, RectangleF rect, double angleDeg, float spacing, float dashLen, float dashGap)
        {
            spacing = Math.Max(spacing, 2f);
            dashLen = Math.Max(dashLen, 1f);
            dashGap = Math.Max(dashGap, 1f);
            double rad = angleDeg * Math.PI / 180.0;
            float ux = (float)Math.Cos(rad);
            float uy = (float)(-Math.Sin(rad));
            float nx = -uy;
            float ny = ux;
            float cx = rect.X + rect.Width / 2f;
            float cy = rect.Y + rect.Height / 2f;
            float half = (float)Math.Sqrt(rect.Width * rect.Width + rect.Height * rect.Height) / 2f;
            for (float t = -half; t <= half; t += spacing)
            {
                float px = cx + nx * t;
                float py = cy + ny * t;
                for (float s = -half; s <= half; s += dashLen + dashGap)
                {
                    float end = Math.Min(s + dashLen, half);
                    g.DrawLine(pen, px + ux * s, py + uy * s, px + ux * end, py + uy * end);
                }
            }
        }

        /// <summary>
        /// Tiles the rectangle with square cells of at least 6 pixels, alternating like a
        /// checkerboard between three horizontal and three vertical lines at a quarter, a half and
        /// three quarters of the cell. With baseSp 10 the cell is 20, and the lines sit 5, 10 and
        /// 15 pixels in. Cells on the right and bottom edges extend past the rectangle and are
        /// clipped by Draw.
        /// </summary>
        private static void DrawEarth(Graphics g, Pen pen, RectangleF rect, float baseSp)
        {
            float cell = Math.Max(baseSp * 2f, 6f);
            int row = 0;
            for (float y = rect.Top; y < rect.Bottom; y += cell, row++)
            {
                int col = 0;
                for (float x = rect.Left; x < rect.Right; x += cell, col++)
                {
                    bool horizontal = (row + col) % 2 == 0;
                    for (int i = 1; i <= 3; i++)
                    {
                        float offset = cell * i / 4f;
                        if (horizontal)
                        {
                            g.DrawLine(pen, x, y + offset, x + cell, y + offset);
                        }
                        else
                        {
                            g.DrawLine(pen, x + offset, y, x + offset, y + cell);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places one ellipse per cell, with width 0.3 to 0.7 and height 0.2 to 0.5 of the cell, at
        /// a random offset that keeps it inside the cell. The fixed seed gives the same layout on
        /// every repaint for the same rectangle and scale.
        /// </summary>
        private static void DrawGravel(Graphics g, Brush br, RectangleF rect, float baseSp)
        {
            float cell = Math.Max(baseSp * 1.5f, 5f);
            Random rnd = new Random(7);
            for (float y = rect.Top; y < rect.Bottom; y += cell)
            {
                for (float x = rect.Left; x < rect.Right; x += cell)
                {
                    float w = cell * (0.3f + (float)rnd.NextDouble() * 0.4f);
                    float h = cell * (0.2f + (float)rnd.NextDouble() * 0.3f);
                    float ox = (float)rnd.NextDouble() * (cell - w);
                    float oy = (float)rnd.NextDouble() * (cell - h);
                    g.FillEllipse(br, x + ox, y + oy, w, h);
                }
            }
        }

        /// <summary>
        /// Draws tufts of three strokes, one upright and two leaning outward, each rising about 0.4
        /// of a cell from a base point.
        /// </summary>
        private static void DrawGrass(Graphics g, Pen pen, RectangleF rect, float baseSp)
        {
            float cell = Math.Max(baseSp * 2f, 8f);
            float blade = cell * 0.4f;
            int row = 0;
            // Odd rows are shifted by half a cell. Both loops run one cell past the bottom and
            // right edges, so tufts whose base lies just outside the rectangle still show their
            // tips inside it.
            for (float y = rect.Top + cell / 2f; y < rect.Bottom + cell; y += cell, row++)
            {
                float shift = (row % 2 == 0) ? 0f : cell / 2f;
                for (float x = rect.Left + shift; x < rect.Right + cell; x += cell)
                {
                    g.DrawLine(pen, x, y, x, y - blade);
                    g.DrawLine(pen, x, y, x - blade * 0.6f, y - blade * 0.8f);
                    g.DrawLine(pen, x, y, x + blade * 0.6f, y - blade * 0.8f);
                }
            }
        }

        /// <summary>
        /// Puts a dot at the centre of each cell. The cell is at least 4 pixels and the dot
        /// diameter is a fifth of it, but never below 1.5. With baseSp 10, 2-pixel dots sit every
        /// 10 pixels, starting 5 pixels in.
        /// </summary>
        private static void DrawDotGrid(Graphics g, Brush br, RectangleF rect, float baseSp)
        {
            float cell = Math.Max(baseSp, 4f);
            float d = Math.Max(cell * 0.2f, 1.5f);
            for (float y = rect.Top + cell / 2f; y < rect.Bottom; y += cell)
            {
                for (float x = rect.Left + cell / 2f; x < rect.Right; x += cell)
                {
                    g.FillEllipse(br, x - d / 2f, y - d / 2f, d, d);
                }
            }
        }
    }
}
