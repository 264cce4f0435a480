using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

/// <summary>
/// Global string records, one Xrecord each in the <see cref="Standards.StorageNamespace"/>
/// dictionary of the named object dictionary (see <see cref="NodPersistence"/>). The owner
/// argument names what the record belongs to; the key alone locates the record.
/// </summary>
internal static class RecordReads
{
    /// <summary>The stored text, or <c>null</c> when the record is missing or holds no text.</summary>
    public static string ReadString(Database db, Transaction tr, string key, object ownerParameter = null)
        => NodPersistence.ReadString(db, tr, Standards.StorageNamespace, key);
}

internal static class RecordWrites
{
    public static void SetString(Database db, Transaction tr, string key, string value, object ownerParameter = null)
        => NodPersistence.WriteString(db, tr, Standards.StorageNamespace, key, value);
}

/// <summary>String records in a named sub-dictionary of the named object dictionary.</summary>
internal static class DbInterop
{
    public static string GetString(Database db, Transaction tr, string dictName, string key)
        => NodPersistence.ReadString(db, tr, dictName, key);

    public static void SetString(Database db, Transaction tr, string dictName, string key, string value)
        => NodPersistence.WriteString(db, tr, dictName, key, value);
}
