/*
 * Holds sheet-check messages and a snapshot of project status, and turns both into short display
 * strings. SheetError pairs a sheet name, a level and a message, and ToString renders them as one
 * line with an icon and a level word. ProjectStatus is a settable property bag: callers fill in
 * counts, sizes and flags, and the computed properties combine them into text, skipping zero or
 * false parts and joining the rest with ", ". When nothing applies, some texts give an empty
 * string, some null and some a fixed phrase, so callers should check the matching Has* property or
 * handle each of these cases.
 */
using System.Collections.Generic;

namespace JalraTix.Tool
{
    /// <summary>

    /// 图纸检查错误信息

    /// </summary>

    internal class SheetError
    {
        /// <summary>

        /// 图纸名称

        /// </summary>

        public string SheetName { get; set; }

        /// <summary>

        /// 错误级别

        /// </summary>

        public ErrorLevel Level { get; set; }

        /// <summary>

        /// 错误信息

        /// </summary>

        public string Message { get; set; }

        public override string ToString()

        {
            // Values other than Info, Warning and Error fall through to "?" here and to "未知"
            // below, so an unexpected level still renders.
            string icon = Level switch
            {
                ErrorLevel.Info => "ℹ️",
                ErrorLevel.Warning => "⚠️",
                ErrorLevel.Error => "✗",
                _ => "?"
            };

            string levelText = Level switch
            {
                ErrorLevel.Info => "提示",
                ErrorLevel.Warning => "警告",
                ErrorLevel.Error => "错误",
                _ => "未知"
            };

            // Example: Warning, sheet TILE-01, message "x" gives "⚠️ [警告] TILE-01: x". A null
            // SheetName or Message interpolates as empty.
            return $"{icon} [{levelText}] {SheetName}: {Message}";
        }
    }

    /// <summary>

    /// 项目状态信息

    /// </summary>

    internal class ProjectStatus
    {
        /// <summary>

        /// 项目状态

        /// </summary>
        public ProjectState State { get; set; }

        /// <summary>

        /// 图框路径

        /// </summary>
        public string TitleBlockPath { get; set; }

        /// <summary>

        /// 是否有图框

        /// </summary>
        public bool HasTitleBlock => !string.IsNullOrEmpty(TitleBlockPath);

        /// <summary>

        /// 图框文件名

        /// </summary>
        public string TitleBlockFileName => HasTitleBlock
            ? System.IO.Path.GetFileName(TitleBlockPath)
            : null;

        /// <summary>

        /// 是否已定义 VpMax（模型空间最大视口）

        /// </summary>
        public bool HasVpMax { get; set; }

        /// <summary>

        /// VpMax 宽度（mm）

        /// </summary>
        public double VpMaxWidth { get; set; }

        /// <summary>

        /// VpMax 高度（mm）

        /// </summary>
        public double VpMaxHeight { get; set; }

        /// <summary>

        /// VpMax 尺寸显示文本

        /// </summary>
        public string VpMaxDisplay => HasVpMax
            ? $"{VpMaxWidth:N0}mm × {VpMaxHeight:N0}mm"
            : null;

        /// <summary>

        /// 比例尺母数

        /// </summary>
        public int Scale { get; set; }

        /// <summary>

        /// 图幅重叠量（mm）

        /// </summary>
        public double Overlap { get; set; }

        /// <summary>

        /// 图幅总数（排除总览，保留兼容旧代码）

        /// </summary>
        public int TileCount { get; set; }

        /// <summary>

        /// 是否有预览数据

        /// </summary>
        public bool HasPreview => TileCount > 0 || Scale > 0 || Overlap > 0;

        /// <summary>
        /// 预览显示文本

        /// </summary>
        public string PreviewDisplay
        {
            // Example: Scale 500, Overlap 20, TileCount 0 gives "1:500, 重叠20mm". Overlap uses the
            // current culture's default double format. When all three are zero the result is an
            // empty string, which happens exactly when HasPreview is false.
            get
            {
                var parts = new System.Collections.Generic.List<string>();
                if (Scale > 0) parts.Add($"1:{Scale}");
                if (Overlap > 0) parts.Add($"重叠{Overlap}mm");
                if (TileCount > 0) parts.Add($"数据图{TileCount}个");
                return string.Join(", ", parts);
            }
        }

        /// <summary>

        /// 是否有拓扑信息

        /// </summary>
        public bool HasTopology => !string.IsNullOrEmpty(TopologyDisplay);

        /// <summary>

        /// 拓扑信息显示文本

        /// </summary>
        public string TopologyDisplay => null;

        /// <summary>

        /// 图纸数量

        /// </summary>
        public int SheetCount { get; set; }

        /// <summary>

        /// 总览图数量

        /// </summary>
        public int OverviewSheetCount { get; set; }

        /// <summary>

        /// 是否有图纸

        /// </summary>
        public bool HasSheets => SheetCount > 0;

        /// <summary>
        /// 图纸显示文本

        /// </summary>
        public string SheetsDisplay
        {
            // The data count is SheetCount minus OverviewSheetCount; for example, 10 and 1 give
            // "总览图1, 数据图9". With no sheets the result is an empty string.
            get
            {
                var parts = new System.Collections.Generic.List<string>();
                if (OverviewSheetCount > 0)
                    parts.Add($"总览图{OverviewSheetCount}");
                // When the overview count reaches or exceeds SheetCount, the data part is left out
                // rather than shown as zero or a negative number.
                if (SheetCount - OverviewSheetCount > 0)
                    parts.Add($"数据图{SheetCount - OverviewSheetCount}");
                return string.Join(", ", parts);
            }
        }

