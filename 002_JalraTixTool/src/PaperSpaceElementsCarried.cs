using System.Collections.Generic;
using System.Text.Json;

namespace JalraTix.Tool
{
    #region 副本仅携带元素（图纸集 PaperSpace Elements Carried）

    /// <summary>「图面选取」记录值的一个板：句柄 + 可读标签（句柄不可读，标签仅用于直观复验）。
    /// 句柄 16 位稳定十六进制（同 @ID 机制 BlockReferenceIdentity）；标签来自 TileNames 解析结果。</summary>
    internal sealed class PaperSpaceElementEntry
    {
        /// <summary>
        /// Public field that stays null until assigned. Readers must allow for a missing id.
        /// </summary>
        public string Id;
        /// <summary>
        /// Public field that stays null until assigned, like Id.
        /// </summary>
        public string Handle;
    }

    /// <summary>图纸集记录「image-sheet-pickup」的记录值结构（单记录）：
    /// 选取的图纸板（句柄 + 标签）+ 穿透候选的排除列表 = 这次选取实际要携带的板。
    /// 序列化为一行 JSON；
    /// <see cref="Election"/> 为派生视图（随板清单刷新重选），不进记录。</summary>
    internal sealed class PaperSpaceElementsRecord
    {
        /// <summary>选取的图纸板（拾取顺序即副本放置顺序）。</summary>
        public List<PaperSpaceElementEntry> Entries = new List<PaperSpaceElementEntry>();

        /// <summary>
        /// Null until the policy first elects (PaperSpaceElementsPolicy assigns it).
        /// </summary>
        public SheetElection Election;

        /// <summary>穿透点选显式排除的板 Id（旧图纸集跨越的未选板，过滤不会剔除它们）。</summary>
        public HashSet<string> ExcludedSheetIds
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => default;
        }

        /// <summary>是否携带图框（装饰结构，叠加在范围之内）。</summary>
        public bool CoverIncluded
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => true;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>记录是否已创建（区分「key 不存在」与「解析归空」）。</summary>
        public bool Exists;

        /// <summary>The object the record is written on (its owner); ObjectId.Null for the global record.</summary>
        public Autodesk.AutoCAD.DatabaseServices.ObjectId WrittenOn;

        /// <summary>Election 是否存在（创建 key 的判据）。</summary>
        public bool HasElements
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string Serialize()
        {
            return default;
        }

        /// <summary>解析记录文本；无效/缺失时为空记录（Exists=false）——由调用方据此决定是否归零。</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PaperSpaceElementsRecord Parse(string stored)
        {
            return default;
        }
    }

    /// <summary>图纸集记录「Carried」的记录值结构（单记录）：定额放置实体的指纹库
    /// （Handle -> 内容指纹）+ 当前目标的放置戳记（"C" 复合目标 / "L" 当前选取）。
    /// 序列化为一行 JSON。</summary>
    internal sealed class PaperElementsCarried
    {
        /// <summary>
        /// Null until set, so a fresh instance carries no stamp.
        /// </summary>
        public string Stamp;
        /// <summary>
        /// The reference is readonly and never null, but entries can still be added and removed.
        /// The default comparer is ordinal and case-sensitive, so handle keys that differ only in
        /// letter case are separate entries.
        /// </summary>
        public readonly Dictionary<string, string> Fingerprints = new Dictionary<string, string>();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string Serialize()
        {
            return default;
        }

        /// <summary>解析记录文本；无效/缺失时为空记录——由调用方据此决重放蓝图。</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PaperElementsCarried Parse(string stored)
        {
            return default;
        }
    }

    #endregion
}
