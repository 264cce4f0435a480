/*
 * Declares a sheet-picker dialog built on PaperSpaceElementsSheetsDialog and a sealed preview
 * variant of it, along with a helper that turns sheet names into rows. Cancelled is true for any
 * DialogResult other than OK, so None and Cancel both count as cancelled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DColor = System.Drawing.Color;
using DPoint = System.Drawing.Point;
using DSize = System.Drawing.Size;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool
{
    /// <summary>
    /// Used by MvVpOld (<c>SetMoveVpLabel</c>): lists the sheets to pick a support
    /// viewport sheet from.
    /// </summary>
    internal class SupportVpPickDialog : PaperSpaceElementsSheetsDialog
    {
        public SupportVpPickDialog()
        {
        }

        public SupportVpPickDialog(IList<string> names)
        {
        }

        protected SupportVpPickDialog(IList<string> names, string title, 
                                   string headerText, string extraButton)
        {
        }

        // The command checks <c>Cancelled</c>, then reads <c>PickedName</c>.
        public bool Cancelled => DialogResult != System.Windows.Forms.DialogResult.OK;

        public string PickedName => null;

        private static List<PaperSpaceElementsSheetRow> RowsOf(IList<string> names)
        {

            // A null list yields an empty row list rather than an exception.
            if (names == null) return new List<PaperSpaceElementsSheetRow>();
            // Capacity is preset to the number of names, since exactly one row is added per name.
            var rows = new List<PaperSpaceElementsSheetRow>(names.Count);

            // Rows keep the input order; duplicate names each become their own row.
            for (int i =0; i < names.Count; i++) rows.Add(new PaperSpaceElementsSheetRow(names[i]));
            return rows;
        }
    }

    // Used by MvVp2 (<c>SetPlanViewTitles</c>).
    internal sealed class SupportVpPreviewPickDialog : SupportVpPickDialog
    {
        public SupportVpPreviewPickDialog()
        {
        }

        public SupportVpPreviewPickDialog(IList<string> names)
        {
        }
    }
}
