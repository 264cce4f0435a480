using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using JalraTix.Palette;

namespace JalraTix.Tool;

/// <summary>
/// Focused twist dialog opened from REFRESH-KEYMAP: mode + direction grouped together, with a
/// degree field that accepts any positive number.
///
/// Layout: a single compact panel with two radio rows (Mode / Direction) and a text input,
/// always OK/Cancel. Built on <see cref="SheetAgentDialogBase"/> for the shared icon, theming,
/// close behavior, and modality — the dialog paints from the resolved host's tokens.
///
/// Mode semantics (mirror RefreshKeymapTool):
///   NorthUp      — skip rotation; map is aligned to page.
///   FollowModel  — rotate to match the tiles' own twist (read live from the first key tile).
///   Set          — rotate by the entered degrees in the entered direction.
///
/// `modelTwistDegrees` is the first tile's twist; surfaced in the mode label so the
/// operator can see "Follow" before clicking it.
/// </summary>
internal class KeymapTwistDialog : SheetAgentDialogBase
{
    public KeymapTwistMode Mode { get; private set; }
    /// <summary>
    /// The sign carries the direction: positive is counterclockwise, negative is clockwise. Mode
    /// and Degrees are set only when OK passes validation, and Cancel leaves their defaults.
    /// </summary>
    public double Degrees { get; private set; }

    private readonly KeymapTwistMode _initMode;
    private readonly double _initDegrees;
    private readonly double _modelTwistDegrees;

    private RadioButton? _radNorth;
    private RadioButton? _radFollow;
    private RadioButton? _radSet;
    private TextBox? _txtDegrees;
    private RadioButton? _radCcw;
    private RadioButton? _radCw;
    private Label? _lblError;
    private ToolTip? _tip;

    /// <summary>
    /// Inputs are stored before BuildLayout because the labels, the initial radio state and the
    /// degree text are all read from them.
    /// </summary>
    public KeymapTwistDialog(KeymapTwistMode initialMode, double initialDegrees, double modelTwistDegrees)
    {
        _initMode = initialMode;
        _initDegrees = initialDegrees;
        _modelTwistDegrees = modelTwistDegrees;
        Text = "WARLOCK - Keymap twist";
        // The shared base paints the icon title bar with the standard title/subtitle.
        TitleText = "Keymap twist";
        Subtitle = "Rebuild KeyMap";
        BuildLayout();
    }

