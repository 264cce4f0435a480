/*
 * Static helpers for placing Windows Forms dialogs relative to AutoCAD: finding its screen and
 * owner window, scaling a form to the display and centering it. The two lookups return null and
 * the three form methods leave the form unchanged, so callers must accept a null screen or owner.
 */
using Autodesk.AutoCAD.ApplicationServices;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    internal static class CadUiHelpers
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Screen GetCadScreen()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IWin32Window GetCadOwnerWindow()
        {
            return null;
        }

        /// <summary>
        /// Wraps a raw window handle as an IWin32Window, the type Form.ShowDialog and
        /// MessageBox.Show take as owner; the handle is stored once and returned unchanged.
        /// </summary>
        private sealed class CadOwnerWindow : IWin32Window
        {
            readonly IntPtr _handle;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public CadOwnerWindow(IntPtr handle)
            {
                this._handle = handle;
            }

            public IntPtr Handle
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get

                {
                    return _handle;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ScaleToDisplay(Form f)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RefreshPreferredSizes(Control c)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CenterOnCad(Form f)
        {
        }
    }
}
