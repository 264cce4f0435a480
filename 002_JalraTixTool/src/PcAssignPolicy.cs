/*
 * Computes the largest viewport width and height over a set of tiles, each scaled by a unit factor
 * and its own or a fallback scale, or over a set of plain windows. Each result carries a flag that
 * is false when no entry produced a positive size. The class also holds layout-name constants and
 * small holders for sheet-number naming.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalraTix.Tool
{
    internal static class PcAssignPolicy
    {
        /// <summary>Model space layout name for DWG (AutoCAD: always `Model`).</summary>
        public const string ModelLayoutName = "Model";

        public const string DefaultNameSuffix = "_PC";

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsKeptLayout(string layoutName, string templateLayoutName)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PcVpMode ControlVpMode(WorkflowMode workflowMode, bool hasMvManifest)
        {
            return default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static (bool ok, double w, double h) VpMaxFromTiles(
            System.Collections.Generic.IEnumerable<(double W, double H, int Scale)> tiles, double unitFactor, int fallbackScale)
        {
            // Tiles without a scale of their own use fallbackScale.
            double maxW = 0, maxH = 0;
            // Tile W=2, H=1, Scale=0 with unitFactor 10 and fallbackScale 50 gives s=50, so the
            // candidates are 2*10*50=1000 wide and 1*10*50=500 high.
            foreach (var (w, h, sc) in tiles)
            {
                // Tiles with a zero or negative side are dropped before scaling, so they can never
                // raise either maximum.
                if (w <= 0 || h <= 0) continue;
                double s = sc > 0 ? sc : fallbackScale;
                // Width and height maxima are kept separately, so the result can pair the width of
                // one tile with the height of another and describe no single tile.
                maxW = Math.Max(maxW, w * unitFactor * s);
                maxH = Math.Max(maxH, h * unitFactor * s);
            }
            // Both maxima start at 0, so ok is false on empty input, when every tile was skipped,
            // or when a non-positive unitFactor or fallback scale kept every product at or below
            // zero.
            return (maxW > 0 && maxH > 0, maxW, maxH);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static (bool ok, double w, double h) VpMaxFromWindows(System.Collections.Generic.IEnumerable<(double W, double H)> windows)
        {
            // Non-positive windows are skipped; no usable window → (false, 0, 0).
            double maxW = 0, maxH = 0;
            foreach (var (wW, wH) in windows)
            {
                if (wW <= 0 || wH <= 0) continue;
                // As with tiles, each axis takes its own maximum, so windows 4×1 and 1×3 yield
                // 4×3.
                maxW = Math.Max(maxW, wW);
                maxH = Math.Max(maxH, wH);
            }
            return (maxW > 0 && maxH > 0, maxW, maxH);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string? DefaultControlName(string sourceDwgPath)
        {
           return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string? ControlTargetPath(string sourceDwgPath, string projectName, out string? error)
        {
    error = null;
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ProjectJsonName(string controlDwgPath)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static SheetNoParts? Split(string sheetNo)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static InferredNaming? InferNaming(IEnumerable<string> sheetNos)
        {
            return null;
        }

        internal sealed class InferredNaming
        {
            public string? Prefix;
            public string? Separator;
            public string? Start;
            public int Width;
            /// <summary>
            /// Starts as an empty list rather than null, so code can add to it or enumerate it
            /// without a null check.
            /// </summary>
            public List<string> Odd = new();
            public bool Ok
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => true;
            }
        }

        private sealed class SheetNoParts
        {
            public string? Prefix, Separator, Number;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<(string LayoutName, int Above)> ProfileScalesToHeal(
            IEnumerable<(string LayoutName, int Above, string Name)> twins)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (string PrefixD, string SepD, string StartD) ChooseNaming(
            string? recordedPrefix, string? recordedSeparator, string? recordedStart, InferredNaming inferred)
        {
            return default;
        }
    }
}
