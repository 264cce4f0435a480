namespace JalraTix.Tool
{
    /// <summary>PcVpMode ↔ 记录值文本，成员名 = 记录值：
    /// ELEC / MECH / FIRE / FPM / ELSU。ELSU = 一级系统图专属的
    /// 强电系统图视口（SBAD_VIEW_ELSU，L_ELSU 电力绝缘层组 + SB_EL_MAIN_LAYER），
    /// 与 ELEC 共用 AECC_VIEW_ELEC 中间件视口 + booFalse（实测证实 false 合法）。
    /// ∉ {ELEC, MECH, FIRE, FPM, ELSU} 的记录值解析为默认 ELEC（向后兼容：未知值落默认）。</summary>
    internal static class PcVpModeRecord
    {
        /// <summary>
        /// NoInlining keeps Parse and ToRecord as separate call frames that the JIT does not
        /// inline.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PcVpMode Parse(string raw)
        {
            return default;
        }

        /// <summary>
        /// Extension method, so callers write mode.ToRecord().
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ToRecord(this PcVpMode mode)
        {
            return default;
        }
    }
}
