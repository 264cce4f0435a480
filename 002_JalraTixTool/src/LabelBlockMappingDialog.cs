/*
 * Declares a modal mapping dialog, built on SheetAgentDialogBase, in which the user pairs each
 * attribute tag of a label block with a field choice for a given LabelKind. The caller reads two
 * results once the dialog closes: Action, which says whether the user applied or cancelled, and
 * Elections, which holds one LabelBlockFieldPolicy.Election per tag. A DataGridView lists the
 * (tag, prompt) rows and a nested PreviewPanel can show a LabelBlockPreviewModel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.Json;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using AcRxObject = Autodesk.AutoCAD.Runtime.RXObject;
using AecDb = Autodesk.Aec.DatabaseServices;

namespace JalraTix.Tool
{
internal class LabelBlockMappingDialog : SheetAgentDialogBase
    {
        /// <summary>
        /// Outcome the caller checks before it reads Elections; Cancelled is listed first, so it is
        /// also the enum's default value.
        /// </summary>
        internal enum ActionType
        {
            Cancelled,
            Applied,
        }

        private ActionType _action;
        /// <summary>
        /// Choices keyed by tag string; the dictionary is created with no comparer, so keys match
        /// case-sensitively.
        /// </summary>
        private readonly Dictionary<string, LabelBlockFieldPolicy.Election> _elections;

        public ActionType Action
        {
            get
            {
                return _action;
            }
            // The setter is private, so only the dialog itself decides between Cancelled and
            // Applied.
            private set
            {
                _action = value;
            }
        }

        /// <summary>
        /// Returns the field itself rather than a copy, so whatever the dialog or the caller puts
        /// in the dictionary is visible to the other.
        /// </summary>
        public Dictionary<string, LabelBlockFieldPolicy.Election> Elections => _elections;

        private readonly LabelKind _kind;
        private readonly string _blockName;
        /// <summary>
        /// One entry per attribute: the tag that keys Elections and the prompt text shown beside
        /// it.
        /// </summary>
        private readonly List<(string tag, string prompt)> _rows;
        private readonly LabelBlockPreviewModel _preview;
        private DataGridView _grid;
        private Button _btnOk;
        private PreviewPanel _previewPanel;
        private readonly bool _inlineStations;
        private readonly string _titleSample;
        /// <summary>
        /// Static and readonly, so every instance of the dialog shares this single light-grey
        /// colour.
        /// </summary>
        private static readonly System.Drawing.Color Greyed = System.Drawing.Color.FromArgb(235, 235, 235);

        public LabelBlockMappingDialog()
        {
        }

        public LabelBlockMappingDialog(LabelKind kind, string blockName, List<(string tag, string prompt)> rows,
            LabelBlockPreviewModel preview = null, bool inlineStations = false, string viewFormat = null,
            string titleSample = null)
        {
        }

        private static string KindWord(LabelKind kind)
        {
            return null;
        }

        private void BuildLayout()
        {
        }

        private void SeedRows()
        {
        }

        private LabelBlockFieldPolicy.Election ElectionOf(DataGridViewRow row, string tag)
        {
            return default;
        }

        private string SampleValue(LabelFieldRole role)
        {
            return null;
        }

        private string PreviewTextFor(string tag, string current)
        {
            return null;
        }

        private void StyleRow(DataGridViewRow row)
        {
        }

        private bool Capture()
        {
            return true;
        }

        private void OnApplyClick(object s, EventArgs e)
        {
        }

        private void OnGridCellClick(object s, DataGridViewCellEventArgs e)
        {
        }

        private void OnGridCellValueChanged(object s, DataGridViewCellEventArgs e)
        {
        }

        private void OnHeaderPaint(object s, PaintEventArgs e)
        {
        }

        private void OnGridDirtyStateChanged(object s, EventArgs e)
        {
        }

        private void OnGridMouseWheel(object s, EventArgs e)
        {
        }

        /// <summary>
        /// Nested and sealed, so it is used only inside this dialog as the preview surface.
        /// </summary>
        private sealed class PreviewPanel : Panel
        {
        }
    }
}
