/*
 * Static queries and actions over an AutoCAD Database within the caller's Transaction, plus small
 * record classes for layer renames, layer property changes, variable differences and layer
 * conflicts. Every method returns a fixed value without reading its arguments. Each bool method
 * returns true, each method returning an object or list returns null, and each void method does
 * nothing. A caller therefore gets the same answer for any drawing and must null-check any
 * returned list or Divergence before use.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace JalraTix.Tool
{
    internal static class StandardizationDirtyDetector
    {
        /// <summary>
        /// IsDirty returns true for any database. StampDirty and ClearDirty leave the drawing
        /// unchanged, so stamping and then clearing does not change what IsDirty reports.
        /// </summary>
        public static bool IsDirty(Database db, Transaction tr) => true;
        public static void StampDirty(Database db, Transaction tr) { }
        public static void ClearDirty(Database db, Transaction tr) { }

        internal static string DivergenceSignature(Database db, Transaction tr, Divergence div) => null;

        /// <summary>
        /// Returns true for any divergence, including null, since div is never read. MarkDismissed
        /// and ClearDismissed below write nothing, so dismissal stays the same across calls.
        /// </summary>
        public static bool IsDismissed(Database db, Transaction tr, Divergence div) => true;

        public static void MarkDismissed(Database db, Transaction tr, Divergence div) { }

        public static void ClearDismissed(Database db, Transaction tr) { }

        public static bool HasConceptStampedLayer(Database db, Transaction tr) => true;

        public static void Reconcile(Database db, Transaction tr) { }

        /// <summary>
        /// Returns null rather than an empty Divergence, so callers must check for null before
        /// reading Any or the lists.
        /// </summary>
        public static Divergence ComputeDivergence(Database db, Transaction tr) => null;

        internal static List<LayerPropertyChange> ComputeLayerPropertyChanges(Database db, Transaction tr) => null;

        private static string ColourText(LayerTableRecord ltr) => null;
        private static string LinetypeName(LayerTableRecord ltr, Transaction tr) => null;
        internal static string LineweightText(LineWeight lw) => null;
        private static bool LinetypeMatches(LayerTableRecord ltr, string xlsxLinetype, Transaction tr) => true;

        private static IEnumerable<LayerRename> ComputeLayerRenames(Database db, Transaction tr) => null;

        internal static IEnumerable<VariableDiff> ComputeVariableDiffs(Database db, Transaction tr) => null;

        private static IEnumerable<VariableDiff> CompareDouble(string key, double current) => null;
        /// <summary>
        /// The optional flags default to false and, as with CompareDouble, leave the null result
        /// unchanged.
        /// </summary>
        private static IEnumerable<VariableDiff> CompareString(string key, string current, bool treatNullAsDiff = false, bool labelWord = false) => null;

        internal sealed class Divergence
        {
            private readonly List<LayerRename> layerRenames;
            private readonly List<VariableDiff> variableDiffs;
            private readonly List<LayerPropertyChange> layerPropertyChanges;
            private bool _hasLayerPropertyDiffs;
            public List<LayerRename> LayerRenames => null;
            public List<VariableDiff> VariableDiffs => null;
            public List<LayerPropertyChange> LayerPropertyChanges => null;
            /// <summary>
            /// The setter discards its value, so HasLayerPropertyDiffs reads true even after being
            /// set to false. The other getters likewise return constants and ignore the private
            /// fields.
            /// </summary>
            public bool HasLayerPropertyDiffs { get => true; set { } }
            public bool Any => true;
            public bool Dirty => false;
            public string DetectionSource => null;
            public string AfterStart => null;
            public string Stored => null;
            public string StandardsPath => null;
            public List<LayerConflict> LayerConflicts => null;
        }

        internal sealed class LayerConflict
        {
            /// <summary>
            /// Init-only properties can be set only in an object initializer. A conflict is
            /// therefore fixed once built, as are the rename, change and diff records below.
            /// </summary>
            public string LayerName { get; init; }
            public string Diff { get; init; }
        }

        internal sealed class LayerRename
        {
            public string Concept { get; init; }
            public string CurrentName { get; init; }
            public string TargetName { get; init; }
        }

        internal sealed class LayerPropertyChange
        {
            public string Layer { get; init; }
            public string Concept { get; init; }
            public string What { get; init; }
            public string Current { get; init; }
            public string Target { get; init; }
        }

        internal sealed class VariableDiff
        {
            public string Key { get; init; }
            public string CurrentDisplay { get; init; }
            public string TargetDisplay { get; init; }
        }
    }
}
