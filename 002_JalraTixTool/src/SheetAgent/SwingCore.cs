using Autodesk.AutoCAD.DatabaseServices;

namespace SheetAgent
{
    /// <summary>Drawing-wide facts of the plug-in's state: its main dictionary, the sheet flag, the legend words.</summary>
    internal static class SwingCore
    {
        /// <summary>The named-object dictionary entry an initialised project has.</summary>
        internal const string SheetAgentXrecordName = JalraTix.Tool.DictNames.Main;

        internal const string BigVpLegendWord = "BigVpLegend";
        internal const string LittleVpLegendWord = "LittleVpLegend";

        /// <summary>Whether the drawing is flagged as a sheet drawing.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ReadStateFlag(Database db) => false;

        /// <summary>Whether the drawing's sheets are linked to an Excel table.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsExcelLinked(Database db, Transaction tr) => false;
    }
}
