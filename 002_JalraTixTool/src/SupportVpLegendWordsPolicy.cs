using System.Collections.Generic;
using System.Linq;

namespace JalraTix.Tool
{
    /// <summary>
    /// The words a verb's reply trusts, decided from what the drawing contains.
    /// </summary>
    internal static class SupportVpLegendWordsPolicy
    {
        internal const string CannotYet = "I can't do this yet, I'm still learning.";

        /// <summary>What the reply says it counted this time.</summary>
        internal static string Seen(Drawing d) => null;

        private static string Where(Drawing d, Legend l) => null;

        internal static string SheetSteps(Drawing d) => null;

        /// <summary>One legend as the reply reports it this time.</summary>
        internal sealed class Legend
        {
            /// <summary>
            /// These are plain public fields; an unset one reads false or zero.
            /// </summary>
            public string Name;
            public bool Complete;

            public bool HasCover;
            public bool CoverIncluded;

            public int Sheets;

            public int SheetsTicked;

            public bool CoverTicked;
        }

        /// <summary>
        /// The legends, and where on the page their blocks stand.
        /// </summary>
        internal sealed class Drawing
        {
            public bool TemplateRead;

            /// <summary>
            /// A new Drawing has a null Legends list until one is assigned.
            /// </summary>
            public List<Legend> Legends;
            public bool IsPcControl;

            public bool OnePage;

            public bool DisciplineOffer;
            public bool Built;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Drawing(bool big, bool little) { }

            /// <summary>The fix the legend words need; null when none is decided.</summary>
            internal FixAction? Fix
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return null; }
            }
        }

        internal enum FixAction
        {
            EnableHiddenWord,
            FullInitialize,
        }
    }
}
