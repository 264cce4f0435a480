namespace JalraTix.Tool.Mcp;

/// <summary>
/// Plan seam handles live in a closed-vocabulary table. Raw .dwg/.dxf paths
/// are filtered from every tool response.
/// </summary>
internal sealed class McpSeamInfo
{
    /// <summary>
    /// Non-nullable but unset by default: whoever builds the seam must assign it.
    /// </summary>
    public string Id { get; set; } = null!;

    /// <summary>Customer-visible sheet ids; empty means unknown (omitted on the wire).</summary>
    public string SheetBefore { get; set; } = string.Empty;
    public string SheetAfter { get; set; } = string.Empty;

    /// <summary>
    /// Empty ids still print, e.g. SheetBefore "A1" with an empty SheetAfter gives "A1/".
    /// </summary>
    public string Label => $"{SheetBefore}/{SheetAfter}";

    /// <summary>Single band-local station for one-pair seams; NaN for ranges.</summary>
    public double Station { get; set; } = double.NaN;

    public double WindowLo { get; set; }
    public double WindowHi { get; set; }

    /// <summary>Whether this seam also carries a top-level keyline cutter.</summary>
    public bool Pinned { get; set; }

    /// <summary>The window as the solver reads it.</summary>
    public (double Lo, double Hi)? Knife => (WindowLo, WindowHi);

    public double ChainWidth { get; set; }
    public double Edge { get; set; }
    public bool? Closed { get; set; }

    /// <summary>The two sheet slots the seam joins, its offset and the unit of its stations.</summary>
    public McpSeamEnd A { get; set; } = new();
    public McpSeamEnd B { get; set; } = new();
    public double Offset { get; set; }
    public string Unit { get; set; } = string.Empty;
}

/// <summary>
/// Per-mark scan avoids, passed through the filter as open drawing content.
/// Stations are approximate and <c>clearance</c> is advisory only: it ships
/// for report readability and is never a band radius.
/// </summary>
internal sealed class McpAvoidStation
{
    public double Station { get; set; }

    /// <summary>deviation_endpoint, deviation_bend, or revcld.</summary>
    public string Kind { get; set; } = null!;

    /// <summary>
    /// Advisory only; never use it as a band radius.
    /// </summary>
    public double Clearance { get; set; }

    /// <summary>The existing marker's own note text when present,
    /// "DEV ENDPOINT @n" otherwise. Open drawing content.</summary>
    public string Label { get; set; } = string.Empty;

    public string Id => Station.ToString("0.####");

    /// <summary>A stop the caller asks the matchline plan to keep clear of.</summary>
    public string Sheet { get; set; }
    public string Designator { get; set; }
    public double StationChainInches { get; set; }
    public string Why => $"avoid requested at {Sheet}#{Designator}";

    public McpAvoidStation() { }

    public McpAvoidStation(string sheet, string designator, double stationChainInches)
    {
        Sheet = sheet;
        Designator = designator;
        StationChainInches = stationChainInches;
    }
}
