using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>
    /// A row of three radio buttons choosing a keymap target: A, B or both.
    /// </summary>
    internal sealed class KeymapTargetRow : FlowLayoutPanel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeymapTargetRow(KeymapTarget initial)
        {
        }

        public KeymapTarget Target {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(KeymapTarget);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// These expose the child radio buttons so the owner can wire events or set tab order. The
        /// fields are readonly, so the buttons stay the same instances for the row's lifetime.
        /// </summary>
        public RadioButton RadioA { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
        public RadioButton RadioB { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
        public RadioButton RadioBoth { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

        private readonly RadioButton _radioA;
        private readonly RadioButton _radioB;
        private readonly RadioButton _radioBoth;
    }

    /// <summary>
    /// Where an xref spec's label should come from: chosen automatically, or a text object the
    /// user picks in the drawing.
    /// </summary>
    internal sealed class LabelSourceRows : FlowLayoutPanel
    {
        /// <summary>
        /// autoNote and autoDetail are optional and default to null. allowSelect and initialSelect
        /// are passed separately because being allowed to pick differs from starting with pick
        /// selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LabelSourceRows(string autoText, string selectText, bool initialSelect, bool allowSelect,
                               Control autoNote = null, Control autoDetail = null)
        {
        }

        /// <summary>True when the user chose to pick the label text in the drawing.</summary>
        public bool IsSelect {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public RadioButton AutoRadio { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
        public RadioButton SelectRadio { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
        public Button PickButton { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
        public Control AutoDetail { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Follow()
        {
        }

        /// <summary>
        /// RadioButton raises CheckedChanged when it gains its check and again when it loses it.
        /// One switch of choice therefore runs both this handler and OnSelectCheckedChanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAutoCheckedChanged(object s, System.EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSelectCheckedChanged(object s, System.EventArgs e)
        {
        }

        /// <summary>
        /// Readonly fields can be assigned only in the constructor. The public getters above always
        /// return these same instances.
        /// </summary>
        private readonly RadioButton _autoRadio;
        private readonly RadioButton _selectRadio;
        private readonly Button _pickButton;
        private readonly Control _autoDetail;
    }

    /// <summary>
    /// Collects a batch of external references with their label sources.
    /// </summary>
    internal sealed class BatchXrefsDialog : SheetAgentDialogBase
    {
        /// <summary>
        /// The state passed to the constructor is kept here, and Result reads back from this
        /// object.
        /// </summary>
        private readonly BatchXrefState _state;
        private readonly XrefSpecListPanel _specs;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BatchXrefsDialog(BatchXrefState state, string baseDir, string hostName)
        {
        }

        public BatchXrefState Result {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Collects specs from the list panel into a new list. Changing the returned list does not
        /// change the panel's rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<PcXrefSpec> CollectSpecs()
        {
            return null;
        }
    }
}
