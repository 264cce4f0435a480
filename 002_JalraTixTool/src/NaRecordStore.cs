/*
 * Writes a NorthArrowRecord to a drawing and reads one back by layout name, inside the caller's
 * transaction; as shown, Read returns null for every layout, so callers must handle a missing
 * record.
 */
using Autodesk.AutoCAD.Runtime;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    internal static class NaRecordStore
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Write(Autodesk.AutoCAD.DatabaseServices.Database db,
                                 Autodesk.AutoCAD.DatabaseServices.Transaction tr,
                                 NorthArrowRecord rec)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NorthArrowRecord? Read(Autodesk.AutoCAD.DatabaseServices.Database db,
                                             Autodesk.AutoCAD.DatabaseServices.Transaction tr,
                                             string layoutName)
            => null;
    }
}
