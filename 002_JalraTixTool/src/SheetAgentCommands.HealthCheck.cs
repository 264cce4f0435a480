/*
 * Answers health-check requests for a drawing without reading the database, transaction or editor
 * passed in. PerformHealthCheck returns the default HealthCheckResult. GetHealthWarningsForUI
 * returns null instead of a warning list, so UI code must null-check before iterating.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;

namespace JalraTix.Tool
{
    public partial class SheetAgentCommands
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static HealthCheckResult PerformHealthCheck(Database db, Transaction tr, Editor? ed = null)
        {
            return default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<(string Message, string Status, string Fix)>? GetHealthWarningsForUI(Database db, Transaction tr)
        {
            return null!;
        }
    }
}
