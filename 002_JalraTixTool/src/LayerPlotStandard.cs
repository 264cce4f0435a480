/*
 * Compares and applies the plot-related standard properties of layers, within one pass over a
 * database and transaction. Begin creates a Pass, and Differs, Describe, Apply and SignaturePart
 * each take that Pass together with a layer and its UserConfig.LayerProps, so Begin must run
 * first, inside the transaction the later calls use.
 */
using System.Collections.Generic;
using AcDb = Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
internal static class LayerPlotStandard
    {
        internal static bool UseStb => true;

        internal static Pass Begin(AcDb.Database db, AcDb.Transaction tr)
        {
            return null;
        }

        internal static bool Differs(Pass pass, AcDb.LayerTableRecord ltr, UserConfig.LayerProps props)
        {
            return true;
        }

        /// <summary>
        /// Returns a list of string triples, one per reported property.
        /// </summary>
        internal static List<(string, string, string)> Describe(Pass pass, AcDb.LayerTableRecord ltr, UserConfig.LayerProps props)
        {
            return null;
        }

        internal static bool Apply(Pass pass, AcDb.LayerTableRecord ltr, UserConfig.LayerProps props)
        {
            return true;
        }

        internal static string SignaturePart(Pass pass, AcDb.LayerTableRecord ltr, UserConfig.LayerProps props)
        {
            return null;
        }

        internal static string UnknownStylesMessage(AcDb.Database db)
        {
            return null;
        }

        /// <summary>
        /// State for a single pass: the database and transaction, a flag for plot-style use, the
        /// names collected in Unknown, and a private cache of resolved names.
        /// </summary>
        internal sealed class Pass
        {
            internal AcDb.Database Db;
            internal AcDb.Transaction Tr;
            internal bool UsePlotStyle;
            internal readonly List<string> Unknown = new List<string>();
            /// <summary>
            /// Caches Resolve results by requested name for the life of the pass; a new Pass starts
            /// empty.
            /// </summary>
            private readonly Dictionary<string, string> _resolved = new Dictionary<string, string>();

            internal string Resolve(string wanted)
            {
                return null;
            }
        }
    }
}
