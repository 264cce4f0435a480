// Stand-in for the CAD host's Autodesk.AutoCAD.DatabaseServices API (drawing, ids, transactions,
// dictionaries, xrecords): only what the plug-in calls, held in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead = 0, ForWrite = 1 }

    public enum DxfCode { Text = 1, Int16 = 70 }

    public struct Handle
    {
        public Handle(long value) { Value = value; }

        public long Value { get; }
    }

    /// <summary>An id that resolves to its object in memory; the null id resolves to nothing.</summary>
    public struct ObjectId
    {
        internal ObjectId(DBObject obj) { Object = obj; }

        internal DBObject Object { get; }

        public static ObjectId Null => default;
        public bool IsNull => Object == null;
        public bool IsValid => Object != null;
        public bool IsErased => Object != null && Object.IsErased;
        public Handle Handle => Object?.Handle ?? default;

        public static bool operator ==(ObjectId a, ObjectId b) => ReferenceEquals(a.Object, b.Object);
        public static bool operator !=(ObjectId a, ObjectId b) => !(a == b);
        public override bool Equals(object obj) => obj is ObjectId o && o == this;
        public override int GetHashCode() => Object == null ? 0 : Object.GetHashCode();
        public override string ToString() => "(" + Handle.Value + ")";
    }

    public class ObjectIdCollection : IEnumerable<ObjectId>
    {
        private readonly List<ObjectId> _ids = new List<ObjectId>();

        public int Count => _ids.Count;
        public ObjectId this[int index] => _ids[index];
        public IEnumerator<ObjectId> GetEnumerator() => _ids.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }

        public short TypeCode { get; }
        public object Value { get; }
    }

    public sealed class ResultBuffer : IDisposable
    {
        private readonly List<TypedValue> _values = new List<TypedValue>();

        public ResultBuffer(params TypedValue[] values) { _values.AddRange(values); }

        public TypedValue[] AsArray() => _values.ToArray();
        public void Dispose() { }
    }

    /// <summary>A database-resident object. It gets its id (and handle) when an owner takes it in.</summary>
    public abstract class DBObject : RXObject
    {
        public ObjectId ObjectId => Database == null ? ObjectId.Null : new ObjectId(this);
        internal ObjectId OwnerId { get; set; }
        public Database Database { get; internal set; }
        public Handle Handle { get; internal set; }
        public bool IsErased { get; private set; }
        public ObjectId ExtensionDictionary { get; private set; }

        public void Erase() => Erase(true);
        public void Erase(bool erasing) { IsErased = erasing; }

        /// <summary>Objects are always writable here.</summary>
        public void UpgradeOpen() { }

        public void CreateExtensionDictionary()
        {
            if (!ExtensionDictionary.IsNull) return;
            var dict = new DBDictionary();
            Database.Register(dict, ObjectId);
            ExtensionDictionary = dict.ObjectId;
        }

        /// <summary>Files the object's fields out, in order, through the filer.</summary>
        public void DwgOut(DwgFiler filer)
        {
            filer.WriteSoftOwnershipId(OwnerId);
            FileOut(filer);
        }

        internal virtual void FileOut(DwgFiler filer) { }
    }

    public sealed class Xrecord : DBObject
    {
        public ResultBuffer Data { get; set; }
    }

    public struct DBDictionaryEntry
    {
        public DBDictionaryEntry(string key, ObjectId value) { Key = key; Value = value; }

        public string Key { get; }
        public ObjectId Value { get; }
    }

    /// <summary>A named-entry dictionary; keys compare without case, as the host's do.</summary>
    public class DBDictionary : DBObject, IEnumerable<DBDictionaryEntry>
    {
        private readonly List<DBDictionaryEntry> _entries = new List<DBDictionaryEntry>();

        public bool Contains(string key) => IndexOf(key) >= 0;

        public ObjectId GetAt(string key)
        {
            int i = IndexOf(key);
            if (i < 0) throw new Runtime.Exception(ErrorStatus.KeyNotFound);
            return _entries[i].Value;
        }

        public ObjectId SetAt(string key, DBObject value)
        {
            if (Database == null) throw new Runtime.Exception(ErrorStatus.NoDatabase);
            Database.Register(value, ObjectId);
            int i = IndexOf(key);
            var entry = new DBDictionaryEntry(key, value.ObjectId);
            // An existing entry under the key is replaced without erasing its old object, unlike
            // the host, which erases the object it displaces.
            if (i >= 0) _entries[i] = entry; else _entries.Add(entry);
            return value.ObjectId;
        }

        public void Remove(string key)
        {
            int i = IndexOf(key);
            if (i < 0) throw new Runtime.Exception(ErrorStatus.KeyNotFound);
            _entries.RemoveAt(i);
        }

        public IEnumerator<DBDictionaryEntry> GetEnumerator() => _entries.Where(e => !e.Value.IsErased).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private int IndexOf(string key) => _entries.FindIndex(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase) && !e.Value.IsErased);
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    /// <summary>A named table of records (blocks, layers, linetypes); names compare without case.</summary>
    public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        private readonly List<ObjectId> _records = new List<ObjectId>();

        public bool Has(string name) => Find(name) != null;

        public ObjectId this[string name] => Find(name)?.ObjectId ?? throw new Runtime.Exception(ErrorStatus.KeyNotFound);

        /// <summary>
        /// There is no name check, so a duplicate name is added and lookups by name find the first
        /// such record, whereas the host rejects a duplicate record name.
        /// </summary>
        public ObjectId Add(SymbolTableRecord record)
        {
            Database.Register(record, ObjectId);
            _records.Add(record.ObjectId);
            return record.ObjectId;
        }

        public IEnumerator<ObjectId> GetEnumerator() => _records.Where(id => !id.IsErased).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private SymbolTableRecord Find(string name) => _records.Select(id => (SymbolTableRecord)id.Object)
            .FirstOrDefault(r => !r.IsErased && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public sealed class BlockTable : SymbolTable { }

    public sealed class LayerTable : SymbolTable { }

    public sealed class LinetypeTable : SymbolTable { }

    public sealed class LayerTableRecord : SymbolTableRecord { }

    public enum XrefStatus { NotAnXref = 0, Resolved = 1, Unloaded = 2, Unreferenced = 3, FileNotFound = 4, Unresolved = 5 }

    public sealed class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";

        private readonly List<ObjectId> _entities = new List<ObjectId>();

        public bool IsLayout { get; internal set; }
        public bool IsFromExternalReference => !string.IsNullOrEmpty(PathName);
        public string PathName { get; set; }
        public XrefStatus XrefStatus { get; set; }

        public ObjectId AppendEntity(Entity entity)
        {
            Database.Register(entity, ObjectId);
            _entities.Add(entity.ObjectId);
            return entity.ObjectId;
        }

        /// <summary>No dynamic blocks here, so no anonymous copies of them.</summary>
        public ObjectIdCollection GetAnonymousBlockIds() => new ObjectIdCollection();

        public IEnumerator<ObjectId> GetEnumerator() => _entities.Where(id => !id.IsErased).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class TransactionManager
    {
        internal TransactionManager() { }

        public Transaction StartTransaction() => new Transaction();
        public Transaction StartOpenCloseTransaction() => new Transaction();
    }

    /// <summary>Objects are live in memory: Commit and an uncommitted Dispose change nothing.</summary>
    public class Transaction : IDisposable
    {
        internal Transaction() { }

        public DBObject GetObject(ObjectId id, OpenMode mode) => GetObject(id, mode, false);

        /// <summary>
        /// The open mode is ignored, so an object opened for read can be changed here, while the
        /// host throws when an object that is not open for write is modified.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            if (id.IsNull) throw new Runtime.Exception(ErrorStatus.NullObjectId);
            if (id.IsErased && !openErased) throw new Runtime.Exception(ErrorStatus.WasErased);
            return id.Object;
        }

        /// <summary>
        /// Does nothing here, because objects are live once registered, while the host ties the new
        /// object to the transaction so that it is closed or undone along with it.
        /// </summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }

        public void Commit() { }

        /// <summary>
        /// Changes made in a transaction that is disposed without Commit stay in place here,
        /// whereas the host aborts that transaction and rolls them back.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>One open drawing in memory: block table with model and paper space, layer table,
    /// layouts and the named objects dictionary.</summary>
    public sealed class Database : IDisposable
    {
        private static long _count;
        private long _nextHandle = 1;

        /// <summary>
        /// Both arguments are ignored and the default drawing is always built, unlike the host,
        /// where asking for no default drawing gives a database without the default contents.
        /// </summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            UnmanagedObject = new IntPtr(System.Threading.Interlocked.Increment(ref _count));
            TransactionManager = new TransactionManager();
            var nod = new DBDictionary();
            Register(nod, ObjectId.Null);
            NamedObjectsDictionaryId = nod.ObjectId;
            var bt = new BlockTable();
            Register(bt, ObjectId.Null);
            BlockTableId = bt.ObjectId;
            var lt = new LayerTable();
            Register(lt, ObjectId.Null);
            LayerTableId = lt.ObjectId;
            var layouts = new DBDictionary();
            nod.SetAt("ACAD_LAYOUT", layouts);
            LayoutDictionaryId = layouts.ObjectId;
            lt.Add(new LayerTableRecord { Name = "0" });
            AddLayout(bt, layouts, BlockTableRecord.ModelSpace, "Model");
            AddLayout(bt, layouts, BlockTableRecord.PaperSpace, "Layout1");
        }

        public string Filename { get; set; } = "";
        public TransactionManager TransactionManager { get; }
        public ObjectId BlockTableId { get; }
        public ObjectId LayerTableId { get; }
        public ObjectId NamedObjectsDictionaryId { get; }
        public ObjectId LayoutDictionaryId { get; }
        public bool Visretain { get; set; } = true;
        /// <summary>Distinct per drawing, as the host's native pointer is.</summary>
        public IntPtr UnmanagedObject { get; }

        /// <summary>Finds an object by its handle, as the command line names objects.</summary>
        internal bool TryGetObjectId(Handle handle, out ObjectId id)
        {
            id = handle.Value > 0 && _byHandle.TryGetValue(handle.Value, out DBObject obj) ? obj.ObjectId : ObjectId.Null;
            return !id.IsNull;
        }

        public void Dispose() { }

        private readonly Dictionary<long, DBObject> _byHandle = new Dictionary<long, DBObject>();

        internal void Register(DBObject obj, ObjectId owner)
        {
            if (obj.Database == null)
            {
                obj.Database = this;
                obj.Handle = new Handle(_nextHandle++);
                _byHandle[obj.Handle.Value] = obj;
            }
            obj.OwnerId = owner;
        }

        private void AddLayout(BlockTable bt, DBDictionary layouts, string blockName, string layoutName)
        {
            var btr = new BlockTableRecord { Name = blockName, IsLayout = true };
            bt.Add(btr);
            layouts.SetAt(layoutName, new Layout { LayoutName = layoutName, BlockTableRecordId = btr.ObjectId });
        }
    }
}
