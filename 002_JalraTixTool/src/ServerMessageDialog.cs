using System;
using System.Diagnostics;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Internal;
using Bralelor.SheetAgent.Cloud;

namespace JalraTix.Tool;

// The in-AutoCAD dialog for server messages: a fixed-size modal window with an icon, the
// message text, an optional link and an OK button.
internal sealed class ServerMessageDialog : SheetAgentDialogBase
{
    private readonly TextBox _body;
    private readonly Button _ok;
    private readonly string _linkUrl;

    private static readonly object _oneAtATime = new();
    private static bool _shownOnce;

    public ServerMessageDialog() { }

    // A sample message with a link, long enough to show the widest wrap and the tallest
    // layout.
    private static (string Title, string Text, bool Warning, string LinkLabel, string LinkUrl)
        AuditSample => (
            "Bralelor Sheet Agent",
            "A new release includes fewer OBJECT_154 errors on RoofMetalPanel entities, and "
                + "it runs faster than this version. Download the release installer and close "
                + "AutoCAD before running it. The installer notes have the details, and this "
                + "window stays open until you close it.",
            false,
            "View the release",
            Bralelor.SheetAgent.Cloud.Constants.WebsiteUrl);

    // Plain message, no image, for callers (and a fallback).
    public ServerMessageDialog(string title, string text, bool warning, string linkLabel, string linkUrl)
    {
        Debug.WriteLine($"ServerMessageDialog ctor on thread {Environment.CurrentManagedThreadId}");
        TraceLog.Debug(
            $"ServerMessageDialog built on thread {Environment.CurrentManagedThreadId}",
            "message");
        Text = title;
        _linkUrl = linkUrl;

        var icon = new PictureBox
        {
            Image = SignImage(warning, 24),
            Size = new Size(24, 24),
            Location = new Point(Pad, Pad),
            SizeMode = PictureBoxSizeMode.Zoom
        };

        // A read-only, borderless text box reads like a label but still lets the user select and
        // copy the text. TabStop false keeps keyboard focus on OK.
        _body = new TextBox
        {
            Text = SheetLayout.JoinParagraphs(text),
            AccessibleName = "Server message",
            WordWrap = true,
            Multiline = true,
            ReadOnly = true,
            BorderStyle = BorderStyle.None,
            TabStop = false,
            ScrollBars = ScrollBars.None,
            Location = new Point(icon.Right + 12, Pad - 2),
            Size = new Size(TextWidth, 54),
            BackColor = Color.White
        };

        DialogUtil.SetCue(_body, "No details were provided.");

        // Link under the body, below the divider, in the same gray as the settings hint line.
        Control linkControl;
        int linkWidth;
        // The link shows only when both the label and the URL are non-empty. Otherwise an empty
        // Panel of width 0 takes its place, so BuildFrame gets the same arguments either way.
        if (!string.IsNullOrEmpty(linkLabel) && !string.IsNullOrEmpty(linkUrl))
        {
            var link = new LinkLabel
            {
                Text = SheetLayout.SentenceFor(linkLabel),
                Location = new Point(icon.Right + 12, 0),
                BackColor = Color.White,
                LinkColor = SheetLayout.Muted,
                ActiveLinkColor = Color.FromArgb(70, 70, 70),
                VisitedLinkColor = SheetLayout.Muted,
                LinkBehavior = LinkBehavior.HoverUnderline
            };
            link.LinkClicked += (s, e) => OpenLink();
            linkControl = link;
            linkWidth = link.Width;
        }
        else
        {
            linkControl = new Panel();
            linkWidth = 0;
        }

        _ok = SheetLayout.GrayButton("OK", null);
        // Setting DialogResult closes the modal form.
        _ok.Click += (s, e) => DialogResult = DialogResult.OK;
        _ok.Size = new Size(144, 40);
        SheetLayout.AccessibleNameOf(_ok, "OK");

        var frame = SheetLayout.BuildFrame(
            icon.Right, _body, linkControl, linkWidth, _ok,
            minWidth: 300, maxWidth: 840);

        // Controls added earlier sit higher in the z-order, so the body is drawn above the icon
        // and the frame parts wherever they overlap.
        frame.Panel.Controls.Add(_body);
        frame.Panel.Controls.Add(icon);
        frame.Panel.Controls.Add(frame.Top);
        frame.Panel.Controls.Add(frame.Close);
        Controls.Add(frame.Panel);
        AcceptButton = _ok;

        // The width is the text width plus Pad on each side. For example, Pad 16 and TextWidth 360
        // give 392.
        int frameW = Pad + TextWidth + Pad;
        Size = SheetLayout.SizeForText(frameW, frame.FixedH, frame.CaptionHeight, CreateGraphics);
        FitToText();

        // Fit again on Load, once the form has its window, so the final measurement uses the shown
        // form.
        Load += (s, e) => { BringFront(); FitToText(); };
    }

