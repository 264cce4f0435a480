/*
 * Holds settings for the sheet index diagram label: position word, text height and style, and the
 * background mask switch, colour and border. Each property has a private field with a matching
 * name, but no accessor reads or writes it. Getters return fixed values and setters discard their
 * input, so the fields keep their type defaults of null, 0.0 or false.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace JalraTix.Tool
{
    /// <summary>
    /// No check in this class applies the Location fallback, the 0–255 colour range or any default
    /// text height.
    /// </summary>
    internal class PcIndexTileLabel
    {
        private string location;

        /// <summary>
        /// textHeight keeps 0.0 because no setter writes it.
        /// </summary>
        private double textHeight;

        private string textStyle;

        /// <summary>
        /// mask and maskUseBg are never assigned, so they stay false while the Mask and MaskUseBg
        /// getters report true.
        /// </summary>
        private bool mask;

        private bool maskUseBg;

        private string maskColor;

        private double maskBorder;

        /// <summary>板简图位置词（用户语汇 paper-coordinates）："左下" | "上"；非法值按"左下"处理。
        /// 兼容键名保持 PcIndexTileLabel（ABI 边界）；"左下" ≡ 设计原语装配索引简图（vp-index）。</summary>
        public string Location
        {
            // Returns null rather than the location field, so Location reads back null even right
            // after a set.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => default;
            // The assigned value is dropped.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }


        /// <summary>「视口简图文字大小」（记录键 vp-index.text-height）：索引简图内文字
        /// （板号 / 图别 / 修订日期）的屏幕显示高度（AutoCAD 单位；与 ModelSpaceDimensioning
        /// 编号文字大小同源的 entMod AcDbText 写法：ScreenSizeEx = 模式Y × 2.0354）。</summary>
        public double TextHeight
        {
            // Yields 0.0 whatever textHeight holds or was set to.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => default;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>「视口简图所用文字样式」（记录键 vp-index.text-style）：样式名；空=继承
        /// 视口简图配置槽的文字样式（与图幅的样式极简修改全局共用槽）。</summary>
        public string TextStyle
        {
            // Yields null here, which under the empty-means-inherit rule reads as inheriting the
            // configured slot's text style.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => default;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>「视口简图底图遮罩」开关（记录键 vp-index.mask）：true 时文字下方叠
        /// 矩形底图（设计域 ScaleMaskFacility / Wipeout 包络，与 ModelSpaceDimensioning 遮罩
        /// 同源同值）；false 不得叠。</summary>
        public bool Mask
        {
            // Constant true: callers always see the mask enabled.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => true;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>遮罩是否使用背景色；false 时改用 MaskColor。</summary>
        public bool MaskUseBg
        {
            // Also constant true, so a caller that follows the false-means-MaskColor rule never
            // reaches MaskColor.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => true;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>MaskUseBg 为 false 时的自定义遮罩色（记录键 vp-index.mask-color）：0–255
        /// ByACI；空或非法 = 默认白（与 mask-use-bg 默认值字面相同，改了 true 它即失效）。</summary>
        public string MaskColor
        {
            // Returns null; maskColor is not consulted.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => default;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>「视口简图底图遮罩四边放大边距」（记录键 vp-index.mask-border，mm，
        /// 默认 1.5）：与 ModelSpaceDimensioning mask-border 同源同值——视图内容缩放的
        /// 包络四边各边向外放大该值。</summary>
        public double MaskBorder
        {
            // Yields 0.0; maskBorder is not read.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => default;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }
    }

}
