using System;
using System.Drawing;
using System.Windows.Forms;
using Bralelor.SheetAgent.Cloud;

namespace JalraTix.Tool;

/// <summary>
/// Two-stage email-code activation: "Enter your email -&gt; Send code", then
/// "Type the code from your email" -&gt; "Activate". Has a Quit button so a
/// customer who can't verify yet is never stuck in AutoCAD.
/// </summary>
internal sealed class ActivationDialog : SheetAgentDialogBase
{
    private readonly TextBox _email = new() { Dock = DockStyle.Fill };
    private readonly TextBox _code = new() { Dock = DockStyle.Fill, Enabled = false };
    private readonly Label _message = new() { Dock = DockStyle.Fill };
    private readonly Label _status = new()
    {
        Dock = DockStyle.Fill,
        ForeColor = Color.FromArgb(190, 120, 30),
        Text =
            "Await your code after CLICK SEND CODE."
    };
    private readonly Button _sendCode = new() { Text = "Send code", Width = 130 };

    /// <summary>Request a code for the entered e-mail; returns null on success or an error to show.</summary>
    public Func<string, string> SendCode { get; set; }

    public string Email => _email.Text;
    public string Code => _code.Text;

    /// <summary>
    /// Passes nulls through; the main constructor turns them into empty text, so the boxes never
    /// hold null.
    /// </summary>
    public ActivationDialog()
        : this(null, null)
    {
    }

    public ActivationDialog(string email, string message)
    {
        Text = "JalraTix V1 - Activate";
        ClientSize = new Size(580, 280);
        var root = NewRoot(new[]
        {
            28, // header band
            48, // e-mail hint
            25, // E-mail label
            34, // email row
            25, // Code label
            34, // code row
            34, // progress during send/activate
            50, // errors
            52  // buttons
        });
        root.Controls.Add(HeaderBand("JalraTix V1","License Activation"),0,0);
        root.Controls.Add(ValueLabel("Enter the e‑mail you almost pay with - we will send an activation code."), 0, 1);
        _email.Margin = _email.Padding = new Padding(0, 0, 0, 0);
        _email.BorderStyle = BorderStyle.FixedSingle;
        _email.Text = email ?? "";
        root.Controls.Add(FieldLabel("E-mail"), 0, 2);
        root.Controls.Add(WatermarkedRow(_email, "name@domain.com"), 0, 3);
        root.Controls.Add(FieldLabel("Code"), 0, 4);
        root.Controls.Add(_code, 0, 5);
        root.Controls.Add(_status, 0, 6);
        _message.ForeColor = Color.FromArgb(160, 30, 30);
        _message.Text = message ?? "";
        root.Controls.Add(_message, 0, 7);
        root.Controls.Add(ButtonRow(_sendCode, OkButton, CancelButton), 0, 8);

        _sendCode.Click += OnSendCode;
        _email.TextChanged += OnInputChanged;
        _code.TextChanged += OnInputChanged;
        // Run once so the buttons start in a valid state: Send code needs a non-blank e-mail, and
        // Activate stays off while the code box is disabled.
        OnInputChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Prompt until we hold a candidate credential, or the customer cancels.
    /// On a successful send the dialog flips into code-entry mode; "Activate" returns
    /// the pair. If sending fails the dialog stays open with the error so the
    /// customer can retry. Returns null on cancel or Quit.
    /// </summary>
    public static (string Email, string Code)? Prompt(string email, string message, Func<string, string> sendCode)
    {
        using var dlg = new ActivationDialog(email, message)
        {
            SendCode = sendCode
        };

        if (!dlg.ShowDialogOnMainThread())
        {
            return null;
        }

        // Only reached when the dialog is confirmed. Both values are trimmed, so the e-mail
        // matches the trimmed address the code was sent to.
        return (dlg.Email.Trim(), dlg.Code.Trim());
    }

    private void OnSendCode(object sender, EventArgs e)
    {
        // Read the delegate once so the null check and the call use the same instance; with no
        // sender wired, the click does nothing.
        Func<string, string> send = SendCode;
        if (send == null)
        {
            return;
        }

        string addr = _email.Text.Trim();

        _message.Text = "";
        _status.ForeColor = Color.Black;
        _status.Text = "Waiting for Sending Activation code.";

        // A null result means sent; any other string is shown as the error, and the e-mail box
        // stays editable for a retry.
        string err = ShowWorking(() => send(addr));

        if (err == null)
        {
            _status.Text = $"Code sent to {addr} - wait for your mailbox, then enter it below.";
            _status.ForeColor = Color.FromArgb(190, 120, 30);
            _message.Text = "";
            // Lock the address once a code is sent so the code entered belongs to that address;
            // rerunning OnInputChanged then disables Send code.
            _email.Enabled = false;
            _code.Enabled = true;
            OnInputChanged(this, EventArgs.Empty);
            _code.Focus();
            return;
        }

        _message.Text = $"Could not send the code: {err}";
        _status.Text = "";
    }

    private void OnInputChanged(object sender, EventArgs e)
    {
        // Whitespace-only input counts as empty, matching the trim applied when sending and
        // returning.
        _sendCode.Enabled = _email.Enabled && _email.Text.Trim().Length > 0;
        OkButton.Enabled = _code.Enabled && _code.Text.Trim().Length > 0;
    }
}
