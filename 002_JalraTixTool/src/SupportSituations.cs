/*
 * Gathers facts into a dictionary of nullable flags keyed by name, evaluates catalog entries
 * against those facts, and matches a free-text query to an entry by keywords. MaxProactive and
 * KeywordThreshold are the numeric limits kept for that selection.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    internal static class SupportSituations
    {
        internal const int MaxProactive = 3;
        internal const int KeywordThreshold = 3;

        internal static int Rank(SupportSituation s)
        {
            return 0;
        }
        internal static List<SupportSituation> Evaluate(IEnumerable<SupportSituation> catalog,
            IReadOnlyDictionary<string, bool?> facts)
        {
            return null;
        }

        public static List<SupportSituation> EvaluateActive()
        {
            return null;
        }

        public static SupportSituation MatchByKeywords(string query)
        {
            return null;
        }

        /// <summary>
        /// The values are bool?, so each fact can be true, false or null.
        /// </summary>
        internal static Dictionary<string, bool?> GatherFacts()
        {
            return null;
        }

        private static void Put(Dictionary<string, bool?> f, string key, Func<bool> read)
        {
        }
    }
}
