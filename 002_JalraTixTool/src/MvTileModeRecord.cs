namespace JalraTix.Tool
{
    /// <summary>MvTileMode ↔ 记录值文本（MV-TILE 序列化）：成员名即记录值——
    /// DUP / SINGLE / SINGLE_1ST / CUSTOM（MvTileMode.Custom 导出为 CUSTOM）。
    /// ∉ {DUP, SINGLE, SINGLE_1ST, CUSTOM} 的记录值解析为 null（值域闭枚举，旧记录值 VERTICAL/PARALLEL/HORIZONTAL 已移除——走全局完全迁移 / 待备份原版再装，历史数据不兼容）。</summary>
    internal static class MvTileModeRecord
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining Parse and ToRecord into their callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MvTileMode Parse(string raw)
        {
            return default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ToRecord(this MvTileMode mode)
        {
            return null;
        }
    }
}
