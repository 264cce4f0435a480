using System.Globalization;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>Host-state record names of an alignment's identity (AlignmentIdentityStore).</summary>
    internal static class KeymapCandidateParser
    {
        public static string AlignRecordName(long handle) => "Keymap_Align_" + handle.ToString(CultureInfo.InvariantCulture);
        public static string AlignerRecordName(long handle) => "Keymap_Aligner_" + handle.ToString(CultureInfo.InvariantCulture);

        /// <summary>The value binding an alignment to the drawing it comes from.</summary>
        public static string AlignerBindingValue(string source) => source;
    }

    internal static class AlignmentIdentity
    {
        /// <summary>The alignment identity cached for an xref's database, or null when none is recorded.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string CachedIdentityOf(Database xdb) => null;
    }

    internal static class XrefDbService
    {
        /// <summary>The attached xref block whose path is <paramref name="path"/>, or null.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BlockTableRecord FindBlockByPath(string path) => null;
    }
}
