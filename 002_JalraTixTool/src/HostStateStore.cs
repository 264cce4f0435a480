using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// The drawing's host-state file: one JSON tree kept whole in the <see cref="RecordName"/> record
    /// of the storage dictionary. Load reads it afresh on every call; Save writes the whole tree back.
    /// </summary>
    internal static class HostStateFileStore
    {
        internal const string RecordName = "HOST_STATE";

        /// <summary>The stored tree; an empty tree when the record is missing or is not a JSON object.</summary>
        public static JsonObject Load(Database db, Transaction tr)
        {
            string raw = NodPersistence.ReadString(db, tr, Standards.StorageNamespace, RecordName);
            if (string.IsNullOrEmpty(raw)) return new JsonObject();
            try
            {
                if (JsonNode.Parse(raw) is JsonObject root) return root;
            }
            catch (JsonException) { }
            Logger.Warning("HostState", "host-state record is not a JSON object; read as empty");
            return new JsonObject();
        }

        public static void Save(Database db, Transaction tr, JsonObject root)
            => NodPersistence.WriteString(db, tr, Standards.StorageNamespace, RecordName, root.ToJsonString());
    }

    /// <summary>
    /// Entries of the host-state tree, and the named records of the host's own table
    /// (the <see cref="KeymapStateStateStore.DictName"/> dictionary).
    /// </summary>
    internal static class HostStateTableStore
    {
        public static string ReadJson(JsonObject root, string key) => ReadInlineString(root, key);
        public static void WriteJson(JsonObject root, string key, string value) => WriteInlineString(root, key, value);
        public static void DeleteJson(JsonObject root, string key) => root.Remove(key);

        /// <summary>The entry's text, or null when it is absent or not a string.</summary>
        public static string ReadInlineString(JsonObject store, string name)
            => store[name] is JsonNode e && e.GetStringOk(out string v) ? v : null;

        public static void WriteInlineString(JsonObject store, string name, string value) => store[name] = value;

        public static bool GetStringOk(this JsonNode entry, out string value)
        {
            value = null;
            return entry is JsonValue v && v.TryGetValue(out value);
        }

        public static string ReadRecord(Database db, Transaction tr, string name)
            => NodPersistence.ReadString(db, tr, KeymapStateStateStore.DictName, name);

        public static void WriteRecord(Database db, Transaction tr, string name, string value)
            => NodPersistence.WriteString(db, tr, KeymapStateStateStore.DictName, name, value);

        public static void DeleteRecord(Database db, Transaction tr, string name)
            => NodPersistence.Remove(db, tr, KeymapStateStateStore.DictName, name);

        /// <summary>A copy of the table's entries, so callers may delete records while going through them.</summary>
        public static List<DBDictionaryEntry> OpenEntries(Database db, Transaction tr)
        {
            var entries = new List<DBDictionaryEntry>();
            foreach (DBDictionaryEntry e in NodPersistence.GetOrCreateDict(db, tr, KeymapStateStateStore.DictName)) entries.Add(e);
            return entries;
        }

        public static (ObjectId Id, string Value) ReadRecordEntry(Transaction tr, ObjectId id)
            => (id, NodPersistence.ReadFirstValue(tr, id) as string);
    }

    internal static class KeymapStateStateStore
    {
        public const string DictName = Standards.StorageNamespace + "_KEYMAP_STATE";

        /// <summary>Creates the state table when missing; returns the dictionary that holds it.</summary>
        public static ObjectId EnsureStateDict(Database db, Transaction tr)
        {
            NodPersistence.GetOrCreateDict(db, tr, DictName);
            return db.NamedObjectsDictionaryId;
        }
    }

    /// <summary>The label settings under RUNTIME/SHEETS/LABELS of the host-state tree.</summary>
    internal static class KeymapLabelSettingsStore
    {
        public static JsonObject FindStore(JsonObject root)
            => ((root["RUNTIME"] as JsonObject)?["SHEETS"] as JsonObject)?["LABELS"] as JsonObject;
    }

    /// <summary>Rows of the drawing's named tables (LABELS, LABELSTYLES, …), one record per row.</summary>
    internal static class TableRowStore
    {
        private static string Dict(string table) => Standards.StorageNamespace + "_" + table;

        public static bool Exists(Database db, Transaction tr, string table, string name)
            => NodPersistence.ReadValue(db, tr, Dict(table), name) != null;

        public static string Read(Database db, Transaction tr, string table, string name)
            => NodPersistence.ReadString(db, tr, Dict(table), name);

        public static void Write(Database db, Transaction tr, string table, string name, string value)
            => NodPersistence.WriteString(db, tr, Dict(table), name, value);
    }

    /// <summary>Per-side keyplan source paths, kept in the host-state tree.</summary>
    internal static class KeymapSourcePairStore
    {
        public const string KeyPlanA = "KeyPlanSource_A";
        public const string KeyPlanB = "KeyPlanSource_B";
        public const string SrcSuffix = "_src";

        public static string ReadPath(Database db, Transaction tr, string recordName)
            => HostStateTableStore.ReadJson(HostStateFileStore.Load(db, tr), recordName);

        public static bool IsKeyPlanSide(string nodValue)
            => string.Equals(nodValue?.Trim(), KeymapSourceStore.KeyPlan, System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>One-byte flags of the keymap creation state.</summary>
    internal static class KeymapCreationStateStore
    {
        private const string DictName = Standards.StorageNamespace + "_KEYMAP_CREATION";

        /// <summary>The stored byte, or 0 when none is stored.</summary>
        public static int ReadByte(Database db, Transaction tr, string name)
            => NodPersistence.ReadValue(db, tr, DictName, name) is short s ? s : 0;

        public static void WriteByte(Database db, Transaction tr, string name, byte value)
            => NodPersistence.WriteValue(db, tr, DictName, name, new TypedValue((int)DxfCode.Int16, (short)value));
    }
}
