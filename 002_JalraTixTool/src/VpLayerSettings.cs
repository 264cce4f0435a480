/*
 * Holds one named profile of layer settings as plain data: name and description strings, two
 * string lists, a default flag, two colour dictionaries keyed by layer name, a mirror flag and a
 * set of layer names. It has only properties and a parameterless constructor, with no other
 * behaviour. VpFreezeEngine takes it as the profile argument of ApplyProfile and ShouldFreezeLayer
 * and returns it from CaptureFromViewport. How names in the dictionaries and the set are compared
 * depends on the comparer each assigned instance was built with. With the default string comparer,
 * names that differ only in case count as distinct.
 */
using System.Collections.Generic;

namespace JalraTix.Tool
{
    /// <summary>
    /// Profile data model for viewport freeze/thaw settings.
    /// </summary>
    internal class VpLayerSettings
    {
        /// <summary>
        /// No field has an initializer, so until assigned the strings, lists, dictionaries and set
        /// are null and the bools are false.
        /// </summary>
        private string _profileName;
        private string _description;
        /// <summary>
        /// Two separate lists, so the same layer name can appear in both, and a List also allows
        /// duplicates within each one.
        /// </summary>
        private List<string> _frozenLayers;
        private List<string> _thawedLayers;
        private bool _frozenByDefault;
        /// <summary>
        /// Stores short values rather than Color objects. _colorOverrideColors below maps the same
        /// kind of string key to full Autodesk.AutoCAD.Colors.Color values, so one layer name can
        /// have an entry in either dictionary or in both.
        /// </summary>
        private Dictionary<string, short> _colorOverrides;
        private Dictionary<string, Autodesk.AutoCAD.Colors.Color> _colorOverrideColors;
        private bool _mirrorColors;
        /// <summary>
        /// A HashSet, so each layer name is held at most once and Contains checks take constant
        /// time on average.
        /// </summary>
        private HashSet<string> _colorUnreadLayers;

        public string ProfileName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string Description
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public List<string> FrozenLayers
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public List<string> ThawedLayers
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public bool FrozenByDefault
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return true; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Public, while ColorOverrideColors, MirrorColors and ColorUnreadLayers are internal.
        /// Because the class itself is internal, all of these properties can be reached only from
        /// within this assembly.
        /// </summary>
        public Dictionary<string, short> ColorOverrides
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        internal Dictionary<string, Autodesk.AutoCAD.Colors.Color> ColorOverrideColors
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        internal bool MirrorColors
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return true; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        internal System.Collections.Generic.HashSet<string> ColorUnreadLayers
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Leaves every field at its default value, so a new instance has null collections and
        /// false flags until they are assigned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VpLayerSettings() { }
    }
}
