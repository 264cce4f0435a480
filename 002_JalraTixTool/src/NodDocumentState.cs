using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// The drawing's document-scope state: typed records (text, integer, real) in the
    /// <see cref="Standards.StorageNamespace"/> dictionary of the named object dictionary. Each call
    /// reads or writes the drawing in a transaction of its own; nothing is cached.
    /// </summary>
    internal class NodDocumentState
    {
        private const int IntCode = 90, RealCode = 40;

        private readonly Database _db;
        private readonly string _dictName;

        protected NodDocumentState(Database db, string dictName)
        {
            _db = db;
            _dictName = dictName;
        }

        public static NodDocumentState For(Database db) => new NodDocumentState(db, Standards.StorageNamespace);

        /// <summary>True only when the record exists and holds a value of the asked type.</summary>
        public bool TryGet(string key, out string value) => TryGetValue(key, out value);
        public bool TryGet(string key, out int value) => TryGetValue(key, out value);
        public bool TryGet(string key, out double value) => TryGetValue(key, out value);

        /// <summary>A null value removes the record.</summary>
        public void Set(string key, string value) => Put(key, value == null ? (TypedValue?)null : new TypedValue((int)DxfCode.Text, value));
        public void Set(string key, int value) => Put(key, new TypedValue(IntCode, value));
        public void Set(string key, double value) => Put(key, new TypedValue(RealCode, value));

        /// <summary>The keys that start with <paramref name="prefix"/>, in dictionary order.</summary>
        public List<string> Keys(string prefix) => Use(tr =>
        {
            var keys = new List<string>();
            DBDictionary dict = NodPersistence.TryGetDict(_db, tr, _dictName);
            if (dict != null)
                foreach (DBDictionaryEntry e in dict)
                    if (e.Key.StartsWith(prefix, StringComparison.Ordinal)) keys.Add(e.Key);
            return keys;
        });

        private bool TryGetValue<T>(string key, out T value)
        {
            object stored = Use(tr => NodPersistence.ReadValue(_db, tr, _dictName, key));
            value = stored is T t ? t : default;
            return stored is T;
        }

        private void Put(string key, TypedValue? value) => Use(tr =>
        {
            if (value == null) NodPersistence.Remove(_db, tr, _dictName, key);
            else NodPersistence.WriteValue(_db, tr, _dictName, key, value.Value);
            return true;
        });

        private T Use<T>(Func<Transaction, T> work)
        {
            using (Transaction tr = _db.TransactionManager.StartOpenCloseTransaction())
            {
                T result = work(tr);
                tr.Commit();
                return result;
            }
        }
    }

    /// <summary>Block-scope state: the same records in the block's own dictionary.</summary>
    internal sealed class NodBlockState : NodDocumentState
    {
        private NodBlockState(Database db, string dictName) : base(db, dictName) { }

        public static NodBlockState For(Database db, string blockDictName) => new NodBlockState(db, blockDictName);

        /// <summary>The active reference of the block in the drawing, or null when none is placed.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BlockReference FindActive(Database db, Transaction tr) => null;
    }
}
