/*
 * Hosts one support control in a single AutoCAD palette set, both held in static fields and
 * created together on the first Show call. Show and Hide switch the shared dialog layout between
 * its frequent and normal sizes and flip visibility, and Toggle picks between them. Show also
 * refreshes the control and starts the support monitor. RefreshAccount and Shutdown act on the
 * control only once Show has created it, and Shutdown stops the monitor.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace JalraTix.Tool
{
    internal class SheetAgentSupportPalette
    {
        private static PaletteSet _paletteSet;

        private static SupportPaletteControl _control;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Show()
        {
            // Creation happens once, and later calls reuse the same palette and control, so the
            // settings below are not reapplied.
            if (_paletteSet == null)
            {
                _paletteSet = new PaletteSet("CAD Agent Support", new Guid("E7B2F8C1-3A94-4D6E-9F12-80C1D2E3F402"));
                _paletteSet.AutoRollUp = false;
                _paletteSet.DockEnabled = DockSides.Left | DockSides.Right | DockSides.Top | DockSides.Bottom | DockSides.None;
                _paletteSet.DockSide = DockSides.Left;
                _paletteSet.Style = PaletteSetStyles.ShowAutoHideButton | PaletteSetStyles.ShowCloseButton | PaletteSetStyles.NameEditable | PaletteSetStyles.ShowPropertiesMenu;
                _paletteSet.Size = new Size(380, 600);
                _paletteSet.MinimumSize = new Size(320, 420);
                _control = new SupportPaletteControl();
                _paletteSet.AddVisual("Support", _control);
            }
            // Runs on every show, before the palette becomes visible, and Hide undoes it with the
            // normal size.
            SheetAgentPaletteLayout.ApplyFrequentDialogSize();
            _paletteSet.Visible = true;
            SheetAgentCommands.EnsurePictureLoaded();
            _control.RefreshInputState();
            SheetAgentSupportPage.RefreshIndependentPageCount();
            SheetAgentSupportMonitor.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Hide()
        {
            if (_paletteSet != null)
            {
                SheetAgentPaletteLayout.ApplyNormalDialogSize();
                _paletteSet.Visible = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Toggle()
        {
            // The property pattern matches only a non-null palette whose Visible is true, so a
            // palette that was never created (null) or is hidden leads to Show.
            if (_paletteSet is { Visible: not false })
            {
                Hide();
            }
            else
            {
                Show();
            }
        }

        public static bool IsVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _paletteSet is { Visible: not false };
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RefreshAccount()
        {
            if (_control == null)
            {
                return;
            }
            _control.CloseMenuPopup();
            // Reselecting the currently selected tool reapplies its state after an account change.
            _control.SetSelectedTool(_control.SelectedTool);
            _control.RefreshInputState();
            SheetAgentSupportPage.RefreshIndependentPageCount();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Shutdown(bool hidePalette = true)
        {
            // The null-conditional call is needed because Shutdown may run before Show ever
            // created the control. Hide is likewise guarded by its own null check.
            _control?.ResetPageState();
            SheetAgentSupportMonitor.Stop();
            if (hidePalette)
            {
                Hide();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void EnsureOnAutoCadMonitor()
        {
        }
    }
}