    private void BuildLayout()
    {
        var t = Theme;
        var rowFont = new Font("Segoe UI", 10F);
        var dimFont = new Font("Segoe UI", 9F);
        var btnFont = new Font("Segoe UI", 9.75F, FontStyle.Bold);

        // ─── Mode group: 3 radios, each with indented description ───
        AddSectionLabel(MarginLeft, 10, "Mode");
        _radNorth = AddRadioOption(MarginLeft + RowIndent, 30, ContentRight - RowIndent,
            "North-up", _initMode == KeymapTwistMode.NorthUp,
            "Skip rotation — map is aligned to the page.");
        _radFollow = AddRadioOption(MarginLeft + RowIndent, 62, ContentRight - RowIndent,
            $"Follow sheets ({_modelTwistDegrees:F1}°)",
            _initMode == KeymapTwistMode.FollowModel,
            "Rotate to match the drawing's own twist.");
        _radSet = AddRadioOption(MarginLeft + RowIndent, 94, ContentRight - RowIndent,
            "Set", _initMode == KeymapTwistMode.Set,
            "Rotate by the degrees you enter below.");

        // ─── Direction selector: enabled only when Mode = Set ───
        AddSectionLabel(MarginLeft, 134, "Direction");
        var dirRow = new FlowLayoutPanel
        {
            Bounds = new Rectangle(MarginLeft + RowIndent, 152, ContentRight - RowIndent, 34),
            BackColor = t.SurfaceAlt,
            FlowDirection = FlowDirection.LeftToRight,
            WrapContents = false
        };
        // An opening value of zero opens as counterclockwise.
        _radCcw = new RadioButton { Text = "Counterclockwise", Checked = _initDegrees >= 0,
                                    AutoSize = true, Font = dimFont, ForeColor = t.TextPrimary, BackColor = t.SurfaceAlt };
        _radCw = new RadioButton { Text = "Clockwise", Checked = _initDegrees < 0,
                                   AutoSize = true, Font = dimFont, ForeColor = t.TextPrimary, BackColor = t.SurfaceAlt,
                                   Margin = new Padding(12, 0, 0, 0) };
        dirRow.Controls.Add(_radCcw);
        dirRow.Controls.Add(_radCw);
        Dialog.Controls.Add(dirRow);

        // ─── Degrees input ───
        AddSectionLabel(MarginLeft, 204, "Degrees");
        // Shows the magnitude rounded to one decimal, so -12.34 appears as "12.3" with Clockwise
        // checked.
        _txtDegrees = new TextBox
        {
            Bounds = new Rectangle(MarginLeft + RowIndent, 222, 180, 32),
            Text = Math.Abs(_initDegrees).ToString("F1"),
            Font = rowFont,
            BackColor = t.SurfaceAlt, ForeColor = t.TextPrimary,
            BorderStyle = BorderStyle.FixedSingle
        };
        Dialog.Controls.Add(_txtDegrees);

        // ─── Inline error text (reserved row; hidden when not needed) ───
        _lblError = new Label
        {
            Bounds = new Rectangle(MarginLeft, 262, ContentRight, 20),
            Text = "",
            Font = dimFont,
            ForeColor = t.Danger,
            BackColor = t.Surface,
            TextAlign = ContentAlignment.MiddleLeft
        };
        // The error row has its own fixed space, so showing a message does not move the buttons.
        Dialog.Controls.Add(_lblError);

        // ─── Buttons (always OK / Cancel) — themed primary Accept, outline Cancel ───
        var btnOk = AddActionButton(new Rectangle(MarginLeft, ButtonTop, ButtonW, ButtonH), "OK", btnFont);
        var btnCancel = AddOutlineButton(
            new Rectangle(ContentRight - ButtonW, ButtonTop, ButtonW, ButtonH), "Cancel", btnFont);

        // ─── Tooltips ───
        _tip = new ToolTip { InitialDelay = 400, ReshowDelay = 100, AutoPopDelay = 8000 };
        _tip.SetToolTip(_radNorth!, $"Skip rotation — map is aligned to the page. Currently {_modelTwistDegrees:F1}° ignored.");
        _tip.SetToolTip(_radFollow!, $"Rotate to match the drawing's own twist, {_modelTwistDegrees:F1}°, measured live from the sheet tiles.");
        _tip.SetToolTip(_radSet!, "Rotate to whatever degrees you enter. Use the direction radios to flip the sign.");

        // ─── Wire interactions ───
        // priorDirectionAnchor: the direction the dialog opened with.
        var priorDirectionAnchor = _initDegrees >= 0 ? 1.0 : -1.0;
        // Runs for both the unchecking and the checking radio on each switch. Running it twice
        // gives the same state.
        void ApplyPanelEnabledState()
        {
            bool isSetMode = _radSet!.Checked;
            // The direction radios are disabled outside Set mode, so only Set mode lets the
            // operator change direction.
            dirRow.Enabled = isSetMode;

            // Switching into Set mode restores the direction the dialog opened with; the
            // operator can still change it afterwards.
            if (isSetMode && priorDirectionAnchor < 0)
                _radCw!.Checked = true;
            else if (isSetMode && priorDirectionAnchor > 0)
                _radCcw!.Checked = true;

            // Any mode change wipes a stale validation message.
            if (_lblError != null) _lblError.Text = "";
        }
        _radNorth!.CheckedChanged += (_, __) => ApplyPanelEnabledState();
        _radFollow!.CheckedChanged += (_, __) => ApplyPanelEnabledState();
        _radSet!.CheckedChanged += (_, __) => ApplyPanelEnabledState();

        btnOk.Click += (_, __) => TryAccept();
        btnCancel.Click += (_, __) => CloseModal(DialogResult.Cancel);
        // Enter goes through the same validation as clicking OK, and Esc maps to Cancel.
        Dialog.AcceptButton = btnOk;
        Dialog.CancelButton = btnCancel;

        // Called once so the direction row matches the initial mode before the dialog shows.
        ApplyPanelEnabledState();
    }

    private void TryAccept()
    {
        // In Set mode the magnitude must parse as a positive number ≥ the rebuild-decline
        // threshold (rejects near-zero rotations that would still trigger a rebuild).
        bool isSet = _radSet!.Checked;
        double mag = 0;
        // Invariant culture means "45.5" parses under any system locale, while "45,5" is rejected
        // because Float style allows no group separator.
        if (isSet && !double.TryParse(_txtDegrees!.Text.Trim(),
                System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture,
                out mag))
        {
            _lblError!.Text = "Enter a number (e.g. 45.0).";
            return;
        }
        // If either check fails, the dialog stays open with the message shown, and Mode and
        // Degrees are not changed.
        if (isSet && mag < RefreshKeymapTool.TwistMinimumMagnitudeDegrees)
        {
            _lblError!.Text = $"The twist registered as {mag:F5}° — I'll assume you changed your mind about twisting the map; the key map will persist as-is.";
            return;
        }
        Mode = _radNorth!.Checked ? KeymapTwistMode.NorthUp
             : _radFollow!.Checked ? KeymapTwistMode.FollowModel
             : KeymapTwistMode.Set;
        // Outside Set mode the unrounded opening magnitude is kept. A dialog opened at -12.34 and
        // accepted on Follow with the direction untouched returns -12.34.
        var magnitude = Mode == KeymapTwistMode.Set ? mag : Math.Abs(_initDegrees);
        // Example: Set mode, "30" and Clockwise give -30. Accepting an opening value of -12.34
        // unchanged in Set mode gives -12.3, the rounded text.
        Degrees = _radCcw!.Checked ? magnitude : -magnitude;
        CloseModal(DialogResult.OK);
    }

    private static RadioButton MakeRadio(string text, bool isChecked) =>
        new RadioButton { Text = text, Checked = isChecked, AutoSize = true, Font = new Font("Segoe UI", 10F) };

    private static Label MakeDescription(string text) =>
        new Label { Text = text, AutoSize = true, Font = new Font("Segoe UI", 9F), ForeColor = SystemColors.GrayText };

    private static Button MakeButton(string text) =>
        new Button { Text = text, Width = 96, Height = 30, FlatStyle = FlatStyle.Flat };
}
