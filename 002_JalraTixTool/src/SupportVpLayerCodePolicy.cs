using System.Collections.Generic;

namespace JalraTix.Tool
{
    /// <summary>
    /// The layer code a support viewport stamps itself with.
    /// </summary>
    internal static class SupportVpLayerCodePolicy
    {
        /// <summary>
        /// A support viewport's layer is its paper name with this on the end.
        /// </summary>
        internal const string NameTail = "_MS";

        internal static string Plain(string name) => null;

        /// <summary>
        /// The number a code carries once any alignment-name prefix is set aside.
        /// </summary>
        internal static int NumberOf(string code, string name)
        {
            return 0;
        }

        internal static string CodeFor(string name, int number) => null;

        /// <summary>
        /// The order a record row wears in its opening line for its viewport, as a whole number.
        /// </summary>
        internal static int OrderIn(string csv) => 0;

        /// <summary>
        /// The code a record row remembers for its viewport.
        /// </summary>
        internal static string RememberedIn(string csv, string name) => null;

        /// <summary>
        /// The layer one model row's own viewport is held to, where its order is already known.
        /// </summary>
        internal static string WithCode(string csv, string name, string code) => null;

        /// <summary>
        /// The layer every name is drawn on, one to a name.
        /// </summary>
        internal static Dictionary<string, string> Assign(IEnumerable<Standing> standing) => null;

        /// <summary>
        /// The one code a named row wears.
        /// </summary>
        internal static string CodeOf(string name, IEnumerable<Standing> standing) => null;

        /// <summary>
        /// One support as the code rule reads it: its name, where it stands, and the layer
        /// code the records already remember for it.
        /// </summary>
        internal readonly struct Standing
        {
            /// <summary>
            /// A readonly struct allows only readonly fields, so a Standing cannot change once it
            /// is built.
            /// </summary>
            private readonly string _name;
            private readonly int _order;
            private readonly string _remembered;

            public Standing(string name, int order, string remembered)
            {
            }

            public string Name => null;

            public int Order => 0;

            public string Remembered => null;
        }
    }
}
