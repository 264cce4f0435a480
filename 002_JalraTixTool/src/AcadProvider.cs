using Autodesk.AutoCAD.ApplicationServices;

namespace JalraTix.Tool
{
    /// <summary>The host's active document, for the palettes.</summary>
    internal static class AcadProvider
    {
        public static Document Doc => Application.DocumentManager.MdiActiveDocument;
    }
}
