namespace JalraTix.Tool;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Autodesk.AutoCAD.Geometry;

/// <summary>
/// Publishes a control's sheets as one PDF. Main-thread only (called from the
/// PublishUI command continuation).
/// </summary>
internal static partial class PcPublisher
{
    /// <summary>Builds the combined publish PDF across a control's sheets (v2.4.0)
    /// into the publish folder, or into a folder named for the project beside
    /// <paramref name="dstPath"/> when none is set. A destination still held open by
    /// another process (a preview, a sync or a virus scan) is waited for and tried
    /// once more.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool TryPublish(
        List<(string Key, string Title, string Description)> sheets,
        string dstPath, string projectName, System.Action<string> log,
        out string outputPdf, out string error, string publishFolder = null,
        bool background = false, string deviceName = null)
    {
        outputPdf = null; error = null;
        // With no sheets there is nothing to combine. The caller gets an explanation, not an empty
        // PDF.
        if (sheets == null || sheets.Count == 0) { error = "The control has no sheets for this project, the sheets were removed from the drawing or their files are missing."; return false; }
        log ??= _ => {};
        // When dstPath has no directory part, "." makes this relative to the current directory.
        string projectFolder = Path.Combine(Path.GetDirectoryName(dstPath) ?? ".", projectName);
        // Environment variables expand first. %Drawing% and %DestinationFolder% are left intact by
        // that step, unless such variables exist, and are replaced afterwards.
        string destFolder = string.IsNullOrWhiteSpace(publishFolder)
            ? projectFolder
            : Path.GetFullPath(PcProjectBackup.ReplaceToken(PcProjectBackup.ReplaceToken(Environment.ExpandEnvironmentVariables(publishFolder),
                "%Drawing%", PcProjectBackup.DrawingFolder()),
                "%DestinationFolder%", Path.GetDirectoryName(dstPath)));

        // There are at most two attempts. Only errors whose text contains "used by another
        // process" are retried; any other failure returns at once.
        for (int attempt = 1; attempt <= 2; attempt++)
        {
            if (TryPublishCore(sheets, dstPath, projectName, log, out outputPdf, out error,
                    destFolder, background, deviceName)) return true;
            // A destination locked mid-publish is common for a PDF -- a preview, a
            // sync or a virus scan still holding last run's copy open.
            if (!(error ?? "").Contains("used by another process")) return false;

            log($"  Publish attempt {attempt} failed on a locked destination; waiting for it to free up, then retrying.");
            // This blocks the calling main thread for 5 seconds.
            System.Threading.Thread.Sleep(5000);
        }
        return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string MakeSafeFileName(string name, string fallback)
    {
        // Example: "A/B: plan" -> "A_B_ plan". Text that is blank after trimming uses fallback.
        var invalid = Path.GetInvalidFileNameChars();
        var sb = new StringBuilder();
        foreach (var c in name ?? "")
            sb.Append(Array.IndexOf(invalid, c) >= 0 ? '_' : c);
        var clean = sb.ToString().Trim();
        return string.IsNullOrWhiteSpace(clean) ? fallback : clean;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string ApplyCollisionSuffix(string path)
    {
        var dir = Path.GetDirectoryName(path)??".";
        var name = Path.GetFileNameWithoutExtension(path)??Path.GetFileName(path);
        var ext = Path.GetExtension(path) ?? "";
        // Example: if "Sheets.pdf" exists the result is "Sheets(2).pdf", then "Sheets(3).pdf" if
        // that exists too.
        int n=2;
        var exact=name;
        while (File.Exists(Path.Combine(dir,exact + ext)))
            exact=$"{name}({n++})";
        return Path.Combine(dir, exact + ext);
    }
}
