using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JalraTix.Tool;

/// <summary>
/// The build's run receipt: per file, the scoped cohort that ran and where
/// each file finished. Row states use the build's own vocabulary
/// (Queued/Running/Stamping/Done/Failed, plus Ran and Absent). Some of these
/// strings are parsed downstream verbatim by PcUpdateSubset — they are a
/// contract, not prose; any rename must rename them in lockstep.
///
/// THIS RUN ONLY: file names collide across disciplines and projects entirely
/// legitimately, so the scope match is RunId plus each row's own data, never
/// a ledger-wide scan.
///
/// LOCATION: next to the deployed JSON authority (shared drive). A ledger
/// older than the 15-minute live window is retired in place to Absent so a
/// crashed run's receipt can never read as "live run in progress".
/// </summary>
internal class PcRunLedger
{
    public int SchemaVersion { get; set; } = 1;
    public string RunId { get; set; }
    public DateTime StartedUtc { get; set; }
    /// <summary>The machine that wrote the ledger — on a shared drive, the
    /// truth about "who" is running.</summary>
    public string Machine { get; set; }
    public string User { get; set; }
    public string AuthorityFileName { get; set; }
    public string SsmDst { get; set; }
    public List<string> PublishSubsetIds { get; set; }
    public string State { get; set; } = "Queued";
    public bool StampLanded { get; set; } = true;
    public List<PcRunLedgerRow> Rows { get; set; } = new();
}

internal class PcRunLedgerRow
{
    public string SubsetId { get; set; }
    public int FileIndex { get; set; }
    public string FileName { get; set; }
    public string Fingerprint { get; set; }   // viewCode|group|index — twin guard, PcUpdateSubset shape
    public int PlannedSheets { get; set; }
    public bool IsIndex { get; set; }         // Doc Index runs at the very end, reading the stamped xml
    public bool IsUpdate { get; set; }
    public bool IsSyncOnly { get; set; }
    public bool IsProfileSplitSync { get; set; }
    public string State { get; set; } = PcOutcome.Queued;   // PcOutcome vocabulary
    public string Failure { get; set; }
    public int SheetCount { get; set; }
    public DateTime? BuiltUtc { get; set; }
    public double Seconds { get; set; }
    public string BackupPath { get; set; }
}

internal static class PcRunLedgerStore
{
    /// <summary>
    /// The same options serve both write and read, so the camelCase property names on disk always
    /// round-trip.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOpts = new() { WriteIndented = true, PropertyNamingPolicy = JsonNamingPolicy.CamelCase };
    internal static readonly TimeSpan LiveWindow = TimeSpan.FromMinutes(15);

    /// <summary>
    /// For example "S:\proj\auth.json" gives "S:\proj\.cad-run-ledger.json"; a path with no
    /// directory part falls back to ".".
    /// </summary>
    internal static string PathFor(string authorityJsonPath)
        => Path.Combine(Path.GetDirectoryName(authorityJsonPath) ?? ".", ".cad-run-ledger.json");

    internal static bool Write(PcRunLedger ledger, string path)
    {
        // Any IO or serialization failure comes back as false, never as an exception; the caller
        // decides whether a missing receipt matters.
        try
        {
            // Writing to a sibling ".tmp" and then moving it over the target means a reader sees
            // either the old receipt or the new one, not a half-written file.
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(ledger, JsonOpts));
            if (File.Exists(path)) File.Replace(tmp, path, null); else File.Move(tmp, path);
            return true;
        }
        catch { return false; }
    }

    /// <summary>True iff the stamp is recent enough to be LIVE. A
    /// future-stamped file also reads Live — the conservative direction.</summary>
    internal static bool IsRecent(DateTime lastWriteUtc, DateTime nowUtc)
        => nowUtc - lastWriteUtc <= LiveWindow;

    /// <summary>"This is another machine's live run." A ledger written by
    /// another (or an unknown) machine that is still recent must not be
    /// mistaken for this machine's own run.</summary>
    internal static bool IsForeignLive(PcRunLedger ledger, DateTime lastWriteUtc,
        DateTime nowUtc, string thisMachine)
    {
        if (ledger == null) return false;
        // Same machine (case-insensitive) is never foreign, however old or new the stamp.
        if (string.Equals(ledger.Machine, thisMachine, StringComparison.OrdinalIgnoreCase))
            return false;
        // Empty Machine = not proven local: age decides (a stale foreign
        // ledger may be cleared).
        // Foreign-but-recent (or future-stamped): NEVER write — a cross-
        // machine live run is the caller's hold / the guard's alarm.
        return IsRecent(lastWriteUtc, nowUtc);
    }

    /// <summary>Mark a ledger Absent in place (demonstrated no live run).</summary>
    internal static void Retire(string path)
    {
        var l = TryRead(path);
        // Already-Absent ledgers are left untouched, so retiring twice never appends a second
        // "_stale" row.
        if (l == null || l.State == PcOutcome.Absent) return;
        // Kept for the marker row, e.g. "ledger_retired_from_Running".
        string prev = l.State;
        l.State = PcOutcome.Absent;
        // A retired ledger must not carry a live-looking row state.
        foreach (var row in l.Rows)
            if (row.State == PcOutcome.Running || row.State == PcOutcome.Stamping)
            {
                row.State = PcOutcome.Failed;
                row.Failure = PcOutcome.TimedOut;
                row.Seconds = 0;
            }
        // Marker row recording the retirement; its State is TimedOut, which is not Done, so
        // StampableRows never returns it.
        l.Rows.Add(new PcRunLedgerRow
        {
            SubsetId = "_stale", State = PcOutcome.TimedOut,
            Failure = $"ledger_retired_from_{prev}"
        });
        // The Write result is not checked: if it fails, the file keeps its previous content.
        Write(l, path);
    }

    /// <summary>null = no receipt (or an unreadable one). A torn JSON read
    /// returns null — a receipt mid-rewrite reads as no receipt.</summary>
    internal static PcRunLedger TryRead(string path)
    {
        try { return File.Exists(path) ? JsonSerializer.Deserialize<PcRunLedger>(File.ReadAllText(path), JsonOpts) : null; }
        catch { return null; }
    }

    /// <summary>Rows the sync must stamp: Done rows only (Stamping = nothing
    /// landed; Failed/Skipped = the run didn't deliver it).</summary>
    internal static List<PcRunLedgerRow> StampableRows(PcRunLedger ledger)
    {
        var rows = new List<PcRunLedgerRow>();
        // A null ledger yields an empty list, never null.
        if (ledger == null) return rows;
        foreach (var row in ledger.Rows)
            if (row.State == PcOutcome.Done)
                rows.Add(row);
        return rows;
    }
}
