/*
 * Defines the data shape of a split-profile manifest. One manifest holds a list of AlignmentSplit
 * entries, and each entry holds per-sheet DatumSheetWindow records. Seam, datum and user-datum
 * lists appear at both the alignment level and the sheet-window level. Every public property has a
 * getter that returns a constant (0, null, default or true) and a setter that discards its value.
 * As a result, no private backing field is read or written through these accessors, and an
 * assigned value cannot be read back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Top-level record: a version, creation and last-update times, the source drawing path, a
    /// linked layout path and the list of alignment entries.
    /// </summary>
    internal class SplitProfileManifest
    {
        private int Version_field;
        private DateTime CreatedAt_field;
        private DateTime LastUpdatedAt_field;
        private string SourceDrawingPath_field;
        private string LinkedLayoutPath_field;
        private List<AlignmentSplit> AlignmentEntries_field;
        /// <summary>
        /// Version reads 0 whatever was assigned, so a check such as Version &gt;= 1 is false.
        /// </summary>
        public int Version { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        /// <summary>
        /// CreatedAt and LastUpdatedAt both read default(DateTime), which is DateTime.MinValue, so
        /// comparing the two finds them equal.
        /// </summary>
        public DateTime CreatedAt { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(DateTime); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public DateTime LastUpdatedAt { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(DateTime); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public string SourceDrawingPath { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public string LinkedLayoutPath { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        /// <summary>
        /// AlignmentEntries returns null, so a foreach over it throws NullReferenceException unless
        /// it is checked first.
        /// </summary>
        public List<AlignmentSplit> AlignmentEntries { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
    }

    /// <summary>
    /// Per-alignment settings: guid and name, the source Pv handle and name, an anchor point with a
    /// row gap, a coverage fingerprint, split entries, layout, kind and scale, optimized paper
    /// heights, seam and datum lists, per-sheet windows, and style facts.
    /// </summary>
    internal class AlignmentSplit
    {
        private string AlignmentGuid_field;
        private string AlignmentName_field;
        private string SourcePvHandle_field;
        private string SourcePvName_field;
        private double AnchorX_field;
        private double AnchorY_field;
        private double RowGap_field;
        private string CoverageFingerprint_field;
        private List<SplitEntry> Splits_field;

        private string LayoutPath_field;          // 布局名
        private string Kind_field;
        private int Scale_field;                  // 比例分母
        private double OptimizedProfilePaperH_field;
        private double OptimizedPlanPaperH_field;

        private bool NoSeams_field;
        private double SegmentSpan_field;
        private List<double> Seams_field;
        private List<double> Datums_field;

        public string AlignmentGuid { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public string AlignmentName { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public string SourcePvHandle { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public string SourcePvName { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        /// <summary>
        /// AnchorX and AnchorY both read 0, which places the anchor at (0, 0) whatever was set.
        /// </summary>
        public double AnchorX { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public double AnchorY { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public double RowGap { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public string CoverageFingerprint { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public List<SplitEntry> Splits { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public string LayoutPath { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public string Kind { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        /// <summary>
        /// Scale, the scale denominator, reads 0. Integer division by it, for example 1000 / Scale,
        /// throws DivideByZeroException, and double division gives infinity.
        /// </summary>
        public int Scale { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        /// <summary>
        /// Both optimized paper heights read 0, whatever was assigned.
        /// </summary>
        public double OptimizedProfilePaperH { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public double OptimizedPlanPaperH { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        /// <summary>
        /// NoSeams reads true even when a Seams list has been assigned, and Seams itself reads
        /// null.
        /// </summary>
        public bool NoSeams { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        /// <summary>
        /// SegmentSpan reads 0, so a span count such as total length / SegmentSpan computed in
        /// double becomes infinity.
        /// </summary>
        public double SegmentSpan { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public List<double> Seams { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public List<double> Datums { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        /// <summary>
        /// UserDatums holds nullable doubles, so a position can carry no user value (null) where
        /// Datums always has a number. The list itself reads null.
        /// </summary>
        private List<double?> UserDatums_field;
        public List<double?> UserDatums { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        private List<DatumSheetWindow> SheetWindows_field;
        /// <summary>
        /// SheetWindows returns null, so a loop over the windows needs a null check.
        /// </summary>
        public List<DatumSheetWindow> SheetWindows { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        private string StyleFacts_field;
        private bool RebuiltFromViews_field;
        public string StyleFacts { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        /// <summary>
        /// RebuiltFromViews reads true regardless of the value set, and StyleFacts reads null.
        /// </summary>
        public bool RebuiltFromViews { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
    }

    /// <summary>单张图纸的窗口规格（窗口范围、图块范围、拼接缝与基准）。</summary>
    internal class DatumSheetWindow
    {
        private string SheetId_field;
        private string SheetNo_field;
        /// <summary>
        /// Window bounds and tile bounds are stored as two separate start/end pairs.
        /// </summary>
        private double WindowStart_field;
        private double WindowEnd_field;
        private double TileStart_field;
        private double TileEnd_field;
        private List<double> Seams_field;
        private List<double> Datums_field;
        private List<double?> UserDatums_field;

        /// <summary>
        /// SheetId and SheetNo both read null, so a lookup keyed on either finds no distinct sheet.
        /// </summary>
        public string SheetId { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public string SheetNo { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        /// <summary>
        /// All four bounds read 0, so any length computed as end minus start is 0, for example
        /// WindowEnd − WindowStart = 0 − 0 = 0.
        /// </summary>
        public double WindowStart { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public double WindowEnd { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public double TileStart { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public double TileEnd { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        /// <summary>
        /// The per-sheet Seams and Datums lists read null, as at the alignment level.
        /// </summary>
        public List<double> Seams { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public List<double> Datums { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        /// <summary>
        /// The per-sheet UserDatums allows null entries, like the alignment-level list, and itself
        /// reads null.
        /// </summary>
        public List<double?> UserDatums { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
    }
}
