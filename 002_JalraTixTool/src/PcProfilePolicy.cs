/*
 * Declares helpers that turn a project control into strings: a stamp over sheet IDs, a short hash
 * of one string, and two Fold overloads that take a tile fingerprint.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.Json;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// The standards profile as a projection of the project control.
    /// </summary>
    internal static class PcProfilePolicy
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string StampFor(ProjectControlDefinition pc, IEnumerable<string> sheetIds)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ShortHash(string s)
        {
            return null;
        }

        /// <summary>
        /// The two Fold overloads share the fingerprint and control parameters. They differ only in
        /// whether the sheets arrive as IDs or as SourceTileRecord entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string Fold(string tileFingerprint, ProjectControlDefinition pc,
                                    IEnumerable<string> sheetIds)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string Fold(string tileFingerprint, ProjectControlDefinition pc,
                                    IReadOnlyList<SourceTileRecord> sliceTiles)
        {
            return null;
        }
    }
}
