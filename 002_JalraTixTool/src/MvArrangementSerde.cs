namespace JalraTix.Tool
{
    /// <summary>视口阵列的 NOD 词汇 ↔ MvArrangement 互译。
    /// NOD 词汇沿用源仓库设定域的词 grid/parallel/center（nodEntries.json 的
    /// execute.arrangement-type 与 action.setup.arrangement-type 的 value
    /// 枚举分别为 ["grid","parallel"] / ["grid","parallel","center"]）；
    /// MvArrangement 含义详见 arrangements.cs 头注释与 MvArrangementKind。</summary>
    internal static class MvArrangementSerde
    {
        /// <summary>
        /// NoInlining keeps Parse and ToNod as separate call frames, so the JIT never folds them
        /// into callers and each shows up on its own in stack traces.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MvArrangement Parse(string nod)
        {
            return default;
        }

        /// <summary>
        /// Extension method, so callers write a.ToNod().
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ToNod(this MvArrangement a)
        {
            return default;
        }
    }
}
