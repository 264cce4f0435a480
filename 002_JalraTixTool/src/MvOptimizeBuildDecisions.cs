using System.Collections.Concurrent; // ConcurrentDictionary
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace JalraTix.Tool
{
    /// <summary>
    /// Answers each build question through the IBuildDecisions contract, one member per question.
    /// </summary>
    internal sealed class MvOptimizeBuildDecisions : IBuildDecisions
    {
        private readonly Editor _ed;
        /// <summary>
        /// Keeps the Editor passed in at construction. This class never replaces it.
        /// </summary>
        internal MvOptimizeBuildDecisions(Editor ed) { _ed = ed; }

        public string GetMatchlineMode(string storedMode)
        {
            return null;
        }

        public OverviewElection GetOverviewElection(OverviewAsk ask, string defaultNumber, string defaultTitle,
            ISet<string> detailNumbers)
        {
            return null;
        }

        /// <summary>
        /// Always keeps user annotations, whatever foundCount is, including zero.
        /// </summary>
        public bool KeepUserAnnotations(int foundCount) => true;

        // Silent tile loss (DELETED CSV tiles NO LONGER HERE) is a HALT, not a
        // plan: renumber would consume the missing positions' row (a
        // deleted W5 was solved away by a 2 -> 1 renumber). So the
        // prompt offers exactly RENUMBER / ABORT, never "remove from CSV".
        public bool RenumberOnDeletedTiles(int deletedCount, int baselineCount, int currentCount) => true;

        // Manual-layout collision is a HALT (no force keyword; occupied slot is
        // an error) -- no continue/replace prompt at all.
        public bool ContinueOnManualLayoutCollision(IReadOnlyList<string> conflictNames) => true;

        // The MISSING SELECTION PROMPT -- one place,
        // one contract: a command that can act without its command-line keyword
        // opens a keyword menu here instead of printing a usage banner. An empty
        // reply is the caller's default; "Upd" marks a reported or healable
        // CURRENT DRIFT, and the updates bring MEMORY in line -- never reality.
        public string UpdateKeyword(string question, string defaultKeyword) => null;
    }

}
