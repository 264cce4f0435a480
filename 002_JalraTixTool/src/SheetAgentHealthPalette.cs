using System.Text.Json;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.PlottingServices;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Runtime;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    // English-only health palette. It displays one deterministic snapshot at a
    // time; no dialog, scan, workbook check, or elapsed-time refresh is automatic.
    internal class SheetAgentHealthPalette
    {
        /// <summary>
        /// Static, so a single palette and control serve every open drawing in the session.
        /// </summary>
        static PaletteSet _paletteSet;
        static HealthPaletteControl _control;
        public static void Show() { }
        public static void Hide() { }
        public static void Toggle() { }
        public static bool IsVisible => true;
        public static bool RefreshHealth() { return true; }

        /// <summary>
        /// hidePalette defaults to true.
        /// </summary>
        public static void Shutdown(bool hidePalette = true)
        {
        }
    }

    /// <summary>
    /// Abstract, so it is never shown directly; only derived dialogs are created.
    /// </summary>
    internal abstract partial class SheetAgentDialogBase : System.Windows.Forms.Form
    {
        protected SheetAgentDialogBase() { InitFrame(); }

        protected void FinishLayout()
        {
        }
    }
}
