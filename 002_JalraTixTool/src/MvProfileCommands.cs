namespace JalraTix.Tool
{
    internal static class MvProfileCommands
    {
        /// <summary>
        /// The view designation on the given sheet (0-based): LETTER gives A, B, … Z, AA, …; NUMBER gives
        /// 1, 2, …. REPEATED starts every sheet at the first designation; INCREMENTAL counts on.
        /// </summary>
        internal static string ComputeViewDesignation(string format, string mode, int sheetIndex)
        {
            int n = mode == "REPEATED" ? 0 : sheetIndex;
            if (format != "LETTER") return (n + 1).ToString();
            string letters = "";
            for (n++; n > 0; n = (n - 1) / 26) letters = (char)('A' + (n - 1) % 26) + letters;
            return letters;
        }
    }
}
