using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

// Saved Support-file VP records, kept in the drawing's named-object dict:
//   SUP_VP_MODIFIED     the carried stamp
//   SUP_VP_FP_<name>    a held name's proved content
//   SUP_VP_OWN_<name>   a held name this DWG's RIM viewport really carries
//
// Failures log and fall back to defaults: one unreadable record must not sink
// a command.
internal static class SupportVpCarriedStore
{
    /// <summary>
    /// Always returns a record with a non-null Stamp. A null db or tr, or a failed read, gives an
    /// empty Stamp and no fingerprints.
    /// </summary>
    internal static SupportVpCarried Read(Database db, Transaction tr)
    {
        var c = new SupportVpCarried();
        if (db is null || tr is null) return c;

        string modifiedKey = Standards.StorageNamespace + "_SUP_VP_MODIFIED";
        string fpPrefix    = Standards.StorageNamespace + "_SUP_VP_FP_";

        try
        {
            // Scans the whole named-object dict. Keys that are neither the stamp key nor under the
            // FP prefix are ignored.
            foreach (DBDictionaryEntry entry in NamedObjects.GetOrCreate(db, tr))
            {
                // Fingerprints ignores case, so FP keys that differ only in case fall into one
                // name, and the last one enumerated wins.
                if (entry.Key == modifiedKey) c.Stamp = ReadString(tr, entry.Value);
                else if (entry.Key.StartsWith(fpPrefix, StringComparison.Ordinal))
                    c.Fingerprints[entry.Key.Substring(fpPrefix.Length)] = ReadString(tr, entry.Value);
            }

            if (c.Stamp is null) c.Stamp = string.Empty;
        }
        catch (System.Exception ex)
        {
            // Anything read before the failure stays in the returned record.
            RunDiagnostics.Error($"SupportVpCarriedStore.Read: {ex.Message}");
        }

        return c;
    }

    internal static void Write(Database db, Transaction tr, SupportVpCarried carried)
    {
        if (db is null || tr is null || carried is null) return;

        string modifiedKey = Standards.StorageNamespace + "_SUP_VP_MODIFIED";
        string fpPrefix    = Standards.StorageNamespace + "_SUP_VP_FP_";

        try
        {
            var dict   = NamedObjects.GetOrCreate(db, tr);
            // Keys are collected first and dropped after the loop, so the dictionary is not
            // changed while it is being enumerated.
            var toDrop = new List<string>();

            foreach (DBDictionaryEntry entry in dict)
            {
                string key = entry.Key;
                if (key == modifiedKey || key.StartsWith(fpPrefix, StringComparison.Ordinal))
                    toDrop.Add(key);
            }

            // Every old stamp and FP record is dropped before writing. A name missing from
            // Fingerprints therefore leaves no record behind.
            foreach (string stale in toDrop) RXFacts.DropString(dict, tr, db, stale);

            // Null stamp and fingerprint values are stored as empty strings, so Read always gets
            // text back.
            RXFacts.SetString(dict, tr, db, modifiedKey, carried.Stamp ?? string.Empty);
            foreach (var kv in carried.Fingerprints)
                RXFacts.SetString(dict, tr, db,
                    fpPrefix + kv.Key, kv.Value ?? string.Empty);
        }
        catch (System.Exception ex)
        {
            // A failure after the drop loop can leave the set partly rewritten inside this
            // transaction. The caller's commit or abort decides what is kept.
            RunDiagnostics.Error($"SupportVpCarriedStore.Write: {ex.Message}");
        }
    }

    // The held names this file's RIM viewport really carries. Records written
    // under another file's tail belong to a different viewport and are skipped.
    internal static HashSet<string> ReadOwn(Database db, Transaction tr)
    {
        var own = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (db is null || tr is null) return own;

        try
        {
            // A null facility file becomes an empty tail, and then keys are matched with no
            // suffix.
            string fileTail = RXFacts.FacilityFile(db) ?? string.Empty;
            Autodesk.AutoCAD.DatabaseServices.ObjectId vp =
                ModelSpaceViewportCarriedStore.FindViewportByFileSuffix(
                    db, tr, fileTail);
            // Without this file's RIM viewport the set is empty, whatever OWN records exist.
            if (vp.IsNull) return own;

            string ownPrefix = Standards.StorageNamespace + "_SUP_VP_OWN_";
            // Example: with tail "B", the key "<ns>_SUP_VP_OWN_Road_B" yields the name "Road".
            string suffix    = fileTail.Length > 0 ? "_" + fileTail : string.Empty;
            foreach (DBDictionaryEntry entry in NamedObjects.GetOrCreate(db, tr))
            {
                if (!entry.Key.StartsWith(ownPrefix, StringComparison.Ordinal)) continue;
                // The length test requires a non-empty name between prefix and suffix. With an
                // empty tail every OWN key passes, and the whole remainder is taken as the name.
                if (!entry.Key.EndsWith(suffix, StringComparison.Ordinal)
                    || entry.Key.Length <= ownPrefix.Length + suffix.Length) continue;

                string name = entry.Key.Substring(ownPrefix.Length,
                    entry.Key.Length - ownPrefix.Length - suffix.Length);
                // Only names still in the held set are returned. The returned set ignores case.
                if (!SupportVpStamping.held.Contains(name)) continue;
                own.Add(name);
            }
        }
        catch (System.Exception ex)
        {
            RunDiagnostics.Error($"SupportVpCarriedStore.ReadOwn: {ex.Message}");
        }

        return own;
    }

