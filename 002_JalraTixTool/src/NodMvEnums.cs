/*
 * Converts the MV and document-setting enums between their stored strings and typed values, and
 * reads typed settings out of a NodDocumentState. The readers that take a NodDocumentState fall
 * back when a key is missing: to the enum's zero member, to Unset, to null, to false, or to a 0 by
 * 0 size. Index label offsets are kept per sheet as two numbers, under keys that end with the
 * sheet id.
 */
using System;

namespace JalraTix.Tool
{
    /// <summary>MV tile mode; the member name is the record value, Custom is written CUSTOM (MvTileModeRecord).</summary>
    internal enum MvTileMode { DUP, SINGLE, SINGLE_1ST, Custom }

    /// <summary>Project-control viewport mode; the member name is the record value (PcVpModeRecord).</summary>
    internal enum PcVpMode { ELEC, MECH, FIRE, FPM, ELSU }

    /// <summary>DUP viewport array base; the member name is the record value (MvDupBasePatternRecord).</summary>
    internal enum MvDupBasePattern { MAIN, TILT, CRISS_CROSS }

    /// <summary>Viewport arrangement; NOD words grid / parallel / center (MvArrangementSerde).</summary>
    internal enum MvArrangement { Grid, Parallel, Center }

    /// <summary>
    /// Read case-insensitively and trimmed by NormalizeModelUnit and written upper-case by
    /// ModelUnitToWire, so " meters " reads as Meters and is written as METERS.
    /// </summary>
    internal enum ModelUnit { Feet, Meters }

    /// <summary>Wire forms of the MV enums, through their record helpers.</summary>
    internal static class NodMvEnums
    {
        /// <summary>
        /// Each pair only forwards to the record helpers, so what an unknown wire string turns into
        /// is decided by their Parse methods.
        /// </summary>
        public static MvTileMode ModeFromWire(string v) => MvTileModeRecord.Parse(v);
        public static string ModeToWire(MvTileMode m) => m.ToRecord();
        public static MvDupBasePattern DupBaseFromWire(string v) => MvDupBasePatternRecord.Parse(v);
        public static string DupBaseToWire(MvDupBasePattern p) => p.ToRecord();
        public static MvArrangement ArrangementFromWire(string v) => MvArrangementSerde.Parse(v);
        public static string ArrangementToWire(MvArrangement a) => a.ToNod();
    }

    internal static class NodProjectControlVpMode
    {
        /// <summary>
        /// A missing key gives default(PcVpMode), which is ELEC, the first member. A stored value
        /// is passed to PcVpModeRecord.Parse unchanged.
        /// </summary>
        public static PcVpMode Effective(NodDocumentState nd)
            => nd.TryGet(NodKeys.ProjectControlVpMode, out string v) ? PcVpModeRecord.Parse(v) : default;

        public static string ToString(PcVpMode mode) => mode.ToRecord();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsProjectControl(PcVpMode mode) => false;
    }

    internal static class NodWorkflowEnum
    {
        /// <summary>The stored mode, or Unset when none or an unknown name is stored.</summary>
        public static WorkflowMode EffectiveWorkflowMode(NodDocumentState nd)
            => nd.TryGet(NodKeys.WorkflowMode, out string v) && Enum.TryParse(v, true, out WorkflowMode m) ? m : WorkflowMode.Unset;

        /// <summary>
        /// Writes the member name, which EffectiveWorkflowMode parses back case-insensitively, so a
        /// value written here reads back as the same mode.
        /// </summary>
        public static string ToString(WorkflowMode mode) => mode.ToString();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsControl(WorkflowMode mode) => false;
    }

    internal static class UnitsAndScale
    {
        /// <summary>
        /// Null, blank or unknown text gives the enum's zero member. Enum.TryParse also accepts
        /// digit strings, so for ModelUnit "1" reads as Meters.
        /// </summary>
        public static UnitSystem NormalizeUnitSystem(string s) => Enum.TryParse(s?.Trim(), true, out UnitSystem u) ? u : default;
        public static string UnitSystemToWire(UnitSystem u) => u.ToString().ToUpperInvariant();
        public static ModelUnit NormalizeModelUnit(string s) => Enum.TryParse(s?.Trim(), true, out ModelUnit u) ? u : default;
        public static string ModelUnitToWire(ModelUnit u) => u.ToString().ToUpperInvariant();
    }

    internal static class SingleVpTilePatternWire
    {
        /// <summary>
        /// Unlike the unit normalizers, text that doesn't parse maps to the explicit Unknown
        /// member, not to the zero member.
        /// </summary>
        public static SingleVpTilePattern From(string v) => Enum.TryParse(v?.Trim(), true, out SingleVpTilePattern p) ? p : SingleVpTilePattern.Unknown;
        public static string ToWire(SingleVpTilePattern p) => p.ToString().ToUpperInvariant();
    }

    internal static class NodMvVpLabel
    {
        /// <summary>
        /// All four return null when the fixed key is absent. Any stored string is returned as it
        /// is.
        /// </summary>
        public static string IdLabel(NodDocumentState nd) => nd.TryGet("MV_VP_LABEL_ID", out string v) ? v : null;
        public static string ScaleLabel(NodDocumentState nd) => nd.TryGet("MV_VP_LABEL_SCALE", out string v) ? v : null;
        public static string NamesLabel(NodDocumentState nd) => nd.TryGet("MV_VP_LABEL_NAMES", out string v) ? v : null;
        public static string NameMap(NodDocumentState nd) => nd.TryGet("MV_VP_LABEL_NAME_MAP", out string v) ? v : null;
    }

    internal static class NodIndexLabelOffset
    {
        public static bool TryRead(NodDocumentState nd, string sheetId, out double along, out double across)
        {
            // The non-short-circuit & makes both lookups run, so both out values are assigned. The
            // result is true only when both are stored. For sheetId "A1" the keys are
            // INDEX_LABEL_ALONG_A1 and INDEX_LABEL_ACROSS_A1.
            return nd.TryGet("INDEX_LABEL_ALONG_" + sheetId, out along) & nd.TryGet("INDEX_LABEL_ACROSS_" + sheetId, out across);
        }

        public static void Save(NodDocumentState nd, string sheetId, double along, double across)
        {
            // Both keys are written, so a later TryRead for the same sheetId finds the pair.
            nd.Set("INDEX_LABEL_ALONG_" + sheetId, along);
            nd.Set("INDEX_LABEL_ACROSS_" + sheetId, across);
        }
    }

    internal static class NodPreviewVpMaxResolver
    {
        /// <summary>The stored preview viewport size, or 0 by 0 when none is stored.</summary>
        public static (double w, double h) Resolve(NodDocumentState nd)
            => nd.TryGet(NodKeys.PrevW, out int w) && nd.TryGet(NodKeys.PrevH, out int h) ? (w, h) : (0, 0);
    }
}
