/*
 * Exposes a string comparison through IComparer<string>, so an instance can be passed to sorting
 * calls such as List.Sort or OrderBy that take a comparer.
 */
using System.Collections.Generic;

namespace JalraTix.Tool
{
    internal class NaturalStringComparer : System.Collections.Generic.IComparer<string>
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Compare(string x, string y)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<string> SplitIntoComponents(string str)
        {
            return null;
        }
    }
}
