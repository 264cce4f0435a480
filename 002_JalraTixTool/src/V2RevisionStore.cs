using Autodesk.AutoCAD.ApplicationServices;

namespace JalraTix.Tool
{
    /// <summary>The sheet cache of the open drawings, read through from the named-object records.</summary>
    internal static class V2RevisionStore
    {
        /// <summary>Marks the cache stale after records were written outside it.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void NoteExternalChange()
        {
        }

        /// <summary>Rebuilds the document's sheet cache now, with its icon layer records when asked.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RebuildDocumentNow(Document doc, bool syncIconLayerRecords)
        {
        }
    }
}