        /// <summary>

        /// MV布局数量（已创建但未生成图框）

        /// </summary>
        public int MvSheetCount { get; set; }

        /// <summary>

        /// 是否有任何图纸（已布置或已创建MV）

        /// </summary>
        public bool HasAnySheets => SheetCount > 0 || MvSheetCount > 0;

        /// <summary>

        /// 图纸总数显示文本

        /// </summary>
        public string AnySheetsDisplay
        {
            get
            {
                var parts = new System.Collections.Generic.List<string>();
                if (SheetCount > 0)
                    parts.Add($"已布置图纸{SheetCount}个");
                if (MvSheetCount > 0)
                    parts.Add($"MV布局{MvSheetCount}个");
                // Unlike SheetsDisplay, an empty result becomes "无", so this text is never blank.
                // Example: no laid-out sheets and 3 MV layouts gives "MV布局3个".
                return parts.Count > 0 ? string.Join(", ", parts) : "无";
            }
        }

        /// <summary>

        /// 需要更新布局的数据图数量（与JSON不匹配的数据图）

        /// </summary>
        public int ModifiedTileCount { get; set; }

        /// <summary>

        /// JSON中有但图纸空间无对应布局的数据图数量（需要新建）

        /// </summary>
        public int MissingTileCount { get; set; }

        /// <summary>

        /// 新建数据图数量（包括目前没有的所有数据图）

        /// </summary>
        public int NewTileCount { get; set; }

        /// <summary>

        /// 是否有需要同步的内容（修改或新增）

        /// </summary>
        public bool HasChanges => ModifiedTileCount > 0 || MissingTileCount > 0 || NewTileCount > 0;

        /// <summary>

        /// 同步显示文本

        /// 状态3+（已生成图纸）：增量模式，只显示需要修改和新建的数量
        /// 状态2（已创建图纸名）：批量模式，显示总数
        /// </summary>
        public string ChangesDisplay
        {
            get
            {
                var parts = new System.Collections.Generic.List<string>();
                // This compares the enum's numeric values, so every state declared at or after
                // SHEETS_BUILT takes the incremental branch.
                if (State >= ProjectState.SHEETS_BUILT)
                {
                    // Only the modified and new counts are listed here; MissingTileCount counts
                    // toward HasChanges but never appears in this text.
                    if (ModifiedTileCount > 0) parts.Add($"调整图幅{ModifiedTileCount}");
                    if (NewTileCount > 0) parts.Add($"新建图幅{NewTileCount}");
                    // Both branches return a fixed phrase instead of an empty string when nothing
                    // qualifies.
                    if (parts.Count == 0) return "无需要同步的内容";
                }
                else
                {
                    // Before sheets are built, a single combined entry reports SheetCount and
                    // OverviewSheetCount, even when the overview count is 0. The tile change
                    // counts are not consulted in this branch.
                    if (SheetCount > 0) parts.Add($"批量创建数据图{SheetCount}个，总览图{OverviewSheetCount}个");
                    if (parts.Count == 0) return "无需要同步的内容";
                }
                return string.Join(", ", parts);
            }
        }

        /// <summary>

        /// 图框模板中是否已有指北针

        /// </summary>
        public bool HasNorthArrowInTemplate { get; set; }

        /// <summary>

        /// 图框模板中是否已有比例尺

        /// </summary>
        public bool HasScaleBarInTemplate { get; set; }

        /// <summary>

        /// 图框模板中是否已有属性表字段块

        /// </summary>
        public bool HasAttributeBlock { get; set; }

        /// <summary>

        /// 支持块状态显示文本

        /// </summary>
        public string SupportBlocksDisplay
        {
            get
            {
                var parts = new System.Collections.Generic.List<string>();
                if (HasNorthArrowInTemplate) parts.Add("指北针");
                if (HasScaleBarInTemplate) parts.Add("比例尺");
                if (HasAttributeBlock) parts.Add("属性表");
                // Returns null rather than an empty string when no block is present. Example: only
                // the scale bar gives "比例尺".
                return parts.Count > 0 ? string.Join(", ", parts) : null;
            }
        }

        /// <summary>

        /// PDF引用数量

        /// </summary>
        public int PdfReferenceCount { get; set; }

        /// <summary>

        /// 检查消息列表

        /// </summary>
        public List<SheetError> ValidationMessages { get; set; } = new List<SheetError>();

        /// <summary>

        /// 是否有严重错误

        /// </summary>
        public bool HasValidationErrors => ValidationMessages.Exists(m => m.Level == ErrorLevel.Error);

        /// <summary>

        /// 是否有警告

        /// </summary>
        public bool HasValidationWarnings => ValidationMessages.Exists(m => m.Level == ErrorLevel.Warning);

        /// <summary>

        /// 是否有有效消息（包含错误、警告、提示）

        /// </summary>
        public bool HasValidationIssues => ValidationMessages.Count > 0;

        /// <summary>

        /// 下一步提示

        /// </summary>
        public string NextStep => null;
    }
}
