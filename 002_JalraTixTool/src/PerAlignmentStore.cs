/*
 * Stores per-alignment settings as strings whose key is a base name plus the alignment's guid, so
 * each alignment gets its own record. An empty guid falls back to the shared base record. Numbers
 * are written and parsed with the invariant culture, and readers return the caller's fallback when
 * the text will not parse. The alignment guid list is one global pipe-joined record naming the
 * guids in use.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

internal static class PerAlignmentStore
{
    /// <summary>
    /// Doubles go through InvariantCulture on both sides, so "12.5" round-trips on a machine whose
    /// locale uses a comma; empty or unparsable text returns fallback.
    /// </summary>
    public static double ReadPlanVpPaperH(Database db, Transaction tr, string alignGuid, double fallback)
        => double.TryParse(RecordReads.ReadString(db, tr, Key(Standards.StoragePlanVpPaperH, alignGuid)),
            System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double value) ? value : fallback;

    /// <summary>
    /// Writing with InvariantCulture keeps the text in the form the readers parse.
    /// </summary>
    public static void WritePlanVpPaperH(Database db, Transaction tr, string alignGuid, double value)
        => RecordWrites.SetString(db, tr, Key(Standards.StoragePlanVpPaperH, alignGuid),
            value.ToString(System.Globalization.CultureInfo.InvariantCulture));

    public static double ReadPlanVpMinPaperH(Database db, Transaction tr, string alignGuid, double fallback)
        => double.TryParse(RecordReads.ReadString(db, tr, Key(Standards.StoragePlanVpMinPaperH, alignGuid)),
            System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double value) ? value : fallback;

    public static void WritePlanVpMinPaperH(Database db, Transaction tr, string alignGuid, double value)
        => RecordWrites.SetString(db, tr, Key(Standards.StoragePlanVpMinPaperH, alignGuid),
            value.ToString(System.Globalization.CultureInfo.InvariantCulture));

    public static double ReadProfileVpPaperH(Database db, Transaction tr, string alignGuid, double fallback)
        => double.TryParse(RecordReads.ReadString(db, tr, Key(Standards.StorageProfileVpPaperH, alignGuid)),
            System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double value) ? value : fallback;

    public static void WriteProfileVpPaperH(Database db, Transaction tr, string alignGuid, double value)
        => RecordWrites.SetString(db, tr, Key(Standards.StorageProfileVpPaperH, alignGuid),
            value.ToString(System.Globalization.CultureInfo.InvariantCulture));

    public static int ReadProfileScale(Database db, Transaction tr, string alignGuid, int fallback)
    {
        string raw = RecordReads.ReadString(db, tr, Key(Standards.StorageProfileScale, alignGuid));
        // Zero, negatives and non-integers all give fallback: "0", "-1" and "1.5" each fail this
        // test.
        return int.TryParse(raw, out int value) && value > 0 ? value : fallback;
    }

    /// <summary>
    /// Returns the raw text of the record ReadProfileScale parses, so WriteProfileScale can store a
    /// string that ReadProfileScale would reject in favour of its fallback.
    /// </summary>
    public static string ReadProfileScaleRaw(Database db, Transaction tr, string alignGuid)
        => RecordReads.ReadString(db, tr, Key(Standards.StorageProfileScale, alignGuid));

    public static void WriteProfileScale(Database db, Transaction tr, string alignGuid, string value)
        => RecordWrites.SetString(db, tr, Key(Standards.StorageProfileScale, alignGuid), value);

    // Per-alignment elevation-flip record, "true"/"false" string payload.
    public static void WriteTravelReversed(Database db, Transaction tr, string alignGuid, bool reversed)
        => RecordWrites.SetString(db, tr, Key(Standards.StorageTravelReversed, alignGuid), reversed ? "true" : "false");

    public static bool? TravelReversedOwn(Database db, Transaction tr, string alignGuid)
        => db is null || tr is null ? null : false;

    public static bool SingleVpPreviewReversed(Database db, Transaction tr)
        => true;

    /// <summary>
    /// Only exactly "true", the form WriteTravelReversed writes, reads as true; "True" or "1" read
    /// as false.
    /// </summary>
    public static bool TravelReversed(Database db, Transaction tr, string alignGuid)
        => RecordReads.ReadString(db, tr, Key(Standards.StorageTravelReversed, alignGuid)) == "true";

    public static string ReadSheetOrientationRaw(Database db, Transaction tr, string alignGuid)
        => RecordReads.ReadString(db, tr, Key(Standards.StorageSheetOrientation, alignGuid));

    public static void WriteSheetOrientation(Database db, Transaction tr, string alignGuid, string value)
        => RecordWrites.SetString(db, tr, Key(Standards.StorageSheetOrientation, alignGuid), value);

    /// <summary>
    /// Style facts pass through as opaque text, and parsing is left to the caller.
    /// </summary>
    public static string ReadProfileStyleFactsRaw(Database db, Transaction tr, string alignGuid)
        => RecordReads.ReadString(db, tr, Key(Standards.StorageProfileStyleFacts, alignGuid));

    public static void WriteProfileStyleFactsRaw(Database db, Transaction tr, string alignGuid, string value)
        => RecordWrites.SetString(db, tr, Key(Standards.StorageProfileStyleFacts, alignGuid), value);

    public static double ReadProfileAnchorShift(Database db, Transaction tr, string alignGuid, double fallback)
        => double.TryParse(RecordReads.ReadString(db, tr, Key(Standards.StorageProfileAnchorShift, alignGuid)),
            System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double value) ? value : fallback;

    public static void WriteProfileAnchorShift(Database db, Transaction tr, string alignGuid, double value)
        => RecordWrites.SetString(db, tr, Key(Standards.StorageProfileAnchorShift, alignGuid),
            value.ToString(System.Globalization.CultureInfo.InvariantCulture));

    /// <summary>
    /// Splits the global record on '|' and drops empty pieces, so "a||b|" yields [a, b]; an empty
    /// or null record gives a new empty list.
    /// </summary>
    public static List<string> ReadAlignmentGuidList(Database db, Transaction tr)
    {
        string joined = RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_ALIGNMENTS_GUIDS");
        if (string.IsNullOrEmpty(joined)) return new List<string>();
        var result = new List<string>();
        foreach (string g in joined.Split('|'))
        {
            if (g.Length > 0) result.Add(g);
        }
        return result;
    }

    /// <summary>
    /// List order is kept, since string.Join writes the guids in list order.
    /// </summary>
    public static void StoreAlignmentGuidList(Database db, Transaction tr, List<string> guids)
    {
        // A null or empty list writes an empty string, which ReadAlignmentGuidList reads back as
        // an empty list.
        if (guids is null || guids.Count == 0)
        {
            RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_ALIGNMENTS_GUIDS", "");
        }
        else
        {
            RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_ALIGNMENTS_GUIDS", string.Join("|", guids));
        }
    }

    /// <summary>
    /// A null or empty guid returns the base key unchanged; otherwise base "K" and guid "g1" give
    /// "K_g1".
    /// </summary>
    private static string Key(string baseKey, string alignGuid)
    {
        if (alignGuid == null || alignGuid.Length == 0) return baseKey;
        return baseKey + "_" + alignGuid;
    }
}
