using Autodesk.AutoCAD.ApplicationServices;

namespace JalraTix.Tool
{
    /// <summary>工作流检查的快照：一次性从 AutoCAD 读出来，之后纯逻辑分析。</summary>
    internal sealed class WorkflowStatusSnapshot
    {
        /// <summary>
        /// Null when no project status was read; the derived sheet flags below then report false
        /// rather than throwing.
        /// </summary>
        public ProjectStatus? Status { get; init; }
        public bool IsControlDrawing { get; init; }
        public bool IsProjectControl { get; init; }

        /// <summary>
        /// A null Status makes the lifted comparison false, so a missing status counts as having no
        /// sheets.
        /// </summary>
        public bool HasSheets => Status?.SheetCount > 0;
        /// <summary>
        /// Same test as HasSheets, written out explicitly: the unit system counts as locked once
        /// any sheet exists.
        /// </summary>
        public bool IsUnitSystemLocked => Status != null && Status.SheetCount > 0;

        public bool HasPdfDetailSheets { get; init; }
        public int PdfDetailCount { get; init; }
        public string? PdfPath { get; init; }
        public double PdfPageWidth { get; init; }
        public double PdfPageHeight { get; init; }
        public bool PdfFound { get; init; }
        public int PdfActualTileCount { get; init; }
        public int PdfDetailTileCount { get; init; }

        public bool HasMvSheets { get; init; }
        public int MvSheetCount { get; init; }
        public bool HasMvDictionary { get; init; }
        public string? MvTitleBlock { get; init; }
        public double MvVpWidth { get; init; }
        public double MvVpHeight { get; init; }
        public int MvVpCount { get; init; }
        public int MvTileCount { get; init; }
        public bool TbLayoutExists { get; init; }

        public bool HasMvNorthArrow { get; init; }
        public bool HasMvScaleBar { get; init; }
        public bool HasMvAttributeBlock { get; init; }
        public string? MvTileMode { get; init; }

        public UnitSystem UnitSystem { get; init; }
        public ModelUnit ModelUnit { get; init; }
        public ModelUnit DetectedModelUnit { get; init; }
        public bool ModelUnitOverridden { get; init; }
    }
}
