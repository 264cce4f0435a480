using System;
using System.Diagnostics;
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

/// <summary>The foreground window and mouse state through WinForms' own portable API.</summary>
internal static class McpMouseHook
{
    public static IntPtr GetForegroundWindow() => Form.ActiveForm?.Handle ?? IntPtr.Zero;

    public static bool IsLeftButtonDown() => (Control.MouseButtons & MouseButtons.Left) != 0;
}
