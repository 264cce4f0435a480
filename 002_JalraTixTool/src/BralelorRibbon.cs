using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;
using Bralelor.SheetAgent;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Color = System.Windows.Media.Color;
using RibbonButton = Autodesk.Windows.RibbonButton;
using RibbonPanel = Autodesk.Windows.RibbonPanel;
using RibbonRowPanel = Autodesk.Windows.RibbonRowPanel;
using RibbonTab = Autodesk.Windows.RibbonTab;

namespace JalraTix.Tool;

/// <summary>
/// Watches the ribbon, system variables and document activation, and checks the StStools
/// tab each time one of them fires. Where the tab is missing or empty, nothing is done.
/// </summary>
internal static class BralelorRibbon
{
    private static bool _eventsRegistered;

    // --- Entry and exit.

    public static void RegisterRibbonEvents()
    {
        // Guarded against repeated subscription (which would run each check twice).
        if (_eventsRegistered) return;
        _eventsRegistered = true;

        // All three handlers call EnsureRibbonTab. It runs on every system variable change, so it
        // must stay cheap and safe to repeat.
        ComponentManager.ItemInitialized += OnItemInitialized;
        Application.SystemVariableChanged += OnSysVarChanged;
        Application.DocumentManager.DocumentActivated += OnDocumentActivated;
    }

    public static void UnregisterRibbonEvents()
    {
        if (!_eventsRegistered) return;
        // Clearing the flag lets a later RegisterRibbonEvents subscribe again.
        _eventsRegistered = false;

        ComponentManager.ItemInitialized -= OnItemInitialized;
        Application.SystemVariableChanged -= OnSysVarChanged;
        Application.DocumentManager.DocumentActivated -= OnDocumentActivated;
    }

    // --- Autodesk and AutoCAD event handlers.

    private static void OnItemInitialized(object sender, RibbonItemEventArgs e) => EnsureRibbonTab();

    private static void OnSysVarChanged(object sender, SystemVariableChangedEventArgs e) =>
        EnsureRibbonTab();

    // Re-checks the ribbon when a drawing becomes active.
    private static void OnDocumentActivated(object sender, DocumentCollectionEventArgs e) =>
        EnsureRibbonTab();

    /// <summary>
    /// Look for the StStools tab on the ribbon. Nothing is done when the ribbon, the tab or
    /// its panels are not there yet.
    /// </summary>
    private static void EnsureRibbonTab()
    {
        try
        {
            // The palette set and its control can be null early, before the ribbon exists.
            var paletteSet = RibbonServices.RibbonPaletteSet;
            if (paletteSet == null) return;
            var ribbon = paletteSet.RibbonControl;
            if (ribbon == null) return;

            // Tabs are matched by Name, not by their displayed title. If names repeat, the first
            // match wins.
            var stTab = ribbon.Tabs
                .FirstOrDefault(t => t.Name == GuiLabels.RibbonStoolsTabName);

            if (stTab == null || stTab.Panels == null || stTab.Panels.Count == 0)
                return;
        }
        catch (System.Exception ex)
        {
            // Exceptions are logged and swallowed because this runs inside AutoCAD event handlers,
            // where an escaping exception would reach AutoCAD.
            TraceLog.Debug($"CreateRibbonTab error: {ex}");
        }
    }

    /// <summary>
    /// Runs a Sheet Agent command from a ribbon button. The command is always available.
    /// </summary>
    private class RibbonCommandHandler : System.Windows.Input.ICommand
    {
        private readonly string _commandName;

        public RibbonCommandHandler(string commandName)
        {
            _commandName = commandName;
        }

        /// <summary>
        /// Never raised, since CanExecute always returns true.
        /// </summary>
        public event System.EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // The leading underscore asks AutoCAD for the global, non-localized command name.
            DefunLog.Run(
                $"RibbonCommand:{_commandName}",
                () => Application.GetSystemVariable("CMDACTIVE"),
                $"_{_commandName}");
        }
    }

    private static BitmapSource CreateColorIcon(Color color, int size)
    {
        var visual = new DrawingVisual();
        using (var dc = visual.RenderOpen())
            dc.DrawRectangle(new SolidColorBrush(color), null, new System.Windows.Rect(0, 0, size, size));
        // At 96 DPI the size in device-independent units equals pixels. RenderTargetBitmap only
        // supports Pbgra32.
        var bmp = new RenderTargetBitmap(size, size, 96, 96, PixelFormats.Pbgra32);
        bmp.Render(visual);
        // Freezing makes the bitmap read-only, so WPF can use it from other threads.
        bmp.Freeze();
        return bmp;
    }
}
