using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

// The profile-evidence sheet records, each owned by its sheet:
//
//   PROFILE_SCAN_RAW_<sheetId>        Sheet 1's raw profile scan: a sheet that
//                                     is gone must not leave this claiming the
//                                     profile is viewport-free.
//   VLB_MATCHLINE_STATIONS_<sheetId>  Ditto, for the mated matchline stations.
//   PC_TWIN_COVERAGE_RAW_<sheetId>    PC's twin-coverage write.

internal static class SheetRecordStore
{
    // --- PROFILE_SCAN_RAW_<sheetId> ------------------------------------------

    internal static string ProfileScanKey(string sheetId) => Standards.StorageNamespace + "_PROFILE_SCAN_RAW_" + sheetId;

    /// <summary>
    /// A null db or tr, or an empty sheetId, returns empty without reading. The owner comes from
    /// the sheet, or is null when none is found.
    /// </summary>
    internal static string ReadProfileScanRaw(Database db, Transaction tr, string sheetId)
        => db == null || tr == null || sheetId.Length == 0 ? string.Empty
            : RecordReads.ReadString(db, tr, ProfileScanKey(sheetId),
                ownerParameter: SheetProfileEvidence.SheetOwnerOrNull(sheetId));

    /// <summary>
    /// Under the same guard the write silently does nothing.
    /// </summary>
    internal static void WriteProfileScanRaw(Database db, Transaction tr, string sheetId, string raw)
    {
        if (db == null || tr == null || sheetId.Length == 0) return;
        RecordWrites.SetString(db, tr, ProfileScanKey(sheetId), raw, SheetProfileEvidence.SheetOwnerOrNull(sheetId));
    }

    // Resets Sheet 1's local scan memory, so the unchanged-sheet shortcut
    // cannot bless a view stale against the rewritten downstream pair.
    internal static void ClearProfileScan(Database db, Transaction tr, string sheetId)
        => WriteProfileScanRaw(db, tr, sheetId, string.Empty);

    // --- VLB_MATCHLINE_STATIONS_<sheetId> ------------------------------------

    internal static string VlbMatchlineStationsKey(string sheetId) => Standards.StorageNamespace + "_VLB_MATCHLINE_STATIONS_" + sheetId;

    internal static string ReadVlbMatchlineStationsRaw(Database db, Transaction tr, string sheetId)
        => db == null || tr == null || sheetId.Length == 0 ? string.Empty
            : RecordReads.ReadString(db, tr, VlbMatchlineStationsKey(sheetId),
                ownerParameter: SheetProfileEvidence.SheetOwnerOrNull(sheetId));

    // "left|right", "." for unknown — carries both mated matchline stations.
    internal static string FormatVlbMatchlineStations(double left, double right)
        => (left.IsKnown() ? left.ToString("F3", System.Globalization.CultureInfo.InvariantCulture) : ".")
            + "|" + (right.IsKnown() ? right.ToString("F3", System.Globalization.CultureInfo.InvariantCulture) : ".");

    /// <summary>
    /// Example: left 12.3456 with right unknown is stored as "12.346|.", rounded to three decimals.
    /// </summary>
    internal static void WriteVlbMatchlineStations(Database db, Transaction tr, string sheetId, double left, double right)
    {
        if (db == null || tr == null || sheetId.Length == 0) return;
        RecordWrites.SetString(db, tr, VlbMatchlineStationsKey(sheetId),
            FormatVlbMatchlineStations(left, right), SheetProfileEvidence.SheetOwnerOrNull(sheetId));
    }

    // --- PC_TWIN_COVERAGE_RAW_<sheetId> --------------------------------------

    internal static string ReadPcTwinCoverageRaw(Database db, Transaction tr, string sheetId)
        => db == null || tr == null || sheetId.Length == 0 ? string.Empty
            : RecordReads.ReadString(db, tr,
                ProfKeys.PcTwinCoverageKey(sheetId),
                ownerParameter: SheetProfileEvidence.SheetOwnerOrNull(sheetId));

    /// <summary>
    /// The raw text is stored as given. The owner is resolved the same way as for the scan record.
    /// </summary>
    internal static void WritePcTwinCoverageRaw(Database db, Transaction tr, string sheetId, string raw)
    {
        if (db == null || tr == null || sheetId.Length == 0) return;
        RecordWrites.SetString(db, tr, ProfKeys.PcTwinCoverageKey(sheetId), raw, SheetProfileEvidence.SheetOwnerOrNull(sheetId));
    }
}
