/*
 * Defines a custom-painted WinForms Panel (it overrides OnPaint) and a dialog derived from
 * SheetAgentDialogBase. The dialog's results are read through properties with a public getter and
 * a private setter. The panel's second constructor maps a station format onto IsInline and copies
 * in a station range and scale text, and Highlight routes through IsSelected. The dialog keeps
 * readonly fields set at construction next to mutable fields for the current choice, holds its
 * TextBox, RadioButton and CheckBox controls as fields, and nests three enums with explicit int
 * values.
 */
using System;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>
    /// Sealed, so its OnPaint override cannot be overridden again by a further subclass.
    /// </summary>
    internal sealed class VpLabelCartoonPanel : Panel
    {
        private bool _isInline;
        private bool _includeStations;
        private bool _isSelected;
        private string _callout = "";
        /// <summary>
        /// Field initializers run before any constructor body, so this literal is in place when
        /// only the parameterless constructor runs. The three-argument constructor replaces it
        /// through StationRange.
        /// </summary>
        private string _stationRange = "A.01-A.11";
        private string _scaleText = "";

        public bool IsInline
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return true; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public bool IncludeStations
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return true; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public bool IsSelected
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return true; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string Callout
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string StationRange
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string ScaleText
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string Caption
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VpLabelCartoonPanel() { }

        /// <summary>
        /// Chains to the parameterless constructor, so that constructor's setup runs before these
        /// three assignments. IsInline becomes true only when format is Inline, and every other
        /// value gives false. The format type is the enum on MvVpLabelDialog, not the
        /// StationFormatChoice nested in VpLabelDialog below, so a VpLabelDialog value cannot be
        /// passed here without conversion.
        /// </summary>
        public VpLabelCartoonPanel(MvVpLabelDialog.StationFormatChoice format, string stationRange, string scaleText) : this()
        {
            IsInline = format == MvVpLabelDialog.StationFormatChoice.Inline; StationRange = stationRange; ScaleText = scaleText;
        }

        /// <summary>
        /// Passes the flag straight to the IsSelected setter, so Highlight(true) has the same
        /// effect as IsSelected = true.
        /// </summary>
        public void Highlight(bool on) => IsSelected = on;

        /// <summary>
        /// Overrides Panel.OnPaint, which WinForms calls whenever the control needs repainting, for
        /// example after Invalidate.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e) { }
    }

    /// <summary>
    /// Its outcome properties have private setters, so only code inside the dialog can assign
    /// Action, Source, Callout, IncludeStations and StationFormat.
    /// </summary>
    internal class VpLabelDialog : SheetAgentDialogBase
    {
        private ActionType _action;
        private LabelSource _source;
        private string _callout;
        private bool _includeStations;
        private StationFormatChoice _stationFormat;
        /// <summary>
        /// These are readonly, so they are assigned only in a constructor or an initializer and
        /// cannot change afterwards. The non-readonly fields above can keep changing while the
        /// dialog is in use.
        /// </summary>
        private readonly string _initialCallout;
        private readonly LabelSource _initialSource;
        private readonly bool _initialInclude;
        private readonly StationFormatChoice _initialFormat;
        private readonly string _exampleStationRange;
        private TextBox _txtCallout;
        private RadioButton _radSelect;
        /// <summary>
        /// Readonly, so fixed once the dialog is constructed. The constructor parameters with the
        /// same names default to true when omitted.
        /// </summary>
        private readonly bool _allowSelect;
        private readonly bool _allowStations;
        /// <summary>
        /// Readonly strings. The constructor's title and header parameters default to null when not
        /// passed.
        /// </summary>
        private readonly string _title;
        private readonly string _header;
        private CheckBox _chkStations;
        private RadioButton _radStacked;
        private RadioButton _radInline;
        private VpLabelCartoonPanel _stackedCartoonPanel;
        private VpLabelCartoonPanel _inlineCartoonPanel;

        /// <summary>
        /// Public read, private write, so code outside the dialog can inspect the outcome but
        /// cannot change it.
        /// </summary>
        public ActionType Action
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return default(ActionType); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { }
        }

        public LabelSource Source
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return default(LabelSource); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { }
        }

        public string Callout
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { }
        }

        public bool IncludeStations
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return true; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { }
        }

        public StationFormatChoice StationFormat
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return default(StationFormatChoice); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { }
        }

        // ---------------- Construction ----------------

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VpLabelDialog(string currentCallout, LabelSource currentSource,
                             bool currentIncludeStations, StationFormatChoice currentStationFormat,
                             string exampleStationRange, bool allowSelect = true, bool allowStations = true,
                             string title = null, string header = null) { }

        // ---------------- Layout ----------------

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildLayout() { }

        /// <summary>
        /// Declared to return the base Control type, so callers need a cast to reach any member
        /// specific to a subclass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Control BuildCartoonPanel() { return null; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdatePreview() { }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateStationControls() { }

        /// <summary>
        /// Returns true on every call, so a caller branching on its result always takes the true
        /// path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CaptureFields() { return true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Label MakeFieldLabel(string text) { return null; }

        /// <summary>
        /// bold is optional and is false unless the caller passes true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Button MakeBtn(string text, DialogResult result, bool bold = false) { return null; }

        /// <summary>
        /// The explicit values make Cancelled the default: default(ActionType), an unassigned field
        /// such as _action, and a cast of 0 all read as Cancelled.
        /// </summary>
        internal enum ActionType
        {
            Cancelled = 0,
            Applied = 1,
            PickRequested = 2,
        }

        /// <summary>
        /// Auto is 0, so default(LabelSource) and a _source field not yet assigned both read as
        /// Auto.
        /// </summary>
        internal enum LabelSource
        {
            Auto = 0,
            Select = 1,
        }

        /// <summary>
        /// Stacked is 0 and so is the default value. VpLabelCartoonPanel's constructor sets
        /// IsInline only for the Inline choice of MvVpLabelDialog's enum.
        /// </summary>
        internal enum StationFormatChoice
        {
            Stacked = 0,
            Inline = 1,
        }
    }
}