    // Record this file's live RIM carry, exchanging once exactly when held so
    // the record never lies about the stamp it was written under.
    internal static bool MarkOwn(Database db, Transaction tr, IEnumerable<string> names)
        => MarkOwn(db, tr, names, null);

    // As above; fromControl names the held names the verification proved, and
    // each record's value is taken from it.
    internal static bool MarkOwn(Database db, Transaction tr,
        IEnumerable<string> names, List<string> fromControl)
    {
        // Returns false whenever nothing was written.
        if (db is null || tr is null || names is null) return false;

        try
        {
            string fileTail = RXFacts.FacilityFile(db) ?? string.Empty;
            Autodesk.AutoCAD.DatabaseServices.ObjectId vp =
                ModelSpaceViewportCarriedStore.FindViewportByFileSuffix(db, tr, fileTail);
            if (vp.IsNull) return false;

            // No record is written unless the viewport already has a stamp or gets one here. A
            // null result from stamping aborts.
            string stamp = ReadString(tr, vp, SupportVpStamping.StampKey);
            if (stamp.Length == 0)
            {
                stamp = SupportVpStamping.Stamp(vp, SupportVpStamping.StampProbePrefix);
                if (stamp is null) return false;
            }

            var dict = NamedObjects.GetOrCreate(db, tr);
            string ownPrefix = Standards.StorageNamespace + "_SUP_VP_OWN_";
            // Drop other files' own records before writing this file's.
            if (fileTail.Length > 0)
            {
                // Collected before dropping, so the dictionary is not changed mid-enumeration.
                // With an empty tail this step is skipped and tailed records stay.
                var Keys = new List<string>();
                foreach (DBDictionaryEntry entry in dict)
                    if (entry.Key.StartsWith(ownPrefix, StringComparison.Ordinal)
                        && !entry.Key.EndsWith("_" + fileTail, StringComparison.Ordinal))
                        Keys.Add(entry.Key);
                foreach (string stale in Keys) RXFacts.DropString(dict, tr, db, stale);
            }

            // The key is prefix + name + "_" + tail, the form ReadOwn parses. Records for names
            // not passed here are kept. fromControl is null when called through the short
            // overload.
            foreach (string name in names)
                RXFacts.SetString(dict, tr, db, ownPrefix + name
                        + (fileTail.Length > 0 ? "_" + fileTail : ""),
                    SupportVpStamping.held.FromControl(name, fromControl));

            return true;
        }
        catch (System.Exception ex)
        {
            RunDiagnostics.Error($"SupportVpCarriedStore.MarkOwn: {ex.Message}");
            // Any drops made earlier in this transaction may already have happened.
            return false;
        }
    }

    static string ReadString(Transaction tr, ObjectId id)
    {
        // An invalid or erased id gives empty. Only the first data value is read, and an Xrecord
        // without data yields a default TypedValue, which also gives empty.
        if (!id.IsValid || id.IsErased) return string.Empty;
        return (tr.GetObject(id, OpenMode.ForRead) as Xrecord)?.Data?.AsArray().FirstOrDefault().Value as string ?? string.Empty;
    }

    static string ReadString(Transaction tr, ObjectId owner, string key)
    {
        if (!owner.IsValid || owner.IsErased) return string.Empty;
        // Erased objects are not opened. Anything that is not an Entity, or has no extension
        // dictionary, gives empty.
        var entity = tr.GetObject(owner, OpenMode.ForRead, false) as Entity;
        if (entity?.ExtensionDictionary.IsValid != true) return string.Empty;
        var xd = (DBDictionary)tr.GetObject(entity.ExtensionDictionary, OpenMode.ForRead);
        // A missing key or a non-string first value gives empty.
        return xd.Contains(key)
            ? (tr.GetObject(xd.GetAt(key), OpenMode.ForRead) as Xrecord)?.Data?.AsArray().FirstOrDefault().Value as string ?? string.Empty
            : string.Empty;
    }
}

// One file's saved Support-VP state.
internal sealed class SupportVpCarried
{
    // name -> that RIM viewport's own proved content at the last compare.
    public readonly Dictionary<string, string> Fingerprints = new(StringComparer.OrdinalIgnoreCase);

