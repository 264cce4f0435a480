/*
 * Reads and writes profile-split strings, each keyed by the storage namespace plus a fixed infix
 * and an id. The alignment-keyed records pass the guid as the owner argument on write but no owner
 * on read. The sheet-gap, linked-layout and JSON-modified records pass no owner either way. Values
 * are stored as given, with no parsing here, so each record's format is up to its callers.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

// Profile-split engine records. Per-alignment ACAD_XREC nodes, key owner = the
// owning ALIGNMENT's guid, not a sheet.
internal static class SplitPvStore
{
    /// <summary>
    /// The key is "_SPLITPV_" plus the guid, so guid "g1" gives the namespace followed by
    /// "_SPLITPV_g1"; the other alignment records insert their own word in between.
    /// </summary>
    public static string ReadApplied(Database db, Transaction tr, string alignGuid)
        => RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_SPLITPV_" + alignGuid);
    /// <summary>
    /// The guid serves as both the key suffix and the owner argument.
    /// </summary>
    public static void WriteApplied(Database db, Transaction tr, string alignGuid, string value)
        => RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_SPLITPV_" + alignGuid,
            value, alignGuid);

    public static string ReadCoverage(Database db, Transaction tr, string alignGuid)
        => RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_SPLITPV_COVERAGE_" + alignGuid);
    public static void WriteCoverage(Database db, Transaction tr, string alignGuid, string value)
        => RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_SPLITPV_COVERAGE_" + alignGuid,
            value, alignGuid);

    /// <summary>
    /// The dirty flag is plain text too; what marks an alignment dirty is decided by the caller.
    /// </summary>
    public static string ReadDirty(Database db, Transaction tr, string alignGuid)
        => RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_SPLITPV_DIRTY_" + alignGuid);
    public static void WriteDirty(Database db, Transaction tr, string alignGuid, string value)
        => RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_SPLITPV_DIRTY_" + alignGuid,
            value, alignGuid);

    public static string ReadAlignFp(Database db, Transaction tr, string alignGuid)
        => RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_SPLITPV_ALIGN_FP_" + alignGuid);
    public static void WriteAlignFp(Database db, Transaction tr, string alignGuid, string value)
        => RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_SPLITPV_ALIGN_FP_" + alignGuid,
            value, alignGuid);

    public static string ReadLocalSourcePv(Database db, Transaction tr, string alignGuid)
        => RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_SPLITPV_LOCAL_SOURCE_" + alignGuid);
    public static void WriteLocalSourcePv(Database db, Transaction tr, string alignGuid, string value)
        => RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_SPLITPV_LOCAL_SOURCE_" + alignGuid,
            value, alignGuid);

    // Sheet-keyed (bit 0 = vertical, bit 1 = horizontal): no owner.
    public static string ReadProfMlGap(Database db, Transaction tr, string sheetId)
        => RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_PROF_ML_GAP_" + sheetId);
    /// <summary>
    /// With bit 0 vertical and bit 1 horizontal, a gap in both directions is the number 3; this
    /// method stores whatever text the caller formats it as.
    /// </summary>
    public static void WriteProfMlGap(Database db, Transaction tr, string sheetId, string value)
        => RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_PROF_ML_GAP_" + sheetId, value);

    // Global layout record.
    public static string ReadLinkedLayout(Database db, Transaction tr)
        => RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_LINKED_LAYOUT");
    /// <summary>
    /// Only one linked layout is kept per drawing, since the key has no id suffix.
    /// </summary>
    public static void WriteLinkedLayout(Database db, Transaction tr, string value)
        => RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_LINKED_LAYOUT", value);

    // Global record.
    public static string ReadJsonModified(Database db, Transaction tr)
        => RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_SPLITPV_JSON_MODIFIED");
    public static void WriteJsonModified(Database db, Transaction tr, string value)
        => RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_SPLITPV_JSON_MODIFIED", value);
}
