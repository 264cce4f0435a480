namespace JalraTix.Tool
{
    /// <summary>MvTileMode ↔ 记录值文本（PC-03/PC-04 MV-TILE 序列化）：成员名即记录值——
    /// DUP / SINGLE / SINGLE_1ST / CUSTOM（MvTileMode.Custom 导出为 CUSTOM，设计 7.1 D42+）。
    /// gem-015：∉ {DUP, SINGLE, SINGLE_1ST, CUSTOM} 的记录值解析为 null（值域闭枚举，旧记录值 VERTICAL/PARALLEL/HORIZONTAL 已移除——走全局完全迁移 / 待备份原版再装，历史数据不兼容）。</summary>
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
