namespace JalraTix.Tool
{
    // The one storage contract for the per-side keyplan-source records, kept in
    // file-level host state.
    using AC = Autodesk.AutoCAD.DatabaseServices;

    internal static class KeymapSourceStore
    {
        internal const string KeyPlan = "KEYPLAN";

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string RecordName(int slot)
            => (slot == 1 ? KeymapSourcePairStore.KeyPlanA : KeymapSourcePairStore.KeyPlanB) + KeymapSourcePairStore.SrcSuffix;

        // Name of the JSON record that caches one side's keyplan.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string KeyPlanJsonRecordName(int slot)
            => "KeyPlanCache_" + (slot == 1 ? "A" : "B") + "_json";

        // The stored source path for one side; an empty or blank path reads as null.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? Read(AC.Database db, AC.Transaction tr, int slot)
        {
            string? p = KeymapSourcePairStore.ReadPath(db, tr, RecordName(slot));
            // With && binding before ||, a null path fails both tests and comes back null.
            return p != null && p.Length == 0 || p?.Trim().Length == 0 ? null : p;
        }

        // Path stored in one side's keyplan JSON cache record.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string? ReadKeyPlanJsonPath(AC.Database db, AC.Transaction tr, int slot)
            => KeymapSourcePairStore.ReadPath(db, tr, KeyPlanJsonRecordName(slot));

        // Whether a stored side value names the KEYPLAN source.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsKeyPlan(string nodValue) => KeymapSourcePairStore.IsKeyPlanSide(nodValue);
    }
}
