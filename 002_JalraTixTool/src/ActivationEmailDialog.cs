/*
 * Collects one e-mail address in a small modal form built on the shared dialog base: a header, a
 * hint, a labelled watermarked text box and OK/Cancel buttons. Pressing Enter in the box sets the
 * result to OK and closes at once, with no check on the text. The caller reads the raw, untrimmed
 * text through Email after the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace JalraTix.Tool;

/// <summary>First stage of email-code activation: enter the e-mail the code is sent to.</summary>
internal sealed class ActivationEmailDialog : SheetAgentDialogBase
{
    private readonly TextBox _textBox = new()
    {
        Dock = DockStyle.Bottom
    };
    public string Email => _textBox.Text;

    /// <summary>
    /// Only five of the six layout rows get a control; row 4 is left empty as spacing above the
    /// buttons.
    /// </summary>
    public ActivationEmailDialog()
    {
        Text = "JalraTix V1 - Send Activation Code";
        ClientSize = new Size(580, 280);
        var root = NewRoot(new[]
        {
            28, // header band
            48, // e-mail hint
            25, // E-mail label
            34, // email row
            50, // spacing
            52  // buttons
        });

        root.Controls.Add(HeaderBand("JalraTix V1","License Activation"),0,0);
        root.Controls.Add(ValueLabel("Enter the e‑mail you almost make payment with."), 0, 1);

        _textBox.BorderStyle = BorderStyle.FixedSingle;
        _textBox.Margin = _textBox.Padding = new Padding(0, 0, 0, 0);

        var em = FieldLabel("E-mail");
        root.Controls.Add(em, 0, 2);
        root.Controls.Add(WatermarkedRow(_textBox, "name@domain.com"), 0, 3);
        root.Controls.Add(ButtonRow(OkButton, CancelButton), 0, 5);

        // Each keystroke triggers Refresh, so the form repaints as the text changes.
        _textBox.TextChanged += (s, e) => Refresh();

        _textBox.KeyDown += (s, e) =>
        {
            if (e.KeyCode == Keys.Enter)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        };
    }
}
