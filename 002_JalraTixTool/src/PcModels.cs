using System;

namespace JalraTix.Tool;

// One split drawing (XREF) becomes one or more sheets.
internal class PcSubsetFile
{
    // Host row index of the file.
    public int FileIndex { get; set; }
    public string FilePath { get; set; }
    // Fingerprint recorded when the sheets were built.
    public string BuiltFingerprint { get; set; }
    // Host names of the member xrefs.
    public string MemberIds { get; set; }
    /// <summary>
    /// Null means no build time is recorded.
    /// </summary>
    public DateTime? BuiltUtc { get; set; }
    // Paper sheets this file's build produced.
    public int SheetCount { get; set; }
}

// One (file, region) occurrence -> one sheet.
internal class PcAssignment
{
    public string SheetId { get; set; }
    public string SheetNo { get; set; }
    public string SheetTitle { get; set; }
    /// <summary>
    /// Links the sheet to the PcSubsetFile with the same FileIndex; RegionIndex picks the
    /// occurrence within it.
    /// </summary>
    public int FileIndex { get; set; }
    public int RegionIndex { get; set; }
    public string IndexEntry { get; set; }
    public string ViewDir { get; set; }
    public string Model { get; set; }
}
