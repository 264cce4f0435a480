using AC = Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    internal static class HandleTextAccess
    {
        /// <summary>The object's handle as bare hex text, with no prefix.</summary>
        internal static string Of(AC.ObjectId id) => id.Handle.ToString();
    }
}
