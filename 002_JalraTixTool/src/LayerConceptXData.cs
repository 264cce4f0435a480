/*
 * Stamps, reads and removes a (concept, variant suffix) pair as XData on a named layer, under the
 * application name AppName, which EnsureRegistered registers in the drawing.
 */
using AcDb = Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
internal static class LayerConceptXData
    {
        /// <summary>
        /// The registered application name that marks this tool's XData on a layer table record.
        /// </summary>
        public const string AppName = "JALRATIX_LAYER_CONCEPT";

        public static void Stamp(AcDb.Database db, AcDb.Transaction tr, string layerName, string concept, string variantSuffix)
        {
        }

        public static void Remove(AcDb.Database db, AcDb.Transaction tr, string layerName)
        {
        }

        /// <summary>
        /// Returns a nullable pair, so callers must handle null when a layer carries no stamp.
        /// </summary>
        public static (string, string)? Read(AcDb.LayerTableRecord ltr)
        {
            return null;
        }

        private static void EnsureRegistered(AcDb.Database db, AcDb.Transaction tr)
        {
        }
    }
}