    // Size the body to its text. ScrollBars.None keeps a short message from wrapping around a
    // phantom horizontal bar, and lets a longer one fill the widened width.
    private void FitToText()
    {
        // Reading Handle creates the text box's window if it does not exist yet, so this also
        // works from the constructor.
        using var g = Graphics.FromHwnd(_body.Handle);
        SheetLayout.FitBodyToWidth(g, _body, TextWidth);
    }

    private static Image SignImage(bool warning, int pixels)
    {
        // The key combines the warning flag and the pixel size, so each sign and each size get
        // their own key.
        var key = $"{(warning ? "s70w" : "s53i")}_{pixels}";
        return Icon24.Render(key, SignIcon.Draw, pixels, drawBackPlate: false);
    }

    private void OpenLink()
    {
        // Only absolute http and https links are opened. Any other scheme or a relative path is
        // ignored silently, because the shell would otherwise run whatever the URL names.
        if (!Uri.TryCreate(_linkUrl, UriKind.Absolute, out var uri)
            || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
            return;

        try
        {
            // On .NET, UseShellExecute defaults to false, and starting a URL without it fails
            // instead of opening the default browser.
            Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
        }
        catch
        {
            // A failure to start is reported in a box owned by this dialog rather than thrown to
            // the caller.
            MessageBox.Show(this, "The link could not be opened. Check that Edge is available.",
                GuiLabels.Company, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    // Show a banner. One dialog at a time; later calls are ignored until this one closes.
    public static bool ShowBox(string title, string text, bool warning,
                               string linkLabel = "", string linkUrl = "")
    {
        TraceLog.Debug(
            $"ShowBox: title=\"{title}\" warning={warning} " +
            $"thread={Environment.CurrentManagedThreadId}",
            "message");

        // TryEnter without a timeout returns at once, so a call made while a box holds the lock
        // gets false instead of waiting.
        if (!Monitor.TryEnter(_oneAtATime)) return false;
        // The finally releases the lock whether the dialog returns or throws, so a failed show
        // does not block later boxes.
        try
        {
            using var dialog = new ServerMessageDialog(title, text, warning, linkLabel, linkUrl);
            var shown = dialog.ShowInAppCenter("Bralelor Sheet Agent", ref _shownOnce);
            TraceLog.Debug($"ShowBox shown={shown}", "message");
            return shown;
        }
        catch (System.Exception ex)
        {
            TraceLog.Error("ShowBox failed", ex, "message");
            // Rethrown after logging so the caller still sees the failure.
            throw;
        }
        finally { Monitor.Exit(_oneAtATime); }
    }

    // Show a banner from a server message: text and link come from the message, never from
    // runtime data.
    public static bool ShowBox(ServerMessage m) =>
        ShowBox(SheetLayout.SentenceFor(m.Title), SheetLayout.JoinParagraphs(m.Text),
            m.Warning, SheetLayout.SentenceFor(m.LinkLabel), m.LinkUrl);
}
