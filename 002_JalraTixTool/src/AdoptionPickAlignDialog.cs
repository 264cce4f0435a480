/*
 * Builds a WinForms dialog for choosing one alignment from a list of lettered alignments, with a
 * title that depends on how many were passed in. The constructor stores the list and the mode and
 * then builds the controls. Each Row ties an alignment to its radio button, and the outcome is
 * exposed through Action and SelectedAlignment, which only the dialog itself can set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.EditorInput;
using WinForms = System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>
    /// Dialog for picking which alignment the Adoption flow uses.
    /// </summary>
    internal class AdoptionPickAlignDialog : SheetAgentDialogBase
    {
        /// <summary>
        /// Cancelled is the first member, so it is also this enum's default value.
        /// </summary>
        public enum ActionType { Cancelled, Applied }

        /// <summary>
        /// Starts as Cancelled, so a caller that reads it before anything in the dialog changes it
        /// sees a cancel.
        /// </summary>
        public ActionType Action { get; private set; } = ActionType.Cancelled;
        /// <summary>
        /// Null until the dialog assigns it.
        /// </summary>
        public AdoptionAlignPickOrchestrator.LetteredAlignment SelectedAlignment { get; private set; }

        private readonly List<AdoptionAlignPickOrchestrator.LetteredAlignment> _alignments;
        private readonly string _mvMode;

        private sealed class Row
        {
            public AdoptionAlignPickOrchestrator.LetteredAlignment Alignment;
            public WinForms.RadioButton Radio;
        }
        /// <summary>
        /// Starts empty, with one Row for each radio button added.
        /// </summary>
        private readonly List<Row> _rows = new();

        /// <summary>
        /// alignments.Count is read before the base constructor runs, so a null list throws there.
        /// With one alignment the title is "Adoption Flow Alignment"; with three it is "Pick an
        /// Alignment (3 detected)".
        /// </summary>
        public AdoptionPickAlignDialog(List<AdoptionAlignPickOrchestrator.LetteredAlignment> alignments,
                                        string mvMode)
            : base(alignments.Count == 1
                ? "Adoption Flow Alignment"
                : $"Pick an Alignment ({alignments.Count} detected)")
        {
            // Stores the caller's list reference, not a copy, so later changes to that list show
            // through here.
            _alignments = alignments;
            _mvMode     = mvMode;
            // Runs after both fields are set, so the layout code can read them.
            BuildLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildLayout()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WinForms.Label MakeHeaderLabel(string text) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnApplyClick(object s, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCancelClick(object s, EventArgs e)
        {
        }
    }
}
