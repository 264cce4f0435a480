using JalraTix.Tool;

namespace JalraTix.Tool;

/// <summary>Project identity stamp fields.</summary>
internal sealed class ProjectIdentity
{
    /// <summary>
    /// Every field is text, IsClone and CreatedAt included, so readers must parse them; fields left
    /// unset are null.
    /// </summary>
    public string Guid, DefPath, SourcePath, SourceName, SourceFingerprint,
                  CreatedAt, CreatedBy, IsClone, ClonedFrom;
}

/// <summary>Serializable sheet naming rules.</summary>
internal sealed class SheetNamingSettings
{
    public string Prefix = "";
    public string Separator = "/";
    public string StartNumber = "20000";
    public string SheetName = "";
    public bool Counter;
    public bool IncludeStations;
    public bool StationReplace;
    public bool Reverse;
    public bool CreateOverview = true;
    public string OverviewTitle = "";
}

// Title-block settings: drawing path, layer, xref name and block names.
internal sealed class TitleBlockState
{
    public string TbPath, TbLayer, TbXrefName;
    public string NorthArrowBlockName, ScaleBarBlockName, AttributeBlockName;
    public string NorthArrowMode;
    /// <summary>
    /// Degrees; AutoCAD geometry calls take radians, so convert before passing it on.
    /// </summary>
    public double NorthArrowAngleDeg;
}

/// <summary>Viewport extent limits computed from viewports.</summary>
internal sealed class ViewportLimits
{
    public double MinX, MinY, Width, Height;
    public bool Found;
}
