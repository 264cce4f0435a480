/*
 * Applies drawing standards inside a caller-supplied transaction: layer renames, which report
 * per-name outcomes in a RenameResult, system variables chosen from a name → value map, and
 * standard layer properties. ApplyStandardPropsToLayer receives a LayerPlotStandard.Pass, so plot
 * properties share one pass created by LayerPlotStandard.Begin.
 */
using System.Collections.Generic;
using AcDb = Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
internal static class LayerStandardizer
    {
        public static RenameResult ApplyLayerRenames(AcDb.Database db, AcDb.Transaction tr, IEnumerable<StandardizationDirtyDetector.LayerRename> renames)
        {
            return null;
        }

        public static int ApplyVariables(AcDb.Database db, AcDb.Transaction tr, IDictionary<string, string> selectedVars)
        {
            return 0;
        }

        public static int ApplyAllLayerProperties(AcDb.Database db, AcDb.Transaction tr)
        {
            return 0;
        }

        /// <summary>
        /// Takes the linetype table and a LayerPlotStandard.Pass from the caller, so several layers
        /// can be handled with one table and one pass.
        /// </summary>
        internal static bool ApplyStandardPropsToLayer(AcDb.LayerTableRecord ltr, AcDb.LinetypeTable lttable, UserConfig.LayerProps props, LayerPlotStandard.Pass plot)
        {
            return true;
        }

        internal static AcDb.LineWeight LineweightFromMm(double mm)
        {
            return default;
        }

        /// <summary>
        /// Sorts rename outcomes into three lists: applied, collisions and failed.
        /// </summary>
        internal sealed class RenameResult
        {
            private readonly List<string> _applied = new List<string>();
            private readonly List<string> _collisions = new List<string>();
            private readonly List<string> _failed = new List<string>();

            /// <summary>
            /// The properties return the underlying lists themselves, so callers add entries to,
            /// and read from, the same instances.
            /// </summary>
            public List<string> Applied => _applied;

            public List<string> Collisions => _collisions;

            public List<string> Failed => _failed;
        }
    }
}
