/*
 * Records and answers which drawing owns an alignment and at what handle, keyed by alignment GUID,
 * in named records of the host database. A source is either the HOST marker, when the alignment
 * database is the host itself, or the identity cached for an xref database. ByHandleKey folds a
 * sanitized source and a handle into one record name. Record writes the binding record and both
 * GUID records after sweeping out older records that hold the same GUID, and ReadHandleOf scans
 * the handle-keyed records to recover source and handle from a GUID alone.
 */
using System;
using System.Text;
using AC = Autodesk.AutoCAD.DatabaseServices;
using AI = Autodesk.AutoCAD.Internal;
using RT = Autodesk.AutoCAD.Runtime;
using AX = Autodesk.AutoCAD.ApplicationServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Durable-identity ledger: one record per alignment GUID → (owning drawing, handle).
    /// The records live in the host's own named table, so answering "which xref is this?"
    /// never needs to open the alignment's drawing.
    /// </summary>
    internal static class AlignmentIdentityStore
    {
        /// <summary>
        /// Source marker for an alignment that lives in the host database itself; ReadHandleOf
        /// compares it by value.
        /// </summary>
        internal const string HostSource = "HOST";

        // Label-independent: the alignment identity cached for the xref's own database, so a
        // relative-path load and a full-path load of one file agree. Null = unrecorded.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? XrefSource(AC.Database? xdb)
        {
            // A missing database and a blank cached identity both give null, so callers see a
            // single "unrecorded" value.
            if (xdb == null) return null;
            string? id = AlignmentIdentity.CachedIdentityOf(xdb);
            return string.IsNullOrWhiteSpace(id) ? null : id;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? SourceOf(AC.Database? host, AC.Database? alignmentDb)
        {
            // Equal native database pointers mean the alignment lives in the host, so two managed
            // wrappers of one database still match and no cached identity is consulted.
            if (host != null && alignmentDb != null
                && alignmentDb.UnmanagedObject == host.UnmanagedObject)
                return HostSource;
            return XrefSource(alignmentDb);
        }

        /// <summary>
        /// Keeps only letters, digits, '_' and '-', so a source such as "A.B C" becomes "ABC"; two
        /// sources that differ only in dropped characters share one key.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string Sanitize(string s)
        {
            var sb = new StringBuilder(s.Length);
            foreach (char c in s)
                if (char.IsLetterOrDigit(c) || c == '_' || c == '-') sb.Append(c);
            return sb.ToString();
        }

        /// <summary>
        /// Example: source "HOST" and handle 42 give "Keymap_AlignById_HOST_42"; the handle is the
        /// text after the last underscore, which ReadHandleOf parses back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ByHandleKey(string source, long handle)
            => "Keymap_AlignById_" + Sanitize(source) + "_" + handle.ToString(System.Globalization.CultureInfo.InvariantCulture);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? ReadGuidByName(AC.Database db, AC.Transaction tr, string name)
            => HostStateTableStore.ReadRecord(db, tr, name);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteGuidByName(AC.Database db, AC.Transaction tr, string name, string guid)
            => HostStateTableStore.WriteRecord(db, tr, name, guid);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? ReadGuidByHandle(AC.Database db, AC.Transaction tr, string source, long handle)
            => HostStateTableStore.ReadRecord(db, tr, ByHandleKey(source, handle));

        // Reverse lookup for a GUID with no source: answers without deciding beforehand
        // which drawing owns it.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (string Source, long Handle)? ReadHandleOf(AC.Database db, AC.Transaction tr, string guid)
        {
            var dict = (AC.DBDictionary)tr.GetObject(KeymapStateStateStore.EnsureStateDict(db, tr), AC.OpenMode.ForRead);
            // With no table present nothing has been recorded, so the lookup gives null.
            if (!dict.Contains(KeymapStateStateStore.DictName)) return null;
            var table = (AC.DBDictionary)tr.GetObject(dict.GetAt(KeymapStateStateStore.DictName), AC.OpenMode.ForRead);
            foreach (AC.DBDictionaryEntry entry in table)
            {
                if (!entry.Key.StartsWith("Keymap_AlignById_", StringComparison.Ordinal)) continue;
                var r = (AC.Xrecord)tr.GetObject(entry.Value, AC.OpenMode.ForRead);
                // A record needs at least two data values: item 0 is read as the source, item 1 as
                // the GUID, and the GUID is compared ignoring case.
                if (r.Data == null || r.Data.AsArray().Length < 2) continue;
                if (!string.Equals((string)r.Data.AsArray()[1].Value, guid, StringComparison.OrdinalIgnoreCase)) continue;
                string source = (string)r.Data.AsArray()[0].Value;
                // A non-HOST source counts only if resolving it with FindBlockByPath gives a
                // database whose cached identity equals that source; otherwise the record is
                // skipped and the scan goes on.
                if (source != HostSource && XrefSource(XrefDbService.FindBlockByPath(source)?.Database) != source)
                    continue;
                // The handle comes from the key rather than the record data and is parsed as
                // invariant decimal.
                return (source, long.Parse(entry.Key.Substring(entry.Key.LastIndexOf('_') + 1),
                    System.Globalization.CultureInfo.InvariantCulture));
            }
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Record(AC.Database db, AC.Transaction tr, string guid, string source, long handle)
        {
            // The binding record, named for the handle, holds the value built from the source.
            WriteGuidByName(db, tr, KeymapCandidateParser.AlignerRecordName(handle),
                KeymapCandidateParser.AlignerBindingValue(source));
            // Deletes every record whose value equals the GUID, ignoring case, so a GUID recorded
            // again at a new handle loses its earlier entries and ends up held only by this
            // handle's records.
            foreach (AC.DBDictionaryEntry record in HostStateTableStore.OpenEntries(db, tr))
                if (string.Equals(HostStateTableStore.ReadRecordEntry(tr, record.Value).Value, guid,
                    StringComparison.OrdinalIgnoreCase))
                    HostStateTableStore.DeleteRecord(db, tr, record.Key);
            // Both GUID records are written after the sweep so they are not removed by it.
            WriteGuidByName(db, tr, KeymapCandidateParser.AlignRecordName(handle), guid);
            WriteGuidByName(db, tr, ByHandleKey(source, handle), guid);
        }
    }
}
