using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Internal;
using Bralelor.SheetAgent.Cloud;
using Bralelor.SheetAgent.Server;

namespace JalraTix.Tool;

// The settings dialog: one panel, two options, nothing hidden behind a pane switcher.
//
// Each option shows a heading, then ON and OFF as push-like buttons, one of which is always
// pushed in, then a note explaining it.
//   - Palette behavior: whether the palette rolls up to its title bar when the cursor
//     leaves it, and opens again when it comes back.
//   - Command prompts: whether the prompts show at the cursor or in the command line.
//
// Below the options there is a note that the settings are saved per Windows user, then OK
// and Cancel.
//
// The dynamic-input setting checks sysvar DYNMODE. On means SheetAgent turns dynamic input
// on at startup (DYNMODE 3); off means SheetAgent leaves DYNMODE alone.
internal sealed class SettingsDialog : SheetAgentDialogBase
{
    private RadioButton _radAutoHideOn;
    private RadioButton _radDynModeOn;

    // The two settings notes: one addresses the user directly, the other explains a
    // technical detail.
    internal const string AutoHideNote =
        "The palette rolls up to its title bar when the cursor leaves it and opens again " +
        "when it comes back.";

    /// <summary>
    /// The newline puts the On and Off explanations on separate lines of the auto-sized label.
    /// </summary>
    internal const string DynModeNote =
        "On: SheetAgent turns dynamic input on (DYNMODE 3) when it starts, " +
        "so its prompts show at the cursor.\n" +
        "Off: SheetAgent leaves DYNMODE as you set it, and its prompts show in the command line.";

    // Shown under the options.
    internal const string SavedNote = "Saved for your Windows user on this computer.";

    /// <summary>
    /// Only the ON button is read. OFF is implied, since exactly one button of the pair is checked.
    /// </summary>
    public bool AutoHideOn => _radAutoHideOn.Checked;
    public bool DynModeOn => _radDynModeOn.Checked;

    /// <summary>
    /// Starts from the saved per-user values. The other constructor takes explicit values.
    /// </summary>
    public SettingsDialog() : this(
        UserSettings.AutoHideSidePalette,
        UserSettings.DynamicInputOn)
    {
    }

    public SettingsDialog(bool autoHideOn, bool dynModeOn)
    {
        BuildLayout(autoHideOn, dynModeOn);
    }

    private void BuildLayout(bool autoHideOn, bool dynModeOn)
    {
        Text = "Bralelor Sheet Agent";

        // The choices are PushLike radio buttons that look pushed in when selected.
        // FlowLayoutPanel (not TableLayoutPanel) sits each option beside its note naturally
        // in a left-to-right flow.
        var head1 = MakeHead("Palette behavior");
        // The out parameter assigns the field that AutoHideOn reads later. Radio buttons group by
        // their parent, so each option gets its own panel and choosing in one leaves the other as
        // it is.
        var flow1 = MakeOnOff(autoHideOn, out _radAutoHideOn);
        var note1 = MakeNote(AutoHideNote);

        var head2 = MakeHead("Command prompts");
        var flow2 = MakeOnOff(dynModeOn, out _radDynModeOn);
        var note2 = MakeNote(DynModeNote);

        var save = MakeNote(SavedNote);

        var frame = SheetLayout.BuildFrame(
            Pad, head1, head2, flow1, flow2, note1, note2, save,
            SheetLayout.GrayButton("OK", (s, e) => { DialogResult = DialogResult.OK; }),
            SheetLayout.GrayButton("Cancel", (s, e) => { DialogResult = DialogResult.Cancel; }),
            minWidth: 420, maxWidth: 880);
        frame.Panel.Controls.Add(frame.Close);
        Controls.Add(frame.Panel);
        // The buttons are found by their text, so this lookup must change if a label is renamed.
        // Enter presses OK, and Escape presses Cancel and returns DialogResult.Cancel.
        AcceptButton = SheetLayout.FindButton(frame.Panel, "OK");
        CancelButton = SheetLayout.FindButton(frame.Panel, "Cancel");

        int frameW = frame.FlowSpan + 2;

        // Size to fit the widest note.
        Size = SheetLayout.SizeForText(frameW, frame.FixedH, frame.CaptionHeight,
            CreateGraphics);
    }

    private static Label MakeHead(string text)
    {
        return new Label
        {
            Text = text,
            ForeColor = SheetLayout.Ink,
            AutoSize = true,
            Margin = new Padding(0)
        };
    }

    private static FlowLayoutPanel MakeOnOff(bool on, out RadioButton radOn)
    {
        // WrapContents false keeps ON and OFF on one row, and AutoSize lets the panel grow to hold
        // both.
        var flow = new FlowLayoutPanel
        {
            AutoSize = true,
            Height = 44,
            Margin = new Padding(0, 6, 0, 0),
            Padding = new Padding(0),
            WrapContents = false
        };
        radOn = SheetLayout.PushButton("ON", on, "Turn on");
        // Passing the inverse of on means exactly one of the pair starts pushed in.
        var radOff = SheetLayout.PushButton("OFF", !on, "Turn off");
        flow.Controls.Add(radOn);
        flow.Controls.Add(radOff);
        SheetLayout.AccessibleNameOf(flow, "Setting");
        return flow;
    }

    private static Label MakeNote(string text)
    {
        return new Label
        {
            Text = text,
            ForeColor = SheetLayout.Muted,
            AutoSize = true,
            Margin = new Padding(0)
        };
    }
}
