using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool;

// ACAD_XREC readers for the legacy path-route records.
internal static class PathRouteStore
{
    // Shipped key literals (respect the shipped values).
    internal const string StoredPathHandleRecord = "PATH_POLYLINE_HANDLE";
    /// <summary>
    /// These keys carry no namespace prefix and are read exactly as stored.
    /// </summary>
    internal const string ReversedRecord = "PATH_REVERSED";

    internal static string ReadStoredPathHandle(Database db, Transaction tr)
        => RecordReads.ReadString(db, tr, StoredPathHandleRecord);

    /// <summary>
    /// Only "1" counts as reversed. A missing record is not reversed.
    /// </summary>
    internal static bool ReadReversed(Database db, Transaction tr)
        => RecordReads.ReadString(db, tr, ReversedRecord) == "1";
}
