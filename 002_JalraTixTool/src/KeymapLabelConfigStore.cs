/*
 * Reads and writes label settings kept in two places: named inline values in a settings store
 * found inside the host state root, and rows of the LABELS and LABELSTYLES tables reached through
 * TableRowStore. Each inline writer loads the root, finds the store, changes one value and saves
 * the root back. When no store is found, a read gives null or the fallback and a write changes
 * nothing. Reals are written with the "R" format in invariant culture and parsed back as invariant
 * floats, so a stored value comes back unchanged.
 */
using System.Globalization;
using AC = Autodesk.AutoCAD.DatabaseServices;
using AI = Autodesk.AutoCAD.Internal;
using RT = Autodesk.AutoCAD.Runtime;
using AX = Autodesk.AutoCAD.ApplicationServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Managed label config: capability runtime settings under $JALRATIX/RUNTIME/SHEETS/LABELS.
    /// </summary>
    internal static class KeymapLabelConfigStore
    {
        /// <summary>
        /// Names of inline values in the label settings store, not table rows.
        /// </summary>
        internal const string Mode = "KeymapLabel_Mode";
        internal const string BlockName = "KeymapLabel_BlockName";
        internal const string TitleTag = "KeymapLabel_TitleTag";
        internal const string ScaleTag = "KeymapLabel_ScaleTag";
        internal const string FieldMap = "KeymapLabel_FieldMap";
        internal const string FieldMapB = "KeymapLabel_FieldMap_B";
        /// <summary>
        /// The six string setting names above, collected in one array.
        /// </summary>
        internal static readonly string[] StringNames =
            {Mode, BlockName, TitleTag, ScaleTag, FieldMap, FieldMapB};
        /// <summary>
        /// Seven setting names whose values are kept as text and parsed as doubles when read.
        /// </summary>
        internal static readonly string[] RealNames =
            {"KeymapLabel_PosX", "KeymapLabel_PosY", "KeymapLabel_PosZ",
             "KeymapLabel_ScaleX", "KeymapLabel_ScaleY", "KeymapLabel_ScaleZ", "KeymapLabel_Rotation"};

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? ReadString(AC.Database db, AC.Transaction tr, string name)
        {
            var store = KeymapLabelSettingsStore.FindStore(HostStateFileStore.Load(db, tr));
            // Null both when the store is missing and when it has no value under the name.
            return store != null ? HostStateTableStore.ReadInlineString(store, name) : null;
        }

        /// <summary>
        /// Checks for a LABELS table row, not for the inline value that ReadString reads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool Exists(AC.Database db, AC.Transaction tr, string name)
            => TableRowStore.Exists(db, tr, "LABELS", name);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ExistsStyle(AC.Database db, AC.Transaction tr, string name)
            => TableRowStore.Exists(db, tr, "LABELSTYLES", name);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteString(AC.Database db, AC.Transaction tr, string name, string? value)
        {
            var root = HostStateFileStore.Load(db, tr);
            var store = KeymapLabelSettingsStore.FindStore(root);
            // Without a settings store the write is dropped and the root is not saved.
            if (store == null) return;
            HostStateTableStore.WriteInlineString(store, name, value);
            HostStateFileStore.Save(db, tr, root);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ReadReal(AC.Database db, AC.Transaction tr, string name, double fallback)
        {
            var store = KeymapLabelSettingsStore.FindStore(HostStateFileStore.Load(db, tr));
            if (store == null) return fallback;
            // A missing value becomes "", which fails to parse. Example: "2.5" gives 2.5, while
            // "", "abc" or a comma decimal such as "2,5" give the fallback.
            string v = HostStateTableStore.ReadInlineString(store, name) ?? "";
            return double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : fallback;
        }

        /// <summary>
        /// The "R" format keeps enough digits for ReadReal to return the same double; for example,
        /// 0.1 is stored as "0.1".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteReal(AC.Database db, AC.Transaction tr, string name, double value)
            => WriteString(db, tr, name, value.ToString("R", CultureInfo.InvariantCulture));

        // LABELS row "Mode" — the user-maintained mode table (FIELD / DEFINITION).
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? ReadMode(AC.Database db, AC.Transaction tr)
            => TableRowStore.Read(db, tr, "LABELS", "Mode");

        /// <summary>
        /// A missing key, an entry that is not a string, and "" all read as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? ReadStyleText(AC.Database db, AC.Transaction tr)
        {
            var t = KeymapLabelSettingsStore.FindStore(HostStateFileStore.Load(db, tr));
            var e = t != null ? t["LabelStyleText"] : null;
            // Absent (no key) and present-but-empty ("") both mean "not declared".
            return e != null && e.GetStringOk(out string v) && !string.IsNullOrEmpty(v) ? v : null;
        }

        /// <summary>
        /// Writes the same LabelStyleText key that ReadStyleText reads; without a store nothing is
        /// written.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteStyleText(AC.Database db, AC.Transaction tr, string? value)
        {
            var root = HostStateFileStore.Load(db, tr);
            var store = KeymapLabelSettingsStore.FindStore(root);
            if (store == null) return;
            HostStateTableStore.WriteInlineString(store, "LabelStyleText", value);
            HostStateFileStore.Save(db, tr, root);
        }

        /// <summary>
        /// Style reals share the inline store and its names with ReadReal, so a style name equal to
        /// a label name reads the same value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ReadStyleReal(AC.Database db, AC.Transaction tr, string name, double fallback)
            => ReadReal(db, tr, name, fallback);

        /// <summary>
        /// Same text format as WriteReal, written through WriteString, so a missing store drops it
        /// as well.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteStyleReal(AC.Database db, AC.Transaction tr, string name, double value)
            => WriteString(db, tr, name, value.ToString("R", CultureInfo.InvariantCulture));

        // LABELS / LABELSTYLES row write: callers write named fields, not placement state.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteByDict(AC.Database db, AC.Transaction tr, string dict, string name, string? value)
            => TableRowStore.Write(db, tr, dict, name, value);

        /// <summary>
        /// Same "R" invariant text as WriteReal, but stored as a row of the named table through
        /// WriteByDict rather than inline.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteRealByDict(AC.Database db, AC.Transaction tr, string dict, string name, double value)
            => WriteByDict(db, tr, dict, name, value.ToString("R", CultureInfo.InvariantCulture));
    }
}
