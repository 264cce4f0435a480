using System;
using System.Collections.Generic;
using System.Text.Json;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace JalraTix.Tool
{
    internal class TestVerification
    {
        public int LayoutCount;
        public List<string> LayoutNames = new List<string>();
        public int ManifestEntryCount;
        /// <summary>
        /// Keys compare ordinally, ignoring case, so "A1" and "a1" are one entry. Calling Add with
        /// both throws.
        /// </summary>
        public Dictionary<string, SheetIndexEntry> ManifestEntries =
            new Dictionary<string, SheetIndexEntry>(StringComparer.OrdinalIgnoreCase);
        public int TileCount;
        public List<string> Errors = new List<string>();
    }
    }

namespace JalraTix.Tool
{
    // One stamped datum-label MText together with its label policy candidate.
    // Scale-corrected position and diagnostics-style name are computed lazily at
    // the two mutation sites (the position build and the relabel pass), which
    // reproduce the unsplit road's snapshots exactly.
    internal sealed class TileLabelCandidates
    {
        /// <summary>
        /// readonly fixes only the list reference. Entries can still be added, removed or replaced.
        /// </summary>
        public readonly List<(MText Mt, TileLabelPolicy.Candidate Cand)> Items;
        public int Count => Items?.Count ?? 0;
        /// <summary>
        /// Same as Items: the set reference is fixed, but its contents are not.
        /// </summary>
        public readonly HashSet<string> LiveSheetIds;
    }

}