    // name -> whether THIS file carries that RIM viewport now: the drawing's
    // own truth, observed, never asserted. A second Support file does not
    // carry the first file's viewport under the same name.
    public readonly Dictionary<string, string> Here = new(StringComparer.OrdinalIgnoreCase);

    // The carried stamp; empty on a fresh read.
    public string Stamp = string.Empty;

    // Held in THIS machine's file: declared, and still physically present.
    public string HeldInFile(string name)
    {
        // Returns the name itself, not its fingerprint. The name must have a fingerprint and its
        // carry ref must be present in the file.
        if (!Fingerprints.ContainsKey(name)) return null;
        Ordination.Ref r = SupportVerification.CarryRef(name);
        return r is not null && SupportVerification.Present(SupportVerification.FilePath, r.File, r.Location)
            ? name
            : null;
    }

    // "name|fp&fp|here|0:|1:|2:|3:;name2:|1:" - sheet order, whole lists. A
    // name with no proof yet is carried bare; one carried under that name but
    // unproved in THIS file keeps a bare `:` so the next session re-asks
    // instead of inheriting someone else's carry.
    public string Serialize()
    {
        // Only held names declared in HeldNameFingerprints are written, in held order. Example: fps
        // ["a","b"], own "b", here "1" gives "Road|b|1|0:a|1:b"; when not here it gives
        // "Road|b|0|0:|1:". Stamp is not written.
        var declared = CivilContext.Support.HeldNameFingerprints;
        return string.Join(";", SupportVpStamping.held.Where(declared.ContainsKey).Select(name =>
        {
            List<string> fps = declared[name];
            string proof = string.Join("&", fps.Where((f, i) =>
                Fingerprints.TryGetValue(name, out string own) && string.Equals(own, f, StringComparison.Ordinal)));
            // Only an exact "1" counts as here.
            bool here = Here.TryGetValue(name, out string h) && h == "1";
            string carried = string.Join("|", fps.Select((f, i) => here ? i + ":" + f : i + ":"));
            return name + "|" + proof + "|" + (here ? "1" : "0") + "|" + carried;
        }));
    }

    public static SupportVpCarried Parse(string stored)
    {
        // The whole stored payload becomes Stamp. Blank input gives an empty record.
        var c = new SupportVpCarried { Stamp = string.IsNullOrWhiteSpace(stored) ? string.Empty : stored };
        if (string.IsNullOrWhiteSpace(stored)) return c;

        var declared = CivilContext.Support.HeldNameFingerprints;
        foreach (string segment in stored.Split(';'))
        {
            // Split always returns at least one part, so parts[0] exists.
            string[] parts = segment.Split('|');
            if (parts[0].Length == 0 || !declared.ContainsKey(parts[0])) continue;   // undeclared
            // Any declared fingerprint listed in the '&' field is taken. When several match, the
            // last in declared order wins.
            if (parts.Length > 1)
                foreach (string fp in declared[parts[0]])
                    if (parts[1].Split('&').Contains(fp, StringComparer.Ordinal))
                        c.Fingerprints[parts[0]] = fp;
            // Element-wise like proofs: a payload missing one held name still
            // keeps every other name's carry.
            if (parts.Length > 2)
            {
                // Index entries count only when the here field is exactly "1". Bare "i:" entries
                // never enter byIndex, so they never match.
                bool here = parts[2] == "1";
                string[] allowed = declared[parts[0]].ToArray();
                var byIndex = new Dictionary<int, string>();
                if (parts.Length > 3)
                    foreach (string kv in parts.Skip(3))
                    {
                        string[] pair = kv.Split(new[] { ':' }, 2);
                        if (pair.Length == 2 && int.TryParse(pair[0], out int ix) && pair[1].Length > 0)
                            byIndex[ix] = pair[1];
                    }
                foreach (string entry in parts.Skip(3))
                {
                    if (!here) continue;
                    int value = entry.IndexOf(':');
                    if (value < 0) continue;
                    // An entry is taken only if its index is in range and its value equals
                    // allowed[index] exactly. Example: allowed ["a","b"]: "1:b" sets "b", while
                    // "1:a" is ignored. For a repeated index, the last value is compared.
                    if (int.TryParse(entry.Substring(0, value), out int index)
                        && index >= 0 && index < allowed.Length
                        && string.Equals((byIndex.TryGetValue(index, out string atIndex) ? atIndex : null),
                            allowed[index], StringComparison.Ordinal))
                        c.Fingerprints[parts[0]] = allowed[index];
                }
            }
            // Every declared name gets a Here entry. It is "0" unless the third field is exactly
            // "1".
            c.Here[parts[0]] = parts.Length > 2 && parts[2] == "1" ? "1" : "0";
        }

        return c;
    }
}
