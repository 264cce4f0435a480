/*
 * Reads, writes and clears the election map from attribute tag to source for a label kind and
 * slot, each map held in one record through FieldElectionRecordStore. Slot resolves the record
 * keys: callout blocks take per-slot keys from CalloutFieldMapStore, while every other kind uses
 * the fixed FieldMap key whatever the slot. Reading elects each entry with the kind's own elector,
 * and ReadForSlot lets slot 2 fall back to the slot-0 record.
 */
using System.Collections.Generic;
using AC = Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// One label slot's election map (attribTag → source), one JSON record apiece under
    /// $JALRATIX/RUNTIME/SHEETS/LABELS. Slot A is the legacy label block.
    /// </summary>
    internal static partial class LabelFieldMapStore
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static (string State, string Copy) Slot(LabelKind kind, int slot = 0)
        {
            // For callouts, slot numbers at or below zero are treated as slot 0; for other kinds
            // the slot is ignored, so all slots share one record.
            bool isCallout = kind == LabelKind.CalloutBlock;
            return (
                isCallout
                    ? CalloutFieldMapStore.StateKey(slot <= 0 ? 0 : slot)
                    : KeymapLabelConfigStore.FieldMap,
                isCallout
                    ? CalloutFieldMapStore.CopyKey(slot <= 0 ? 0 : slot)
                    : MvLabelFieldMapStore.MvCopyKeySuffix);
        }

        // The copy key for the mv-placement record of this kind and slot.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string MvCopyKey(LabelKind kind, int slot = 0) => Slot(kind, slot).Copy;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Dictionary<string, LabelBlockFieldPolicy.Election>? Read(AC.Database db,
            AC.Transaction tr, LabelKind kind, int slot = 0)
        {
            var (state, _) = Slot(kind, slot);
            bool callout = kind == LabelKind.CalloutBlock;
            // The callout index is loaded only for callouts and passed to their elector; other
            // kinds elect without it.
            LabelBlockContentIndex? index = callout ? CalloutBlockIndexer.Load(db, tr) : null;
            return FieldElectionRecordStore.Read(db, tr, state,
                t => callout
                    ? CalloutFieldMapStore.Elect(t, index)
                    : LabelFieldMapStore.Elect(t));
        }

        // The map bound to THIS slot: for slot 2 its own record when present, else the
        // legacy slot-A record. Writers still target the slot's own record.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Dictionary<string, LabelBlockFieldPolicy.Election>? ReadForSlot(AC.Database db,
            AC.Transaction tr, LabelKind kind, int slot)
        {
            // Slot 2 uses its own map only when that map has at least one entry; a missing or
            // empty map falls back to slot 0. For non-callout kinds both reads resolve to the same
            // record.
            if (slot == 2)
            {
                var own = Read(db, tr, kind, 2);
                if (own != null && own.Count > 0) return own;
            }
            return Read(db, tr, kind, 0);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Write(AC.Database db, AC.Transaction tr, LabelKind kind,
            IReadOnlyDictionary<string, LabelBlockFieldPolicy.Election> map, int slot = 0)
        {
            // Writes go to the slot's own key, never to the slot-0 record that ReadForSlot falls
            // back to.
            var (state, _) = Slot(kind, slot);
            FieldElectionRecordStore.Write(db, tr, state, map);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Clear(AC.Database db, AC.Transaction tr, LabelKind kind, int slot = 0)
        {
            // Only this slot's record is removed, so after clearing slot 2 of a callout,
            // ReadForSlot returns the slot-0 map.
            var (state, _) = Slot(kind, slot);
            FieldElectionRecordStore.Clear(db, tr, state);
        }
    }
}
