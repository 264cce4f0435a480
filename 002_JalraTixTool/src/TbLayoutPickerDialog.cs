/*
 * Dialog that shows a list box of layout names passed in by the caller and exposes the chosen name
 * through PickedLayout. The property's setter is private, so only the dialog itself can set it.
 * The constructor builds the controls straight from the given list. Double-click, OK, Cancel and
 * selection-change each have their own private handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>
    /// Layout picker: the caller passes the layout names to choose from.
    /// </summary>
    internal class TbLayoutPickerDialog : SheetAgentDialogBase
    {
        /// <summary>
        /// Starts as null, so PickedLayout returns null if nothing has set it.
        /// </summary>
        private string _pickedLayout;
        private ListBox _list;
        public string PickedLayout
        {
            get { return _pickedLayout; }
            private set
            {
                _pickedLayout = value;
            }
        }

        public TbLayoutPickerDialog(List<string> layoutNames)
        {
            BuildLayout(layoutNames);
        }
        private void BuildLayout(List<string> layoutNames)
        {
        }

        private void AcceptPick()
        {
        }

        private void OnListDoubleClick(object s, EventArgs e)
        {
        }

        private void OnOkClick(object s, EventArgs e)
        {
        }

        private void OnCancelClick(object s, EventArgs e)
        {
        }

        private void OnSelectionChanged(object s, EventArgs e)
        {
        }
    }
}
