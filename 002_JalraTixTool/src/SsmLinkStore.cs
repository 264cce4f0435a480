using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

// The sheet-set link destination record.
internal static class SsmLinkStore
{
    /// <summary>
    /// Unlike most records here, this key has no storage-namespace prefix.
    /// </summary>
    public const string Key = "SSM_LINK_DST";

    public static string Read(Database db, Transaction tr)
        => RecordReads.ReadString(db, tr, Key);

    /// <summary>
    /// Clears by writing an empty string rather than removing the record.
    /// </summary>
    public static void Clear(Database db, Transaction tr)
        => RecordWrites.SetString(db, tr, Key, string.Empty);
}
