using System;
using Autodesk.AutoCAD.ApplicationServices;

namespace JalraTix.Tool
{
    internal static class SaveBeforeMutation
    {
        /// <summary>Saves the document when it has changes not yet on disk.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SaveIfNeeded(Document doc) { }
    }

    internal static class MdiAccess
    {
        /// <summary>The active drawing's file name, or null with no drawing open.</summary>
        internal static string ActiveDocumentFilename()
            => Application.DocumentManager.MdiActiveDocument?.Database.Filename;
    }

    internal static class KeymapHandoff
    {
        /// <summary>The date tag a run's backup names carry.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string RunDateTag(DateTime runTime) => null;
    }

    internal static class DrawingProcessPrepService
    {
        /// <summary>When the drawing was last saved; null when it cannot be read.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime? FileSavedOn(string dwgPath) => null;

        /// <summary>When the drawing was created; null when it cannot be read.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime? FileCreatedOn(string dwgPath) => null;
    }
}
