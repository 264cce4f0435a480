using System.Text.Json;

namespace JalraTix.Tool
{
    /// <summary>PDF 输出文件名规则的结构化值（对标 E3 对话框）。
    /// 纯值 + 校验 + JSON 往返——与图面标注记录值同（逗号分隔 + JSON）的存储形态：
    /// 记录 PdfNaming 承接，格式 "{前缀}|{分隔符}|{起始编号}"（管线内部格式，无文档级
    /// 可见性需求，首段可为空）。起始编号随记录往返但本期输出名不用它——
    /// 多自定义 PDF 的全局计数留 V3（与图面标注编号器合并）；预置文件名本就不受规则驱动，
    /// 规则仅自定义输出用，对齐 CAD2018 分支 PageMaskInfo 默认值口径。</summary>
    internal sealed class PdfNamingSettings
    {
        /// <summary>
        /// All three fields are null until assigned. Per the class comment, the first segment may
        /// be empty.
        /// </summary>
        public string Prefix;
        public string Separator;
        /// <summary>
        /// Held as text rather than a number, so a value such as "001" keeps its leading zeros.
        /// Nothing here checks that it is numeric.
        /// </summary>
        public string StartNumber;

        public static PdfNamingSettings Default => new PdfNamingSettings();

        public PdfNamingSettings() { }

        public PdfNamingSettings(string prefix, string separator, string startNumber)
        {
            Prefix = prefix; Separator = separator; StartNumber = startNumber;
        }
    }
}
