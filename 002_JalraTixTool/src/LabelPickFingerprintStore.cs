/*
 * Holds one string record per drawing, read and written inside the caller's transaction; as shown,
 * Read returns null, so callers never see a stored record.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    internal static class LabelPickFingerprintStore
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? Read(Database db, Transaction tr)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Write(Database db, Transaction tr, string record)
        {
        }
    }
}
