/*
 * Keeps three paper-space strings in namespaced records. The elements record and its carried
 * companion are turned to and from text by their own Serialize and Parse, and the own flag is
 * stored as "1" or "0". Every call works inside the caller's transaction, so the caller commits or
 * aborts each change.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

// The paper-space elements record, its carried record and its own flag: one
// Xrecord each in the document's global named-object dict.
internal static class PaperSpaceElementsStore
{
    /// <summary>
    /// Reads with ObjectId.Null as the owner argument, whereas Write hands the record's WrittenOn
    /// as the owner.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static PaperSpaceElementsRecord Read(Database db, Transaction tr)
        => PaperSpaceElementsRecord.Parse(RecordReads.ReadString(db, tr,
            Standards.StorageNamespace + "_PAPER_ELEMENTS", ownerParameter: ObjectId.Null));

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void Write(Database db, Transaction tr, PaperSpaceElementsRecord record)
        => RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_PAPER_ELEMENTS",
            record.Serialize(), record.WrittenOn);

    /// <summary>
    /// Passes no owner argument, unlike Read; WriteCarried likewise passes a null owner.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static PaperElementsCarried ReadCarried(Database db, Transaction tr)
        => PaperElementsCarried.Parse(RecordReads.ReadString(db, tr,
            Standards.StorageNamespace + "_PAPER_ELEMENTS_CARRIED"));

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void WriteCarried(Database db, Transaction tr, PaperElementsCarried carried)
        => RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_PAPER_ELEMENTS_CARRIED",
            carried.Serialize(), ownerParameter: null);

    /// <summary>
    /// Anything read except exactly "0" counts as owned, so "" and "1" both give true and the flag
    /// defaults to true.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool ReadOwn(Database db, Transaction tr)
        => RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_PAPER_ELEMENTS_OWN") != "0";

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void WriteOwn(Database db, Transaction tr, bool own)
        => RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_PAPER_ELEMENTS_OWN",
            own ? "1" : "0", ownerParameter: null);
}
