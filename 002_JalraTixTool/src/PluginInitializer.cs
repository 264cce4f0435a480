/*
 * Hooks the plugin into AutoCAD's load and unload. Initialize starts the MCP host service, loads
 * the saved user configuration and prints its status line in the active editor, and Terminate
 * stops the service again. Static flags record dynamic-input and FILEDIA state for
 * document-created and command-end handlers. PpPreviewProgress drives a small progress form,
 * PpPreviewProgressForm, with phases, totals and ticks, and is disposable so it can close inside a
 * using block.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Bralelor.SheetAgent.Cloud;
using Autodesk.AutoCAD.GraphicsSystem;
using JalraTix.i18n;
using Microsoft.Win32;

namespace JalraTix.Tool;

/// <summary>
/// AutoCAD calls Initialize when the assembly loads and Terminate when the application shuts down,
/// through IExtensionApplication.
/// </summary>
public class PluginInitializer : IExtensionApplication
{
    /// <summary>
    /// Static bools start as false. These flags live for the whole session, across all documents.
    /// </summary>
    private static bool _dynModeAsserted;

    private static bool _dynModeHooked;

    private static bool _filediaGuardHooked;

    private static bool _filediaHealed;

    private static bool _filediaHooked;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Initialize()
    {
        // The host service starts first, so it is running before the configuration is loaded.
        Mcp.McpHostService.Start();
        // The cold start loads the company standards workbook the import recorded, and says so in one line.
        UserConfigRegistry.AutoLoad();
        var standards = UserConfigRegistry.GetDisplayStatus();
        // The path appears in brackets only when it is non-null. With no active document, the ?.
        // operator skips the message entirely.
        Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument?.Editor
            .WriteMessage("\n" + standards.Status + (standards.Path != null ? " (" + standards.Path + ")" : "") + "\n");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void EnsureDynamicInput()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ApplyDynamicInputNow()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void WriteDynMode(bool settingOn)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int? ReadDynMode()
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void OnDocCreatedAssertDynMode(object sender, DocumentCollectionEventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void HookFilediaGuard()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void HookFilediaGuard(Document d)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void OnCommandEndFiledia(object sender, CommandEventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void EnsureFiledia()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void OnDocCreatedHealFiledia(object sender, DocumentCollectionEventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Terminate()
    {
        // Stops the service that Initialize started.
        Mcp.McpHostService.Stop();
    }
}
/// <summary>
/// The constructor is private, so instances come only from Begin. Because it implements
/// IDisposable, wrapping it in using closes the progress display on exit.
/// </summary>
internal sealed class PpPreviewProgress : IDisposable
{
    private PpPreviewProgressForm _form;

    private Editor _ed;

    private string _phase;

    /// <summary>
    /// _total and _done hold the overall and completed units that SetTotal, Stage and Tick are
    /// named for.
    /// </summary>
    private int _total;

    private int _done;

    private int _lastPaintTick;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private PpPreviewProgress()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static PpPreviewProgress Begin(Editor ed, string title, int estimatedTotal)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Phase(string text)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetTotal(int total)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Stage(string text, int units)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Tick(int units = 1)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Repaint(bool force)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SafeClose()
    {
    }
}
/// <summary>
/// The two labels and two panels are readonly fields, set only in the constructor.
/// </summary>
internal sealed class PpPreviewProgressForm : SheetAgentDialogBase
{
    internal readonly Label Title;

    internal readonly Label Detail;

    internal readonly Panel Track;

    internal readonly Panel Fill;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PpPreviewProgressForm(string title)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void FitToText()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnPaint(object s, PaintEventArgs e)
    {
    }
}
