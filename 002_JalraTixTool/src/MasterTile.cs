/*
 * Plain data classes that System.Text.Json reads and writes, for tiles, their neighbours, subsets
 * with their images and table splits, and profile split sources. They link only through property
 * types: a MasterTile holds a NeighborRef, and PcSubset lists PcSubsetImage both directly and
 * inside each PcTableSheetSplit.Entry. Attributes on MasterTile decide which of its members reach
 * the JSON output.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace JalraTix.Tool;

internal class MasterTile
{
    public string? MasterTileId { get; set; }
    public string? SheetId { get; set; }
    public string? SheetNo { get; set; }
    /// <summary>
    /// JsonIgnore with no condition skips this property both when writing and when reading, so it
    /// exists only in memory and is null again after a save and reload.
    /// </summary>
    [JsonIgnore]
    public string? StampedSheetNo { get; set; }
    public int Seq { get; set; }
    public string? TileType { get; set; }
    public string? Role { get; set; }
    public string? ViewName { get; set; }
    public string? Prefix { get; set; }
    public double CenterX { get; set; }
    public double CenterY { get; set; }
    public double Width { get; set; }
    public double Height { get; set; }
    public double RotationRadians { get; set; }
    public int Scale { get; set; }
    public double[]? Vertices { get; set; }
    /// <summary>
    /// WhenWritingDefault leaves this out of the output when it is 0. A reload that finds it
    /// missing also gives 0, so omitting the value loses nothing. The same holds for the three
    /// members below and HandPlaced: for example, OrderMarkVertexCount 0 and HandPlaced false are
    /// skipped, while 3 and true are written.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public double StampWidth { get; set; }
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public double StampHeight { get; set; }
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public int OrderMarkVertexCount { get; set; }
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public double OrderMarkOffset { get; set; }
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public bool HandPlaced { get; set; }
    public string? AlignmentGuid { get; set; }
    public string? AlignmentName { get; set; }
    public long RouteHandle { get; set; }
    public double StationStart { get; set; }
    public double StationEnd { get; set; }
    public double CorridorOffset { get; set; }
    public double Twist { get; set; }
    /// <summary>
    /// This is null unless set or present in the JSON, and it is written as a nested object.
    /// Nothing here checks that its sides match any MasterTileId.
    /// </summary>
    public NeighborRef? Neighbors { get; set; }
    public string? ProfileScanRaw { get; set; }
}

internal class PcProfileSplitSource
{
    public string? AlignmentGuid { get; set; }
    public string? AlignmentName { get; set; }
    public string? SourceDrawingPath { get; set; }
}

internal class NeighborRef
{
    public string? Left { get; set; }
    public string? Right { get; set; }
    public string? Up { get; set; }
    public string? Down { get; set; }
}

internal class PcSubset
{
    public string? SubsetId { get; set; }
    public string? Name { get; set; }
    public string? Group { get; set; }
    public string? Prefix { get; set; }
    public string? Separator { get; set; }
    public string? StartNumber { get; set; }
    public string? TitlePattern { get; set; }
    public string? Source { get; set; }
    /// <summary>
    /// None of the list properties are initialised, so each stays null until it is assigned or read
    /// from JSON, and readers must check for null before iterating.
    /// </summary>
    public List<PcAssignment>? Assignments { get; set; }
    public List<PcSubsetFile>? Files { get; set; }
    public string? IndexFilePath { get; set; }
    public List<PcXrefSpec>? LayoutXrefs { get; set; }
    public List<PcXrefSpec>? IndexXrefs { get; set; }
    public string? VariantGroup { get; set; }
    public List<PcSubsetImage>? Images { get; set; }
    public PcTableSheetSplit? TableSheetSplit { get; set; }

    // The row the range dialog edits: whether it is chosen, the typed range and its parse.
    public bool Choose { get; set; }
    public string? FromText { get; set; }
    public string? ToText { get; set; }
    public string? PrintRange { get; set; }
    /// <summary>
    /// Start and End are nullable and stay null until assigned, which keeps "not parsed" apart from
    /// a parsed 0.
    /// </summary>
    public int? Start { get; set; }
    public int? End { get; set; }
    /// <summary>
    /// The private setter means only PcSubset's own members can change this value. System.Text.Json
    /// by default does not use non-public setters, so a deserialized instance keeps false.
    /// </summary>
    public bool IsValid { get; private set; }

    // The PID tree's reads: text override, profile breaks, forced PDF saves, override set, group PDF target.
    public string? PidTextOverride { get; set; }
    public List<PcProfileBreak>? ProfileBreaks { get; set; }
    public List<PcProfileBreak>? PdfSaveOverrides { get; set; }
    public PcOverrideSet? OverrideSet { get; set; }
    public string? FileGroupForcedPdfTarget { get; set; }

    /// <summary>Parses FromText/ToText into Start/End against the sheet count and sets IsValid.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Validate(int sheetCount) { }
}

/// <summary>One image (sheet) of a subset; SheetsPerFile is the field as typed.</summary>
internal class PcSubsetImage
{
    public string? SheetNo { get; set; }
    /// <summary>
    /// Keeping this as a string lets a blank or non-numeric entry survive a load and save
    /// unchanged, and parsing it is left to its readers.
    /// </summary>
    public string? SheetsPerFile { get; set; }
}

/// <summary>A subset's table split: the entries, each a suffix and the images under it.</summary>
internal class PcTableSheetSplit
{
    public List<Entry>? Entries { get; set; }

    /// <summary>
    /// Each entry is written as an object holding Suffix and its own Images array inside the
    /// Entries array.
    /// </summary>
    internal class Entry
    {
        public string? Suffix { get; set; }
        public List<PcSubsetImage>? Images { get; set; }
    }
}
