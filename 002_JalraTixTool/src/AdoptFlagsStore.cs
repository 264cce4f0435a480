using AC = Autodesk.AutoCAD.DatabaseServices;
using AI = Autodesk.AutoCAD.Internal;
using RT = Autodesk.AutoCAD.Runtime;

namespace JalraTix.Tool
{
    /// <summary>
    /// The preserve-as-real opt-in's durable flag and its adopt ledger. Shared so the synchronous
    /// adopt flow and the process action agree on one piece of state.
    /// </summary>
    internal static class AdoptFlagsStore
    {
        // Drawing-resident state: the flags live in the drawing itself, beside the other
        // keymap creation state.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ReadPreserveLayoutNames(AC.Database db, AC.Transaction tr)
        {
            // Only the exact byte 1 counts as set. Absence or any other value reads false.
            return (KeymapCreationStateStore.ReadByte(db, tr, "Adopt_PreserveLayoutNames") == 1);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WritePreserveLayoutNames(AC.Database db, AC.Transaction tr)
        {
            // Always stores 1. This class has no write that clears the flag.
            KeymapCreationStateStore.WriteByte(db, tr, "Adopt_PreserveLayoutNames", 1);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ReadMvAdoptedSet(AC.Database db, AC.Transaction tr)
        {
            // Same rule as above: only the byte 1 reads as adopted.
            return (KeymapCreationStateStore.ReadByte(db, tr, "Adopt_MvAdoptedSet") == 1);
        }
    }
}
