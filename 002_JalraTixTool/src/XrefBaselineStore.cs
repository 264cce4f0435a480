using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using JalraTix.Tool;

namespace JalraTix.Tool;

/// <summary>
/// Per-DWG persistence for the xref-ownership baseline. Survives AutoCAD restarts so
/// retile-layout-from-geometry still applies the foreign-block rule (only promote a Sheetagent block
/// to XLayoutTile when the File Viewer user dragged it FROM an xref's content) after a restart.
///
/// Without persistence, cleanup-xref-ownership's in-memory baseline is lost on restart, and
/// the next retile promotes xref-owned blocks.
///
/// Layout: a dedicated dictionary "AEX_XREF_BASELINE" in NamedObjectsDictionary, one Xrecord
/// per xref name. Each Xrecord holds the serialised baseline (sheetagent block names + ObjectIds
/// joined by a delimiter that doesn't appear in either field).
/// </summary>
internal static class XrefBaselineStore
{
    // globalcheck: AEX_FOREIGN_
    // globalcheck: AEX_XREF
    // globalcheck: AEX_XREF_BASELINE
    private const string StoreDictName = "AEX_XREF_BASELINE";
    /// <summary>
    /// Every record key is this prefix plus the xref name. RemoveMembersNotIn and EnumerateNames
    /// ignore keys without the prefix.
    /// </summary>
    private const string MemberPrefix = "AEX_FOREIGN_";

    private static string MemberKey(string xrefName) => MemberPrefix + xrefName;

    /// <summary>Persist one xref's baseline as a text Xrecord, replacing any earlier record
    /// for the same xref.</summary>
    public static void WriteMember(Database db, Transaction tr, string xrefName, string serialized)
    {
        // An empty xref name is rejected too, with the same ArgumentNullException as a null
        // argument.
        if (db == null || tr == null || string.IsNullOrEmpty(xrefName))
            throw new ArgumentNullException();

        // Open or create the store dictionary.
        var nod = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);
        DBDictionary store;
        // The store dictionary is created only on the first write. Readers return null or an empty
        // set while it is absent.
        if (nod.Contains(StoreDictName))
            store = (DBDictionary)tr.GetObject(nod.GetAt(StoreDictName), OpenMode.ForWrite);
        else
        {
            store = new DBDictionary();
            nod.SetAt(StoreDictName, store);
            tr.AddNewlyCreatedDBObject(store, true);
        }

        var xref = new Xrecord();
        // The baseline is a single text value. A null string is stored as empty, so ReadMember
        // then returns "" rather than null.
        xref.Data = new ResultBuffer(new TypedValue((int)DxfCode.Text, serialized ?? ""));
        // Writing the same xref name again places the new Xrecord under the existing key.
        store.SetAt(MemberKey(xrefName), xref);
        tr.AddNewlyCreatedDBObject(xref, true);
    }

    /// <summary>Load one xref's baseline, or null if no record exists.</summary>
    public static string? ReadMember(Database db, Transaction tr, string xrefName)
    {
        if (db == null || tr == null || string.IsNullOrEmpty(xrefName))
            throw new ArgumentNullException();

        var nod = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead, false);
        if (!nod.Contains(StoreDictName)) return null;
        var store = (DBDictionary)tr.GetObject(nod.GetAt(StoreDictName), OpenMode.ForRead, false);

        var key = MemberKey(xrefName);
        if (!store.Contains(key)) return null;
        // An entry that is not an Xrecord, or has no data, reads as no baseline.
        if (!(tr.GetObject(store.GetAt(key), OpenMode.ForRead, false) is Xrecord record) || record.Data == null)
            return null;
        // Only the first text value is returned; any later ones are ignored.
        foreach (TypedValue value in record.Data.AsArray())
            if (value.TypeCode == (short)DxfCode.Text)
                return value.Value as string;
        return null;
    }

    /// <summary>Remove every xref name NOT in <paramref name="liveNames"/> — keeps the
    /// in-database baseline scoped to xrefs that still exist. Empty live names clear every
    /// record. Returns count removed.</summary>
    public static int RemoveMembersNotIn(Database db, Transaction tr, ISet<string> liveNames)
    {
        if (db == null || tr == null || liveNames == null) return 0;

        var nod = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead, false);
        if (!nod.Contains(StoreDictName)) return 0;
        var store = (DBDictionary)tr.GetObject(nod.GetAt(StoreDictName), OpenMode.ForWrite, false);

        // Stale keys are collected first because the dictionary cannot be changed while it is
        // being enumerated.
        var stale = new List<string>();
        foreach (DBDictionaryEntry entry in store)
        {
            // The prefix match ignores case, but the name lookup uses whatever comparer liveNames
            // was built with.
            if (!entry.Key.StartsWith(MemberPrefix, StringComparison.OrdinalIgnoreCase)) continue;
            if (!liveNames.Contains(entry.Key.Substring(MemberPrefix.Length))) stale.Add(entry.Key);
        }
        foreach (var key in stale)
        {
            // The entry is detached from the dictionary before the record is erased.
            var record = tr.GetObject(store.GetAt(key), OpenMode.ForWrite, false);
            store.Remove(key);
            record.Erase();
        }
        return stale.Count;
    }

    /// <summary>Enumerate every xref name with a baseline record.</summary>
    public static HashSet<string> EnumerateNames(Database db, Transaction tr)
    {
        // The set is case-insensitive, so names that differ only by case collapse to one entry.
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (db == null || tr == null) return names;

        var nod = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead, false);
        if (!nod.Contains(StoreDictName)) return names;
        var store = (DBDictionary)tr.GetObject(nod.GetAt(StoreDictName), OpenMode.ForRead, false);
        foreach (DBDictionaryEntry entry in store)
            if (entry.Key.StartsWith(MemberPrefix, StringComparison.OrdinalIgnoreCase))
                names.Add(entry.Key.Substring(MemberPrefix.Length));
        return names;
    }
}
