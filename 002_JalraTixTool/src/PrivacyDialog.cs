/*
 * Builds and shows a modal window with a date line, a clickable policy link, a read-only scrolling
 * body and a Close button, all taken from PrivacyPolicyText. ShowPolicy is the entry point: it
 * constructs the dialog, shows it modally, disposes it on return and swallows any exception, so a
 * caller never sees a failure.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JalraTix.Tool;

internal class PrivacyDialog : SheetAgentDialogBase
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal PrivacyDialog()
    {
        Text = $"SheetAgent Privacy Policy ({TelemetryText.Number(Plugin.ToolVersion)}) - Bralelor";
        ClientSize = new(740, 640);
        MinimumSize = new(620, 520);
        // The percent column takes the spare width. The rows are a fixed spacer, a fixed intro
        // band, a body row that fills the remaining height and an auto-sized button row.
        var grid = new TableLayoutPanel { Parent = this, Dock = DockStyle.Fill, Padding = new(14, 2, 14, 12), ColumnCount = 3 };
        grid.ColumnStyles.Add(new(SizeType.Percent, 1.0f)); grid.ColumnStyles.Add(new(SizeType.AutoSize));
        grid.ColumnStyles.Add(new(SizeType.AutoSize));
        grid.RowCount = 4; grid.RowStyles.Add(new(SizeType.Absolute, 10));
        grid.RowStyles.Add(new(SizeType.Absolute, 56));
        grid.RowStyles.Add(new(SizeType.Percent, 100));
        grid.RowStyles.Add(new(SizeType.AutoSize));
        var intro = TextCell(SheetAgentStyle.Body, PrivacyPolicyText.LastUpdated, grid, 0, 1);
        var link = new LinkLabel
        {
            Parent = grid, Text = PrivacyPolicyText.Url, AutoSize = true,
            Anchor = AnchorStyles.Left, Margin = new(0, 0, 0, 8),
        };
        // The link area covers the whole text, so every character of the address can be clicked.
        link.LinkArea = new(0, link.Text!.Length);
        link.LinkClicked += (s, e) =>
        {
            // UseShellExecute hands the address to the shell, which opens it in the default
            // browser. Any failure is ignored, so a click cannot throw out of the handler.
            try { Process.Start(new ProcessStartInfo { FileName = PrivacyPolicyText.Url, UseShellExecute = true }); }
            catch { }
        };
        grid.SetColumnSpan(link, 3);
        var body = new TextBox
        {
            Parent = grid, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical,
            Text = PrivacyPolicyText.Body, Dock = DockStyle.Fill, BackColor = SheetAgentStyle.SurfaceElevated,
            ForeColor = SheetAgentStyle.TextMuted, BorderStyle = BorderStyle.FixedSingle,
            Font = new(SheetAgentStyle.FontFamily, 10f), Margin = new(0, 0, 0, 10),
        };
        grid.SetColumnSpan(body, 3);
        var btnClose = SheetAgentStyle.GhostButton(new Button
        {
            Parent = grid, Text = "Close", Width = 92, Height = 32,
            Anchor = AnchorStyles.Right,
        });
        grid.SetColumnSpan(btnClose, 3);
        btnClose.Click += (s, e) => Close();
        // Makes Esc act like Close.
        CancelButton = btnClose;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ShowPolicy()
    {
        try
        {
            using var dlg = new PrivacyDialog();
            dlg.ShowDialog();
        }
        catch { }
    }
}
