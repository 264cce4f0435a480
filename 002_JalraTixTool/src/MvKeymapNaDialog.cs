/*
 * A small modal sheet dialog that only asks for a target page: A, B, or both when the caller
 * allows it. OK records the checked target and marks Action as Applied without closing the form
 * itself. Double-clicking any target radio does the same and also closes with OK. Cancel sets
 * Action back to Cancelled, which is also its starting value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalraTix.Tool;

internal class MvKeymapNaDialog : SheetAgentDialogBase
{
    internal enum ActionType
    {
        Cancelled,
        Applied
    }

    private readonly bool _hasBoth;

    private readonly KeymapTarget _initTarget;

    private RadioButton? _radTargetA;

    private RadioButton? _radTargetB;

    private RadioButton? _radTargetBoth;

    public ActionType Action { get; private set; } = ActionType.Cancelled;

    public KeymapTarget Target { get; private set; } = KeymapTarget.A;

    public MvKeymapNaDialog(bool hasBoth, KeymapTarget initialTarget)
    {
        _hasBoth = hasBoth;
        _initTarget = initialTarget;
        BuildLayout();
    }

    private void BuildLayout()
    {
        base.Text = "Keymap N/A";
        base.ClientSize = new Size(420, 200);
        base.MinimumSize = new Size(380, 180);
        FlowLayoutPanel section = new FlowLayoutPanel
        {
            FlowDirection = FlowDirection.LeftToRight,
            WrapContents = false,
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            Padding = new Padding(4),
            Margin = new Padding(0, 4, 0, 6)
        };
        section.Controls.Add(new Label
        {
            Text = "Field Type",
            AutoSize = true,
            Margin = new Padding(0, 5, 8, 0)
        });
        _radTargetA = new RadioButton
        {
            Text = "Target Page A",
            AutoSize = true,
            Width = 150,
            Checked = (_initTarget == KeymapTarget.A),
            Tag = KeymapTarget.A
        };
        _radTargetB = new RadioButton
        {
            Text = "Target Page B",
            AutoSize = true,
            Width = 150,
            Checked = (_initTarget == KeymapTarget.B),
            Tag = KeymapTarget.B
        };
        _radTargetBoth = new RadioButton
        {
            Text = "Both (A+B)",
            AutoSize = true,
            Width = 150,
            Checked = (_initTarget == KeymapTarget.Both),
            Tag = KeymapTarget.Both
        };
        section.Controls.Add(_radTargetA);
        section.Controls.Add(_radTargetB);
        section.Controls.Add(_radTargetBoth);
        // The Both button is hidden rather than omitted, so Capture can still read it.
        _radTargetBoth.Visible = _hasBoth;
        base.SheetContentColumn.Controls.Add(section);
        base.AcceptButton = base.BtnOK;
        base.CancelButton = base.BtnCancel;
        base.BtnOK.Click += OnOkClick;
        base.BtnCancel.Click += OnCancelClick;
        // A double-click on any target accepts the dialog immediately, without pressing OK.
        _radTargetA.MouseDoubleClick += OnTargetDoubleClick;
        _radTargetB.MouseDoubleClick += OnTargetDoubleClick;
        _radTargetBoth.MouseDoubleClick += OnTargetDoubleClick;
    }

    private void Capture()
    {
        // B takes priority over Both, and A is the result when neither is checked.
        Target = (_radTargetB?.Checked ?? false) ? KeymapTarget.B : ((_radTargetBoth?.Checked ?? false) ? KeymapTarget.Both : KeymapTarget.A);
        Action = ActionType.Applied;
    }

    private void OnOkClick(object s, EventArgs e)
    {
        Capture();
    }

    private void OnTargetDoubleClick(object s, EventArgs e)
    {
        Capture();
        base.DialogResult = DialogResult.OK;
        Close();
    }

    private void OnCancelClick(object s, EventArgs e)
    {
        Action = ActionType.Cancelled;
    }
}
