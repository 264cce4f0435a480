namespace JalraTix.Tool;

/// <summary>File names and keys of a project control's folder.</summary>
internal static class PcPaths
{
    public const string TakeoffPrefix = "takeoff-";
    public const string TakeoffExtension = ".json";
}

internal static class PcSsmMeasurements
{
    /// <summary>How far, in model units, a measured station may stray and still match.</summary>
    public const double MeasurementTolerance = 0.01;
}
