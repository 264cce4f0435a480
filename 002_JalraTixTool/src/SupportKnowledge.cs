using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>The drawing checker's state as stored in the drawing.</summary>
    internal static class Init
    {
        internal sealed class CheckerState
        {
            /// <summary>"SEVERITY|category" lines, as the checker wrote them.</summary>
            public List<string> WarningStrings;
        }

        /// <summary>The checker's last findings for the drawing; null when it never ran.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static CheckerState CheckState(Transaction tr) => null;
    }

    /// <summary>What a checker or workflow key means, from the support knowledge base.</summary>
    internal static class SupportDocumentMeaning
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (string Control, string Why)? KbToken(string key, out string canonical)
        {
            canonical = null;
            return null;
        }

        /// <summary>Whether a knowledge-base entry says nothing worth showing.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool Vacuous(string canonical) => false;
    }

    internal static class SupportPenEngine
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string SubstituteKbTokens(string text) => null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string GetVpSizeButtonLabel() => null;
    }
}
