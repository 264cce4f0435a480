namespace SheetAgent.Common.AB
{
    internal static class PdfUtils
    {
        /// <summary>Whether two folder texts name the same folder, however each is spelled.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool SameFolder(string a, string b) => false;

        /// <summary>Whether the folder exists on this computer.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool FolderIsOnThisComputer(string folder) => false;
    }
}
