/*
 * Keeps one boolean per drawing for gap visibility; as shown, ReadGapVisible returns true and
 * WriteGapVisible stores nothing, so the gap always reads as visible.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    internal static class MvStackRuleStore
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadGapVisible(Database db, Transaction tr)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteGapVisible(Database db, Transaction tr, bool visible)
        {
        }
    }
}
