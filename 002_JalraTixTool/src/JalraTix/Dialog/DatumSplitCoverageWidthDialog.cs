/*
 * A Windows Forms dialog, built on SheetAgentDialogBase, that takes an available total, a minimum
 * plan paper height, the plan scale, _uf and an alignment name when it is constructed, and exposes
 * a width through CoverageWidth. Its controls are two radio buttons, a text box and two labels,
 * all held in fields.
 */
using System.Drawing;
using System.Windows.Forms;
using JalraTix.Tool;

namespace JalraTix.Dialog
{
    /// <summary>
    /// Asks for the model width of the viewport that holds the datum side of a split sheet.
    /// </summary>
    internal class DatumSplitCoverageWidthDialog : SheetAgentDialogBase
    {
        private double _enteredWidth;
        /// <summary>
        /// These readonly fields can only be assigned in the constructor, so they stay fixed for
        /// the dialog's lifetime.
        /// </summary>
        private readonly double _totalAvailable;
        private readonly double _minPlanPaperH;
        private readonly double _uf;
        private readonly double _halfWidth;
        private readonly int _planScale;
        private readonly bool _halfPossible;
        private RadioButton _radHalf;
        private RadioButton _radSet;
        private TextBox _txtWidth;
        private Label _lblHint;
        private Label _lblError;
        /// <summary>
        /// The private setter means only this class can assign it.
        /// </summary>
        public double CoverageWidth { get; private set; }

        public DatumSplitCoverageWidthDialog(double totalAvailable, double minPlanPaperH,
            int planScale, double uf, string alignmentName)
        {
        }

        private void BuildLayout(string alignmentName)
        {
        }

        private void UpdateHint()
        {
        }

        private void TryAccept()
        {
        }

        private static Label WrapLabel(string text, Font font, Color color, Padding margin)
            => null;

        private static Label Description(string text)
            => null;

        private static RadioButton MakeRadio(string text, bool isChecked)
            => null;

        private static Button MakeButton(string text)
            => null;
    }
}
