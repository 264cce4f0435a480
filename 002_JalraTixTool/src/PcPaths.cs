namespace JalraTix.Tool;

/// <summary>File names and keys of a project control's folder.</summary>
internal static class PcPaths
{
    public const string TakeoffPrefix = "takeoff-";
    public const string TakeoffExtension = ".json";

    /// <summary>The imports.csv key of a sheet number under a suffix.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static string ChainKey(string sheetNo, string suffix) => null;

    /// <summary>Sheets a file holds when the table split is on.</summary>
    internal static int DefaultSheetSplitLimit
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => 0;
    }

    // Opt-in flag files in a discipline's folder.
    internal static string FitRecutOnlyFlag
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => null;
    }

    internal static string SelectiveApplyOnlyFlag
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => null;
    }

    internal static string ViewInitFromXmlOnlyFlag
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => null;
    }
}

internal static class PcSsmMeasurements
{
    /// <summary>How far, in model units, a measured station may stray and still match.</summary>
    public const double MeasurementTolerance = 0.01;
}
