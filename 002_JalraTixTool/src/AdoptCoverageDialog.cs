/*
 * Asks for a positive coverage width and a from/to station range, seeded from the alignment's full
 * span. The station boxes reformat themselves when focus leaves them. The OK handler checks each
 * entry in turn, and on the first failure it warns, focuses the offending box and keeps the form
 * open. On success it clamps the range to the alignment, stores width, start and end, and sets
 * Confirmed.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace JalraTix.Tool;

/// <summary>
/// Dialog 2 of the adopt flow: asks for the coverage width and the from/to
/// honored station range. Modal WinForms, opened from the drawing's main
/// thread by Wcadoptas. The final from/to is what the report side will
/// enforce when scoping and auditing this sheet block.
/// </summary>
internal class AdoptCoverageDialog : SheetAgentDialogBase
{
    /// <summary>
    /// Full start and end are kept so OK can check the range against them and the dialog can show
    /// them.
    /// </summary>
    private readonly string _alignmentName;
    private readonly double _alignFullStart;
    private readonly double _alignFullEnd;

    private TextBox _txtWidth;
    private TextBox _txtFrom;
    private TextBox _txtTo;

    /// <summary>
    /// Set only once OK passes every check; a caller should ignore the Coverage values while it is
    /// false.
    /// </summary>
    public bool Confirmed { get; private set; }
    public double CoverageWidth { get; private set; }
    public double CoverageStart { get; private set; }
    public double CoverageEnd { get; private set; }

    public AdoptCoverageDialog(string alignmentName, double fullStart, double fullEnd, double defaultWidth)
        : base(298, 638)
    {
        MinimumSize = new(Width, Height);

        _alignmentName = alignmentName ?? "";
        _alignFullStart = fullStart;
        _alignFullEnd = fullEnd;
        // Before OK succeeds, the Coverage properties hold these seeds: the given default width
        // and the whole alignment span.
        CoverageWidth = defaultWidth;
        CoverageStart = fullStart;
        CoverageEnd = fullEnd;

        Text = "JalraTix - Sheet Coverage";
        BuildLayout();

        SheetAgentWindowStyle.ApplyDialog(this);
    }

    private void BuildLayout()
    {
        // The text-box height is the scaled 28-unit row minus a scaled 10, leaving a small gap
        // inside each row.
        int rowHeight = ScaleVertically(28);

        // There are nine row heights, one for each of rows 0 to 8 filled below, in the same order.
        int[] stack = [64, 28, 25, 34, 25, 34, 28, 40, 52];

        var root = NewRoot(stack);
        root.Controls.Add(HeaderBand("JalraTix", "Sheet Coverage"), 0, 0);
        root.Controls.Add(ValueLabel("Alignment: " + _alignmentName), 0, 1);

        root.Controls.Add(FieldLabel("Coverage width (ft):"), 0, 2);
        _txtWidth = new TextBox
        {
            Text = CoverageWidth.ToString(CultureInfo.InvariantCulture),
            Dock = DockStyle.Fill,
            TextAlign = HorizontalAlignment.Center,
            Height = rowHeight - ScaleVertically(10),
            BorderStyle = BorderStyle.FixedSingle
        };
        root.Controls.Add(_txtWidth, 0, 3);

        root.Controls.Add(FieldLabel("Station range coverage (from / to):"), 0, 4);

        _txtFrom = new TextBox { Text = StationFormatter.ToStationString(CoverageStart), Dock = DockStyle.Fill ,
            TextAlign = HorizontalAlignment.Center, Height = rowHeight - ScaleVertically(10),
            BorderStyle = BorderStyle.FixedSingle
        };
        _txtTo = new TextBox { Text = StationFormatter.ToStationString(CoverageEnd), Dock = DockStyle.Fill ,
            TextAlign = HorizontalAlignment.Center, Height = rowHeight - ScaleVertically(10),
            BorderStyle = BorderStyle.FixedSingle
        };

        // A two-column, 50/50 table puts From and To side by side in one row.
        var fromTo = new TableLayoutPanel
        {
            Dock = DockStyle.Fill,
            ColumnCount = 2,
            RowCount = 1,
            Margin = Padding.Empty,
            Padding = Padding.Empty
        };
        fromTo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        fromTo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        fromTo.Controls.Add(_txtFrom, 0, 0);
        fromTo.Controls.Add(_txtTo, 1, 0);
        root.Controls.Add(fromTo, 0, 5);

        root.Controls.Add(ValueLabel("Full alignment: " + StationFormatter.ToStationString(_alignFullStart)
            + " to " + StationFormatter.ToStationString(_alignFullEnd)), 0, 6);
        root.Controls.Add(ValueLabel("Include the full length of sheet block or the portion covered."), 0, 7);
        root.Controls.Add(ButtonRow(OkButton, CancelButton), 0, 8);

        // When focus leaves a box, text that parses as a station is rewritten in the standard
        // format; text that does not parse is left alone for OK to reject.
        _txtFrom.Leave += (s, e) =>
        {
            if (StationFormatter.FromStationString(_txtFrom.Text) is double from)
                _txtFrom.Text = StationFormatter.ToStationString(from);
        };
        _txtTo.Leave += (s, e) =>
        {
            if (StationFormatter.FromStationString(_txtTo.Text) is double to)
                _txtTo.Text = StationFormatter.ToStationString(to);
        };

        OkButton.Click += (s, e) =>
        {
            // Width is parsed with the invariant culture, so a decimal point is required whatever
            // the system locale; zero and negative values are rejected.
            if (!double.TryParse(_txtWidth.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double width)
                || width <= 0)
            {
                MessageBox.Show(this, "Coverage width must be a positive number.",
                    "JalraTix", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _txtWidth.Focus();
                // Setting DialogResult back to None keeps the modal form open so the user can
                // correct the field.
                DialogResult = DialogResult.None;
                return;
            }

            double? from = StationFormatter.FromStationString(_txtFrom.Text);
            double? to = StationFormatter.FromStationString(_txtTo.Text);
            if (from == null || to == null)
            {
                MessageBox.Show(this, "From and To must be stations (ex. 40 + 44.70 to 52 + 3.43).",
                    "JalraTix", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                (from == null ? _txtFrom : _txtTo).Focus();
                DialogResult = DialogResult.None;
                return;
            }

            // Equal ends pass this check, so a zero-length range is allowed.
            if (from.Value > to.Value)
            {
                MessageBox.Show(this, "'From' must be on or before 'To'.",
                    "JalraTix", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _txtFrom.Focus();
                DialogResult = DialogResult.None;
                return;
            }

            // Stations are shown to two decimals, so allow that rounding at the ends.
            const double tolerance = 0.01;
            // The range may go past the alignment by up to 0.01. For a full start of 1000, a From
            // of 999.995 passes here and is then clamped to 1000 below.
            if (from.Value < _alignFullStart - tolerance || to.Value > _alignFullEnd + tolerance)
            {
                MessageBox.Show(this, "The range must lie within the alignment ("
                    + StationFormatter.ToStationString(_alignFullStart) + " to "
                    + StationFormatter.ToStationString(_alignFullEnd) + ").",
                    "JalraTix", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _txtFrom.Focus();
                DialogResult = DialogResult.None;
                return;
            }

            CoverageWidth = width;
            // The clamp pulls any value inside the tolerance back onto the alignment, so stored
            // ends never lie outside the full span.
            CoverageStart = Math.Max(from.Value, _alignFullStart);
            CoverageEnd = Math.Min(to.Value, _alignFullEnd);
            Confirmed = true;

            DialogResult = DialogResult.OK;
            Close();
        };
    }
}
