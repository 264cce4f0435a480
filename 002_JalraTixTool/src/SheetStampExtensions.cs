using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    internal static class SheetStampExtensions
    {
        /// <summary>The sheet id, sheet number and role stamped on an entity; false when it carries no readable stamp.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool TryReadSheetStamp(this Entity ent, out string sheetId, out string sheetNo, out string role)
        {
            sheetId = sheetNo = role = null;
            return false;
        }

        /// <summary>The key a role is matched under when sheet content is wiped.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string SheetRoleWipeKey(this string role) => null;
    }
}
