using System;

using System.Collections.Generic;

namespace JalraTix.Tool;

/// <summary>
/// One subset file tracked by the project, with the file facts of its last
/// scan and the tile records read from it.
/// </summary>
internal class SubsetEntry
{
    public string FilePath { get; set; }
    public DateTime LastScannedUtc { get; set; }

    public long FileSize { get; set; }

    public DateTime FileLastWriteUtc { get; set; }

    /// <summary>
    /// No default, so this is null when the key is absent. TileRecordVersion then reads as 0.
    /// </summary>
    public List<SubsetTileRecord> Tiles { get; set; }

	public int TileRecordVersion { get; set; }
}
