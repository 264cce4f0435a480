/*
 * Describes one region of a named dictionary in the drawing through three values: a dictionary
 * name, a prefix that marks member keys, and a set of reserved keys to skip. Keys lists short
 * member names from a NodDocumentState snapshot. Read, Write, EnumerateNames and Remove take the
 * Database, the caller's transaction and a short name, and as shown they return null or change
 * nothing.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using ACadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Named region inside a drawing-resident NOD dictionary.
    /// </summary>
    internal sealed class NodKeyedCollection
    {
        private readonly string _dictName;
        private readonly string _memberPrefix;
        private readonly HashSet<string> _reservedKeys;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NodKeyedCollection(string dictName, string memberPrefix, params string[] reservedKeys)
        {
            _dictName = dictName;
            _memberPrefix = memberPrefix;
            // Copies the params array into a set; when no reserved keys are passed, as in
            // LinkedTileStore, the set is empty and no key is skipped.
            _reservedKeys = new HashSet<string>(reservedKeys);
        }

        /// <summary>
        /// The short names of the members stored in <paramref name="state"/>, reserved keys left out.
        /// </summary>
        public string[] Keys(NodDocumentState state)
        {
            var names = new List<string>();
            // The reserved check runs on the full prefixed key before the prefix is stripped: with
            // prefix LINK_ and key LINK_A1, A1 is added unless LINK_A1 itself is reserved.
            foreach (string key in state.Keys(_memberPrefix))
                if (!_reservedKeys.Contains(key)) names.Add(key.Substring(_memberPrefix.Length));
            return names.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsReserved(string fullKey) => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string? Read(Database db, Transaction tr, string name)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Write(Database db, Transaction tr, string name, string value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> EnumerateNames(Database db, Transaction tr)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(Database db, Transaction tr, string name)
        {
        }
    }
}
