/*
 * Stores one JSON coverage value per alignment GUID in the host state file, under a key derived
 * from the GUID; WriteRaw loads, edits and saves the whole state root on each call.
 */
using AC = Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    internal static class CoverageStore
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? KeyOrNull(string? alignGuid)
        {
            // A null or blank GUID has no key, so ReadRaw gives null and WriteRaw does nothing.
            if (string.IsNullOrWhiteSpace(alignGuid)) return null;
            // Example: "{ab-12}" becomes "Keymap_Cov_AB_12", so braces and letter case do not
            // change the key.
            return "Keymap_Cov_" + alignGuid!.Replace("{", "").Replace("}", "").Replace("-", "_").ToUpperInvariant();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string? ReadRaw(AC.Database? db, AC.Transaction tr, string? alignGuid)
        {
            string? key = KeyOrNull(alignGuid);
            if (key == null) return null;
            return HostStateTableStore.ReadJson(HostStateFileStore.Load(db, tr), key);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteRaw(AC.Database? db, AC.Transaction tr, string? alignGuid, string? value)
        {
            string? key = KeyOrNull(alignGuid);
            if (key == null) return;
            var root = HostStateFileStore.Load(db, tr);
            // A null or blank value deletes the key rather than storing an empty entry.
            if (string.IsNullOrWhiteSpace(value)) HostStateTableStore.DeleteJson(root, key);
            else HostStateTableStore.WriteJson(root, key, value);
            HostStateFileStore.Save(db, tr, root);
        }

    }
}
