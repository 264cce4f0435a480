/*
 * Maps abstract layer concepts such as plan, profile and support viewports, matchlines, keymap
 * items, PDF underlays and working layers to actual layer names, both as exact names and as name
 * prefixes. Exact names come from the static arrays below; prefixes catch numbered variants, such
 * as every layer starting with "SHT-SUP-". The layers a drawing actually contains are read per
 * database and cached in _drawingLayers under _drawingLayersLock. A second single-entry cache,
 * guarded by _appliedLock, keeps one boolean per database pointer, read from the named objects
 * dictionary. Both caches are keyed by the native database pointer, so each open drawing keeps its
 * own entry.
 */
using System;
using System.Collections.Generic;
using AcDb = Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
internal static class LayerConceptMap
    {
        /// <summary>
        /// The plan-viewport concept covers the base name and two suffixed forms: "SHT-VIEW" +
        /// KeymapViewportSuffix gives "SHT-VIEW-KEY", and "SHT-VIEW" + SecondaryViewportSuffix
        /// gives "SHT-VIEW-SEC".
        /// </summary>
        private static readonly string[] _planViewport = { "SHT-VIEW", "SHT-VIEW-KEY", "SHT-VIEW-SEC" };
        private static readonly string[] _profileViewport = { "SHT-VIEW-PRFL" };
        private static readonly string[] _supportViewport = { "SHT-VIEW-SPVP" };
        private static readonly string[] _matchlineLines = { "SHT-MTCH-LN", "SHT-MTCH-MS" };
        private static readonly string[] _matchlineLabels = { "SHT-MTCH-LBL", "SHT-MTCH-MSL" };
        private static readonly string[] _keymapTileOutlines = { "SHT-TIL-KEY" };
        private static readonly string[] _keymapLabels = { "SHT-KM-LBL" };
        private static readonly string[] _keymapHatch = { "SHT-KEY-HLGT", "SHT-KEY-HLGT-2" };
        private static readonly string[] _pdfUnderlay = { "SHT-PDF-UND" };
        private static readonly string[] _tiles = { "SHT-PRE" };
        private static readonly string[] _vpMax = { "SHT-VMP-MAX" };
        private static readonly string[] _keymapArea = { "SHT-KM-AREA" };
        private static readonly string[] _templateGuides = { "TEMPLATE_QA_GUIDES" };
        private static readonly string[] _secondaryTile = { "SHT-SEC-TILE" };
        private static readonly string[] _secondaryArea = { "SHT-SEC-PRV" };
        /// <summary>
        /// One shared empty array, so a lookup with no match can return it without allocating.
        /// </summary>
        private static readonly string[] _none = Array.Empty<string>();
        /// <summary>
        /// A prefix ends with a dash, so the exact name "SHT-MTCH-MS" in _matchlineLines does not
        /// start with "SHT-MTCH-MS-"; exact names and prefixes have to be checked separately.
        /// </summary>
        private static readonly string[] _matchlineLinePrefixes = { "SHT-MTCH-FREE-", "SHT-MTCH-MS-" };
        private static readonly string[] _matchlineLabelPrefixes = { "SHT-MTCH-MSL-" };
        private static readonly string[] _supportViewportPrefixes = { "SHT-SUP-" };
        /// <summary>
        /// Dictionary is not thread-safe, so every read or write of _drawingLayers must hold this
        /// lock.
        /// </summary>
        private static readonly object _drawingLayersLock = new object();
        /// <summary>
        /// Keyed by native database pointer (nint) rather than by the Database object, so one entry
        /// exists per open drawing.
        /// </summary>
        private static readonly Dictionary<nint, DrawingLayers> _drawingLayers = new Dictionary<nint, DrawingLayers>();
        /// <summary>
        /// All six names also appear as the single exact name of a concept above (_tiles, _vpMax,
        /// _keymapArea, _templateGuides, _secondaryTile, _secondaryArea); adding a working layer
        /// means updating both places.
        /// </summary>
        private static readonly string[] _workingBundledNames =
        {
            "SHT-PRE", "SHT-VMP-MAX", "SHT-KM-AREA", "TEMPLATE_QA_GUIDES", "SHT-SEC-TILE", "SHT-SEC-PRV"
        };
        internal const string KeymapViewportSuffix = "-KEY";
        internal const string SecondaryViewportSuffix = "-SEC";
        private static readonly object _appliedLock = new object();
        /// <summary>
        /// Pointer of the database whose flag is held in _cachedAppliedValue; the two fields are
        /// read and written together under _appliedLock.
        /// </summary>
        private static nint _cachedAppliedDbPtr = IntPtr.Zero;
        private static bool _cachedAppliedValue;

        public static IReadOnlyList<string> RealLayers(string conceptKey)
        {
            return null;
        }

        public static IReadOnlyList<string> RealLayerPrefixes(string conceptKey)
        {
            return null;
        }

        internal static bool IsDrawingNamed(string conceptKey)
        {
            return true;
        }

        internal static string StandardNameFor(string conceptKey)
        {
            return null;
        }

        internal static string DrawingLayerName(string conceptKey, string bundledName)
        {
            return null;
        }

        internal static string PickWorkingLayerName(string stampedLayerName, bool ownNamePresent, string standardName, string bundledName)
        {
            return null;
        }

        private static DrawingLayers GetDrawingLayers(AcDb.Database db)
        {
            return null;
        }

        private static DrawingLayers ReadDrawingLayers(AcDb.Database db)
        {
            return null;
        }

        private static DrawingLayers ScanDrawingLayers(AcDb.Database db, AcDb.Transaction tr)
        {
            return null;
        }

        internal static void InvalidateDrawingLayers(AcDb.Database db)
        {
        }

        private static string ConceptForBundledLayer(string layerName)
        {
            return null;
        }

        public static string ConceptForLayer(string layerName)
        {
            return null;
        }

        public static string SuffixForLayer(string internalLayerName)
        {
            return null;
        }

        internal static (string, string) NormalizeStamp(string concept, string variant)
        {
            return default;
        }

        private static string SuffixForBundledLayer(string internalLayerName)
        {
            return null;
        }

        public static string ResolveLayerName(string internalLayerName)
        {
            return null;
        }

        internal static bool IsStandardizeAppliedForCurrentDoc()
        {
            return true;
        }

        public static void InvalidateStandardizeAppliedCache(AcDb.Database db)
        {
        }

        private static bool ReadStandardizeAppliedFromNod(AcDb.Database db)
        {
            return true;
        }

        /// <summary>
        /// Per-drawing snapshot: Stamped maps one layer name string to another, and Present is a
        /// set of layer names; both use the default case-sensitive string comparison.
        /// </summary>
        private sealed class DrawingLayers
        {
            public readonly Dictionary<string, string> Stamped = new Dictionary<string, string>();
            public readonly HashSet<string> Present = new HashSet<string>();
        }
    }
}
