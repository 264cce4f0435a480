namespace JalraTix.i18n
{
    /// <summary>
    /// The dialog texts by key. A key reads as itself.
    /// </summary>
    internal static class T
    {
        public static string Lit(string key) => key;

        public static string Fmt(this string format, params object[] args) => string.Format(format, args);
    }
}
