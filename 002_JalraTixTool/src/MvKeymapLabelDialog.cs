/*
 * A modal sheet dialog for keymap label settings: the target page, whether the label comes from
 * automatic extraction or from picking, a text style, and the title and scale heights. It ends in
 * one of three ways. OK runs ValidateAndCaptureAuto and closes only when the style and both
 * heights are valid, reporting Applied. Choosing the Select source, clicking Pick, or showing the
 * dialog with Select checked and no style chosen all report PickRequested through Capture, which
 * fills in defaults instead of validating. Otherwise Action keeps its default, Cancelled, the
 * first enum member.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JalraTix.Tool;

internal class MvKeymapLabelDialog : SheetAgentDialogBase
{
    internal enum ActionType
    {
        Cancelled,
        Applied,
        PickRequested
    }

    internal enum LabelSource
    {
        Auto,
        Select
    }

    private readonly bool _hasBoth;

    private readonly LabelSource _initSource;

    private readonly KeymapTarget _initTarget;

    private RadioButton? _radTargetA;

    private RadioButton? _radTargetB;

    private RadioButton? _radTargetBoth;

    private RadioButton? _radAuto;

    private RadioButton? _radSelect;

    private Button? _btnPickBlock;

    private ComboBox? _cmbStyle;

    private TextBox? _txtTitleHeight;

    private TextBox? _txtScaleHeight;

    /// <summary>
    /// Never null: a null argument becomes an empty array, which leaves the style list empty.
    /// </summary>
    private readonly IList<string> _availableTextStyles;

    private readonly string _initStyle;

    private readonly double _initTitleHeight;

    private readonly double _initScaleHeight;

    /// <summary>
    /// When false, the Select radio is disabled, though its initial checked state is still applied.
    /// </summary>
    private readonly bool _allowSelect;

    /// <summary>
    /// These properties have no initializers, so Action starts as Cancelled, Source as Auto, and
    /// both heights as 0 until a capture runs.
    /// </summary>
    public ActionType Action { get; private set; }

    public LabelSource Source { get; private set; }

    public KeymapTarget Target { get; private set; }

    public string? TextStyle { get; private set; }

    public double TitleHeight { get; private set; }

    public double ScaleHeight { get; private set; }

    /// <summary>
    /// A null current style becomes "KEYMAP TITLE STYLE", which is selected only if it appears
    /// among the available styles.
    /// </summary>
    public MvKeymapLabelDialog(bool hasBoth, KeymapTarget initialTarget, LabelSource currentSource, bool allowSelect = true, IList<string>? availableTextStyles = null, string? currentTextStyle = null, double currentTitleHeight = 0.0, double currentScaleHeight = 0.0)
    {
        _hasBoth = hasBoth;
        _initTarget = initialTarget;
        _initSource = currentSource;
        _allowSelect = allowSelect;
        _availableTextStyles = availableTextStyles ?? Array.Empty<string>();
        _initStyle = currentTextStyle ?? "KEYMAP TITLE STYLE";
        _initTitleHeight = currentTitleHeight;
        _initScaleHeight = currentScaleHeight;
        BuildLayout();
    }

    private void BuildLayout()
    {
        base.Text = "Keymap Label";
        base.ClientSize = new Size(640, 460);
        base.MinimumSize = new Size(560, 360);
        base.AutoSize = false;
        base.AutoSizeMode = AutoSizeMode.GrowOnly;
        // The table has four rows: target, source, text properties, and a filler panel in the last
        // row that takes the remaining height.
        TableLayoutPanel panel = new TableLayoutPanel
        {
            Dock = DockStyle.Fill,
            ColumnCount = 1,
            RowCount = 4,
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            Padding = new Padding(8, 8, 8, 8)
        };
        FlowLayoutPanel flowLayoutPanel = new FlowLayoutPanel
        {
            FlowDirection = FlowDirection.LeftToRight,
            WrapContents = false,
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            Padding = new Padding(4),
            Margin = new Padding(0, 4, 0, 6)
        };
        flowLayoutPanel.Controls.Add(MakeFieldLabel("Target"));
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
        flowLayoutPanel.Controls.Add(_radTargetA);
        flowLayoutPanel.Controls.Add(_radTargetB);
        flowLayoutPanel.Controls.Add(_radTargetBoth);
        _radTargetBoth.Visible = _hasBoth;
        FlowLayoutPanel sourceRow = new FlowLayoutPanel
        {
            FlowDirection = FlowDirection.LeftToRight,
            WrapContents = false,
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            Padding = new Padding(4),
            Margin = new Padding(0, 4, 0, 6)
        };
        sourceRow.Controls.Add(MakeFieldLabel("Source"));
        _radAuto = new RadioButton
        {
            Text = "Auto (extract from DWG)",
            AutoSize = true,
            Checked = (_initSource == LabelSource.Auto),
            Tag = LabelSource.Auto
        };
        _radSelect = new RadioButton
        {
            Text = "Select a block/text…",
            AutoSize = true,
            Checked = (_initSource == LabelSource.Select),
            Tag = LabelSource.Select
        };
        _radSelect.Enabled = _allowSelect;
        _btnPickBlock = new Button
        {
            Text = "Pick…",
            AutoSize = true
        };
        _btnPickBlock.Click += OnPickBlockClick;
        sourceRow.Controls.Add(_radAuto);
        sourceRow.Controls.Add(_radSelect);
        sourceRow.Controls.Add(_btnPickBlock);
        FlowLayoutPanel textPropertiesRow = new FlowLayoutPanel
        {
            FlowDirection = FlowDirection.LeftToRight,
            WrapContents = false,
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            Padding = new Padding(4),
            Margin = new Padding(0, 4, 0, 6)
        };
        textPropertiesRow.Controls.Add(MakeFieldLabel("Text Properties"));
        _cmbStyle = new ComboBox
        {
            Width = 260,
            DropDownStyle = ComboBoxStyle.DropDownList
        };
        // The initial style is selected when present, otherwise the first entry. With no styles
        // nothing is selected, and OK then shows the text style warning.
        foreach (string availableTextStyle in _availableTextStyles)
        {
            _cmbStyle.Items.Add(availableTextStyle);
        }
        if (_cmbStyle.Items.Contains(_initStyle))
        {
            _cmbStyle.SelectedItem = _initStyle;
        }
        else if (_cmbStyle.Items.Count > 0)
        {
            _cmbStyle.SelectedIndex = 0;
        }
        // Heights are shown with two decimals, so the default 0 appears as "0.00", which OK
        // rejects and Capture replaces with a default.
        _txtTitleHeight = new TextBox
        {
            Width = 100,
            Text = _initTitleHeight.ToString("F2")
        };
        _txtScaleHeight = new TextBox
        {
            Width = 100,
            Text = _initScaleHeight.ToString("F2")
        };
        TableLayoutPanel tableLayoutPanel = new TableLayoutPanel
        {
            ColumnCount = 2,
            RowCount = 3,
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink
        };
        textPropertiesRow.Height = 100;
        tableLayoutPanel.Controls.Add(MakeFieldLabel("Text Style:"), 0, 0);
        tableLayoutPanel.Controls.Add(_cmbStyle, 1, 0);
        tableLayoutPanel.Controls.Add(MakeFieldLabel("Title Height:"), 0, 1);
        tableLayoutPanel.Controls.Add(_txtTitleHeight, 1, 1);
        tableLayoutPanel.Controls.Add(MakeFieldLabel("Scale Height:"), 0, 2);
        tableLayoutPanel.Controls.Add(_txtScaleHeight, 1, 2);
        textPropertiesRow.Controls.Add(tableLayoutPanel);
        panel.Controls.Add(flowLayoutPanel, 0, 0);
        flowLayoutPanel.Dock = DockStyle.Top;
        panel.Controls.Add(sourceRow, 0, 1);
        sourceRow.Dock = DockStyle.Top;
        panel.Controls.Add(textPropertiesRow, 0, 2);
        textPropertiesRow.Dock = DockStyle.Top;
        panel.Controls.Add(new Panel
        {
            Dock = DockStyle.Fill,
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink
        }, 0, 3);
        base.SheetContentColumn.Controls.Add(panel);
        base.AcceptButton = base.BtnOK;
        base.CancelButton = base.BtnCancel;
        // These handlers are attached after the Checked values above are set, so building the
        // layout does not trigger a pick.
        _radAuto.CheckedChanged += OnSourceCheckedChanged;
        _radSelect.CheckedChanged += OnSourceCheckedChanged;
        base.BtnOK.Click += OnOkClick;
        base.Shown += OnDialogShown;
    }

    private static Label MakeFieldLabel(string text)
    {
        return new Label
        {
            Text = text,
            AutoSize = true,
            Width = 110,
            TextAlign = ContentAlignment.BottomLeft,
            Top = 4
        };
    }

    private static TextBox MakeFieldText(string initialValue)
    {
        return new TextBox
        {
            Text = initialValue,
            Width = 200
        };
    }

    /// <summary>
    /// Reads and checks every input before setting any property, so a failed check leaves earlier
    /// results untouched. double.TryParse follows the current culture: "abc", "0" and "-1" fail,
    /// while "12.5" passes where the dot is the decimal separator.
    /// </summary>
    private bool ValidateAndCaptureAuto()
    {
        string? selectedItem = _cmbStyle?.SelectedItem as string;
        if (string.IsNullOrWhiteSpace(selectedItem))
        {
            MessageBox.Show("Please select a text style.", "Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
        if (!double.TryParse(_txtTitleHeight?.Text, out var titleHeight) || titleHeight <= 0.0)
        {
            MessageBox.Show("Title Height must be a positive number.", "Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            _txtTitleHeight?.Focus();
            return false;
        }
        if (!double.TryParse(_txtScaleHeight?.Text, out var scaleHeight) || scaleHeight <= 0.0)
        {
            MessageBox.Show("Scale Height must be a positive number.", "Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            _txtScaleHeight?.Focus();
            return false;
        }
        Target = (_radTargetB?.Checked ?? false) ? KeymapTarget.B : ((_radTargetBoth?.Checked ?? false) ? KeymapTarget.Both : KeymapTarget.A);
        Source = (_radSelect?.Checked ?? false) ? LabelSource.Select : LabelSource.Auto;
        TextStyle = selectedItem;
        TitleHeight = titleHeight;
        ScaleHeight = scaleHeight;
        Action = ActionType.Applied;
        return true;
    }

    /// <summary>
    /// Used on the pick paths, where input is not validated. A missing style becomes "KEYMAP TITLE
    /// STYLE", and a height that does not parse or is not positive becomes 20 for the title and 15
    /// for the scale. Capture does not touch Action; callers set it before calling.
    /// </summary>
    private void Capture()
    {
        Target = (_radTargetB?.Checked ?? false) ? KeymapTarget.B : ((_radTargetBoth?.Checked ?? false) ? KeymapTarget.Both : KeymapTarget.A);
        Source = (_radSelect?.Checked ?? false) ? LabelSource.Select : LabelSource.Auto;
        TextStyle = (_cmbStyle?.SelectedItem as string ?? "KEYMAP TITLE STYLE");
        TitleHeight = ((double.TryParse(_txtTitleHeight?.Text, out var titleHeight) && titleHeight > 0.0) ? titleHeight : 20.0);
        ScaleHeight = ((double.TryParse(_txtScaleHeight?.Text, out var scaleHeight) && scaleHeight > 0.0) ? scaleHeight : 15.0);
    }

    /// <summary>
    /// Closes only when validation passes; otherwise the dialog stays open after the warning.
    /// </summary>
    private void OnOkClick(object s, EventArgs e)
    {
        if (ValidateAndCaptureAuto())
        {
            Close();
        }
    }

    private void OnSourceCheckedChanged(object s, EventArgs e)
    {
        // CheckedChanged also fires on the button that loses its check, so only the newly checked
        // button carrying a LabelSource tag is handled. Choosing Auto only records the source,
        // while choosing Select closes at once with PickRequested.
        if (s is RadioButton { Checked: true, Tag: LabelSource labelSource })
        {
            Source = labelSource;
            if (labelSource == LabelSource.Select)
            {
                _btnPickBlock?.Focus();
                Action = ActionType.PickRequested;
                Capture();
                base.DialogResult = DialogResult.OK;
                Close();
            }
        }
    }

    /// <summary>
    /// Closes right after appearing when Select is checked but no text style is selected, as
    /// happens with an empty style list, so the caller goes straight to picking.
    /// </summary>
    private void OnDialogShown(object s, EventArgs e)
    {
        Source = LabelSource.Select;
        if ((_radSelect?.Checked ?? false) && !(_cmbStyle?.SelectedItem is string))
        {
            Action = ActionType.PickRequested;
            Capture();
            base.DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    /// The Pick button closes with PickRequested whichever source radio is checked; Capture then
    /// sets Source again from the radios.
    /// </summary>
    private void OnPickBlockClick(object s, EventArgs e)
    {
        Source = LabelSource.Select;
        Action = ActionType.PickRequested;
        Capture();
        base.DialogResult = DialogResult.OK;
        Close();
    }
}
