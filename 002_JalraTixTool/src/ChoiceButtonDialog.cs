/*
 * Keeps a header string, a list of (Title, Help) pairs and a default index, along with a ToolTip,
 * three TableLayoutPanel fields for the root, the button grid and the cancel row, and a float
 * scale factor. SelectedIndex can be read from outside but set only inside the class, and as
 * written it reads 0.
 */
using Autodesk.AutoCAD.ApplicationServices;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>
    /// Modal "pick one of N choices" dialog.
    /// </summary>
    internal class ChoiceButtonDialog : SheetAgentDialogBase
    {
        private int _selectedIndex;

        private readonly string _header;

        private readonly IList<(string Title, string Help)> _options;

        private readonly int _defaultIndex;

        private ToolTip _tip;

        private TableLayoutPanel _root;

        private TableLayoutPanel _btnGrid;

        private TableLayoutPanel _cancelRow;

        private float _scale;

        public int SelectedIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
            }
        }

        /// <summary>
        /// Protected and parameterless, so only derived dialogs can call it; the readonly header,
        /// options and default index keep their default values of null, null and 0.
        /// </summary>
        protected ChoiceButtonDialog() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChoiceButtonDialog(string title, string header, IList<(string Title, string Help)> options, int defaultIndex = 0)
        {
        }

        /// <summary>
        /// A subclass can override this hook to refuse an index, but this base version accepts
        /// every index, including one outside the option list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool AcceptChoice(int index)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void AddHeaderContent(Control block)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildLayout()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected int S(int px)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Button MakeChoiceButton(string title, Size minimum)
        {
            return null;
        }
    }
}
