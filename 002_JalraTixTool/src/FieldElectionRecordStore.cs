using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Field-election maps, one text entry apiece in the label settings store
    /// (RUNTIME/SHEETS/LABELS of the host-state file, see <see cref="KeymapLabelSettingsStore"/>).
    /// Like the other label settings, nothing is written while that store does not exist.
    /// </summary>
    internal static class FieldElectionRecordStore
    {
        /// <summary>The parsed map, or null when the store or the entry is missing.</summary>
        public static T Read<T>(Database db, Transaction tr, string key, Func<string, T> parse) where T : class
        {
            string text = KeymapLabelConfigStore.ReadString(db, tr, key);
            return text == null ? null : parse(text);
        }

        public static void Write(Database db, Transaction tr, string key, IReadOnlyDictionary<string, LabelBlockFieldPolicy.Election> map)
            => KeymapLabelConfigStore.WriteString(db, tr, key, LabelBlockFieldPolicy.Serialize(map));

        public static void Clear(Database db, Transaction tr, string key)
        {
            var root = HostStateFileStore.Load(db, tr);
            System.Text.Json.Nodes.JsonObject store = KeymapLabelSettingsStore.FindStore(root);
            if (store == null) return;
            store.Remove(key);
            HostStateFileStore.Save(db, tr, root);
        }
    }

    internal static class CalloutFieldMapStore
    {
        public static string StateKey(int slot) => "CalloutLabel_FieldMap" + (slot > 0 ? "_" + slot : "");
        public static string CopyKey(int slot) => "CalloutLabel_FieldMap_Copy" + (slot > 0 ? "_" + slot : "");

        /// <summary>The callout election map read from its text, resolved against the callout block's contents.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Dictionary<string, LabelBlockFieldPolicy.Election> Elect(string text, LabelBlockContentIndex index) => null;
    }

    internal static class MvLabelFieldMapStore
    {
        public const string MvCopyKeySuffix = "KeymapLabel_FieldMap_MvCopy";
    }

    /// <summary>The attribute contents of the drawing's callout label blocks.</summary>
    internal sealed class LabelBlockContentIndex
    {
    }

    internal static class CalloutBlockIndexer
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static LabelBlockContentIndex Load(Database db, Transaction tr) => null;
    }

    internal static partial class LabelFieldMapStore
    {
        internal static Dictionary<string, LabelBlockFieldPolicy.Election> Elect(string text) => LabelBlockFieldPolicy.Parse(text);
    }
}
