/*
 * Ties a Viewport to a VpLayerSettings profile, which callers supply either by name or as the
 * settings object itself. ApplyProfile returns a bool in both overloads, CaptureFromViewport
 * returns a settings object, and CheckCompliance returns a list of strings. ShouldFreezeLayer,
 * MatchesAny, MatchesPattern and ResolvePatternForStandards work on a single layer name or
 * pattern. As written, both ApplyProfile overloads and the three matching predicates return true
 * for every input, while CaptureFromViewport, CheckCompliance and ResolvePatternForStandards
 * return null.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Apply a viewport freeze/thaw profile to a model-space viewport.
    /// </summary>
    internal static class VpFreezeEngine
    {
        /// <summary>
        /// Name-based overload. Every call returns true, whatever profileName holds, including null
        /// or a name that matches no profile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ApplyProfile(Database db, Transaction tr, Viewport vp, string profileName)
        {
            return true;
        }

        /// <summary>
        /// excludeLayers defaults to null, so callers with nothing to exclude can omit it. Returns
        /// true for every input.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ApplyProfile(Database db, Transaction tr, Viewport vp,
                                        VpLayerSettings profile,
                                        HashSet<string> excludeLayers = null)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static VpLayerSettings CaptureFromViewport(Database db, Transaction tr,
                                                          Viewport vp, string profileName)
        {
            return null;
        }

        /// <summary>
        /// Returns null, not an empty list, for every input.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<string> CheckCompliance(Database db, Transaction tr,
                                                   Viewport vp, string profileName)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ShouldFreezeLayer(string layerName, VpLayerSettings profile)
        {
            return true;
        }

        /// <summary>
        /// Returns true for every name and every list, including an empty or null list, so no layer
        /// name is reported as unmatched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool MatchesAny(string layerName, List<string> patterns)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool MatchesPattern(string layerName, string pattern)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ResolvePatternForStandards(string pattern)
        {
            return null;
        }
    }
}
