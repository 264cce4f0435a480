/*
 * Holds one project's settings as plain get/set properties, with no logic of its own. Every
 * string, list and nested-setting property starts as null, so readers must handle missing values.
 * Most bool flags start as true, and numeric fields start at zero until they are assigned.
 */
using System;
using System.Collections.Generic;

namespace JalraTix.Tool;

internal class ProjectControlDefinition
{
public int SchemaVersion { get; set; } = 0;
public string VpMode { get; set; }
public string TilePattern { get; set; }
public string SuffixStart { get; set; }
public int SheetsPerFile { get; set; } = 0;
public bool CapitalizeAll { get; set; } = true;

    /// <summary>
    /// Stays at default(DateTime) until set. The null-forgiving operator has no effect on this
    /// value type.
    /// </summary>
    public DateTime PublishedUtc { get; set; } = default!;
    public string BackupFolder { get; set; }
    public string BackupConvention { get; set; }
    public string SheetSetPath { get; set; }
    public bool PublishWhenDone { get; set; } = true;
    public string PublishFolder { get; set; }
    public bool PublishInBackground { get; set; } = true;
    public bool CreateIndexPages { get; set; } = true;
    public string IndexNamePattern { get; set; }
    public string IndexSheetName { get; set; }
    public string IndexSheetSuffix { get; set; }
    public string IndexOrientation { get; set; }
    public double IndexViewTwist { get; set; } = 0.0;
    public PcIndexTileLabel IndexTileLabel { get; set; } = default!;
    public string FileNamingConvention { get; set; }
    public string FileNamePattern { get; set; }

    // render-time estimate calibration
    public double AvgSecondsPerSheet { get; set; } = 0.0;
    /// <summary>
    /// Together with AvgSecondsPerSheet, these four averages start at 0.0, so they carry no timing
    /// data until assigned.
    /// </summary>
    public double AvgSecondsPerFile { get; set; } = 0.0;
    public double AvgSecondsPerSheetMarginal { get; set; } = 0.0;
    public double AvgCloseoutSeconds { get; set; } = 0.0;
    /// <summary>
    /// Starts true, like CapitalizeAll and the other flags set to true in this class.
    /// </summary>
    public bool CapitalizeFileNames { get; set; } = true;


/// <summary>
/// This list and the other lists here have no initializer, so they are null rather than empty on a
/// new instance.
/// </summary>
public List<PcKeymap> Keymaps { get; set; }
public List<PcProfileSplitSource> ProfileSplitSources { get; set; }
public PcPageSetup PageSetup { get; set; }

public string PageSetupStamp { get; set; }

public string LabelStamp { get; set; }

public string PaperElementsStamp { get; set; }

public string SupportVpStamp { get; set; }

public List<string> LegendKeptOwn { get; set; }

/// <summary>
/// Starts true. Setting it to false must be done explicitly.
/// </summary>
public bool SameLegendAccepted { get; set; } = true;

public PcVpMax VpMax { get; set; }

public bool PlotVpBorders { get; set; } = true;

public bool PlotKeymapBorders { get; set; } = true;

public string StandardsProfile { get; set; }

public string NorthArrowBlockName { get; set; }
public string ScaleBarBlockName { get; set; }
public string AttributeBlockName { get; set; }
public string NorthArrowMode { get; set; }

public bool KeepOpenWhenSingle { get; set; } = true;


/// <summary>
/// Starts null. Master, Subsets and Regions are each assigned separately, and nothing here links
/// them.
/// </summary>
public MasterTiling Master { get; set; }
public List<PcSubset> Subsets { get; set; }
public List<PcRegion> Regions { get; set; }
public bool RenumberByRegion { get; set; } = true;
public string SectorSource { get; set; }
public string ProfileLabelMode { get; set; }
public string ProfileLabelStations { get; set; }
public string ProfileLabelScaleFormat { get; set; }
public string ProfileLabelConnector { get; set; }
public string ProfileLabelSeparator { get; set; }
public string ProfileLabelTitle { get; set; }

   
public List<PcSectorStart> SectorStarts { get; set; }
public List<PcRegionOverride> RegionOverrides { get; set; }
/// <summary>
/// Name has no initializer or default value, so it is null until set.
/// </summary>
public string Name { get; set; }
public PcFileNaming FileNaming { get; set; }
public PcSharedBuildSettings SharedBuildSettings { get; set; }
}
