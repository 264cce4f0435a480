/*
 * Converts between MvDupBasePattern and record text without reading either input: Parse yields the
 * enum's default member and ToRecord yields null.
 */
namespace JalraTix.Tool
{
    /// <summary>MvDupBasePattern ↔ 记录值文本（DUP 视口阵列记录）。
    /// 成员名即记录值：MAIN / TILT / CRISS_CROSS（与 MvTileModeRecord 风格一致）。</summary>
    internal static class MvDupBasePatternRecord
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MvDupBasePattern Parse(string raw)
        {
            // Any raw, even null, gives default(MvDupBasePattern).
            return default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ToRecord(this MvDupBasePattern pattern)
        {
            // default(string) is null.
            return default;
        }
    }
}
