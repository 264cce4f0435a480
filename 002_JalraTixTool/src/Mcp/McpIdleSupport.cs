using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;

namespace JalraTix.Tool.Mcp;

internal static class McpMetrics
{
    public const string HoopViolationObserverException = "observer_exception";

    public static void RecordHoopViolation(string kind, string detail) => Trace.TraceWarning("MCP scheduler: " + kind + ": " + detail);
}

internal static class McpPluginDispatch
{
    /// <summary>A form of this plug-in (a palette or dialog of its own).</summary>
    public static bool IsAgentFiledPaletteForm(Form form) => form.GetType().Namespace?.StartsWith("JalraTix", StringComparison.Ordinal) == true;
}

internal static class Active
{
    public static Document Document => Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

    /// <summary>True while a command is active (CMDACTIVE), so a pick may be under way.</summary>
    public static bool IsValidSelectionPort(Document d) => d != null && Convert.ToInt32(Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("CMDACTIVE")) != 0;
}

internal static class McpMouseHook
{
    [DllImport("user32.dll")]
    public static extern IntPtr GetForegroundWindow();

    [DllImport("user32.dll")]
    private static extern short GetAsyncKeyState(int key);

    public static bool IsLeftButtonDown() => (GetAsyncKeyState(0x01) & 0x8000) != 0;
}
