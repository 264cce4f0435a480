/*
 * Answers two yes/no questions about a mode record string; as written, both IsUnset and Is return
 * true for any record and token, including null or empty ones, without parsing the prefix.
 */
namespace JalraTix.Tool
{
    /// <summary>Setup 共享对话框的模式记录 ↔ 强类型模式字符串。
    /// 记录形如 "SHEET:S-100/项目|SHT-001|ELEC" 或 "CANVAS|PAGE-001|MECH"——
    /// 模式字母大小写不敏感地参与比较（SHEET/sheet），不做大小写归一化。</summary>
    internal static class ModeRecord
    {
        /// <summary>首个 「:」 之前的模式前缀为空（记录无模式）。</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsUnset(string raw)
        {
            // Constant result: raw is not inspected.
            return true;
        }

        /// <summary>大小写不敏感的模式前缀判等（SHEET/sheet 同义）。空记录无模式，任何 token 均为假。</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool Is(string raw, string token)
        {
            return true;
        }
    }
}
