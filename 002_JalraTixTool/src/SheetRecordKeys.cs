namespace JalraTix.Tool;

internal static class ProfKeys
{
    public static string PcTwinCoverageKey(string sheetId) => Standards.StorageNamespace + "_PC_TWIN_COVERAGE_RAW_" + sheetId;
}

internal static class SheetProfileEvidence
{
    /// <summary>The object that owns a sheet's evidence records, or null when the sheet is not found.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static object SheetOwnerOrNull(string sheetId) => null;
}

internal static class StationValues
{
    /// <summary>False for NaN and the infinities, which stand for an unknown station.</summary>
    public static bool IsKnown(this double value) => !double.IsNaN(value) && !double.IsInfinity(value);
}

/// <summary>Record names of the sheet-core records (SheetCoreStore).</summary>
internal static class SheetCore
{
    public const string RECORD_PLAN = RecordNames.Plan;
    public const string RECORD_MV = RecordNames.Mv;
}
