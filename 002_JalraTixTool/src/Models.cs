/*
 * Plain mutable data holders for a project's identity, its sheet naming rules, its title-block
 * settings and its viewport limits, with no behaviour beyond construction. Every field is public
 * and writable. Each constructor that takes arguments fills just some of the fields, and the rest
 * keep their initializers or their type defaults: null strings, zero numbers and false flags.
 */
using JalraTix.Tool;

namespace JalraTix.Tool;

/// <summary>Project identity stamp fields.</summary>
internal sealed class ProjectIdentity
{
    public string Guid, DefPath, SourcePath, SourceName, SourceFingerprint,
                  CreatedAt, CreatedBy, IsClone, ClonedFrom;

    /// <summary>
    /// SourcePath, SourceFingerprint, IsClone and ClonedFrom are not set here and stay null until
    /// assigned; IsClone is held as a string, not a flag.
    /// </summary>
    public ProjectIdentity(string guid, string defPath, string sourceName, string createdAt, string createdBy)
    {
        Guid = guid; DefPath = defPath; SourceName = sourceName; CreatedAt = createdAt; CreatedBy = createdBy;
    }
}

/// <summary>Serializable sheet naming rules.</summary>
internal sealed class SheetNamingSettings
{
    public string Prefix = "";
    public string Separator = "/";
    /// <summary>
    /// The starting number is stored as text; nothing here parses or range-checks it.
    /// </summary>
    public string StartNumber = "20000";
    public string SheetName = "";
    public bool Counter;
    public bool IncludeStations;
    public bool StationReplace;
    public bool Reverse;
    public bool CreateOverview = true;
    public string OverviewTitle = "";

    /// <summary>
    /// Builds a fresh instance on every access, so changes to a returned object never leak into
    /// later defaults.
    /// </summary>
    public static SheetNamingSettings Default => new SheetNamingSettings();

    public SheetNamingSettings() { }

    /// <summary>
    /// Fields not passed in keep their initializers, so CreateOverview stays true and OverviewTitle
    /// stays empty.
    /// </summary>
    public SheetNamingSettings(string prefix, string separator, string startNumber, bool counter, string sheetName)
    {
        Prefix = prefix; Separator = separator; StartNumber = startNumber; Counter = counter; SheetName = sheetName;
    }
}

// Title-block settings: drawing path, layer, xref name and block names.
internal sealed class TitleBlockState
{
    public string TbPath, TbLayer, TbXrefName;
    public string NorthArrowBlockName, ScaleBarBlockName, AttributeBlockName;
    public string NorthArrowMode;
    public double NorthArrowAngleDeg;

    /// <summary>Sheet number, project name, version and date of the source block, then of its partner.</summary>
    public string SheetNumber, ProjectName, Version, Date;
    public string PartnerSheetNumber, PartnerProjectName, PartnerVersion, PartnerDate;

    /// <summary>
    /// The xref path, layer, block names and north-arrow settings are not set here and stay null or
    /// zero.
    /// </summary>
    public TitleBlockState(string sheetNumber, string projectName, string version, string date,
        string partnerSheetNumber, string partnerProjectName, string partnerVersion, string partnerDate)
    {
        SheetNumber = sheetNumber; ProjectName = projectName; Version = version; Date = date;
        PartnerSheetNumber = partnerSheetNumber; PartnerProjectName = partnerProjectName;
        PartnerVersion = partnerVersion; PartnerDate = partnerDate;
    }
}

/// <summary>Viewport extent limits computed from viewports.</summary>
internal sealed class ViewportLimits
{
    public double MinX, MinY, Width, Height;
    public bool Found;

    /// <summary>Stored viewport limits: maximum viewport size in mm, scale reference and grid size per sheet.</summary>
    public int MaxWidthMm, MaxHeightMm, ScaleReference, MvGridMaxSizePerSheet;

    /// <summary>
    /// Each access returns a new instance with all limits at zero and Found false.
    /// </summary>
    public static ViewportLimits Default => new ViewportLimits();

    public ViewportLimits() { }

    /// <summary>
    /// Sets only the stored limits; MinX, MinY, Width and Height stay zero and Found stays false.
    /// </summary>
    public ViewportLimits(int maxWidthMm, int maxHeightMm, int scaleReference, int mvGridMaxSizePerSheet)
    {
        MaxWidthMm = maxWidthMm; MaxHeightMm = maxHeightMm; ScaleReference = scaleReference;
        MvGridMaxSizePerSheet = mvGridMaxSizePerSheet;
    }
}
