/*
 * Models plot style entries as a name with display text, declares a reader for plot-style-table
 * byte data, and adds a per-drawing layer that lists style tables, search folders and table
 * styles. DrawingPlotStyles keeps a cache keyed by table name and a gate object, both created once
 * in its static constructor.
 */
using System;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Text;
using System.Collections.Generic;

namespace JalraTix.Tool;

/// <summary>
/// A read-only value pairing a stored style name with its display text, exposed as Name, Display
/// and Stored.
/// </summary>
internal readonly struct PlotStyleName
{
    private readonly string _name;

    private readonly string _display;

    public string Name
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return null;
        }
    }

    public string Display
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return null;
        }
    }

    public string Stored
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return null;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PlotStyleName(string name, string display)
    {
    }
}
internal static class StbFile
{
    /// <summary>
    /// Set once in the static constructor to the ASCII bytes of a fixed marker string, one byte per
    /// character, so 11 bytes.
    /// </summary>
    private static readonly byte[] Codec;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static List<PlotStyleName> ReadStyles(byte[] data)
    {
        while (true)
        {
            return null;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string TryInflate(byte[] data, int start)
    {
        while (true)
        {
            return null;
        }
    }

    /// <summary>
    /// Takes a whole byte pattern as its second argument, matching the shape of the Codec array.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static int IndexOf(byte[] data, byte[] what)
    {
        while (true)
        {
            int i = default(int); ;

            return i;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static StbFile()
    {
        Codec = Encoding.ASCII.GetBytes("pmzlibcodec");
    }
}
internal static class DrawingPlotStyles
{
    private static readonly object _gate;

    /// <summary>
    /// Maps a table key to a pair of a timestamp and that table's style list.
    /// </summary>
    private static readonly Dictionary<string, (DateTime, List<PlotStyleName>)> _cache;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static List<string> SheetTables(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr)
    {
        while (true)
        {
            return null;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static List<string> Folders()
    {
        while (true)
        {
            return null;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static List<PlotStyleName> StylesOf(string tableFile, IEnumerable<string> folders)
    {
        while (true)
        {
            return null;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool TryResolve(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr, string wanted, out string stored)
    {
        stored = null;
        return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool EnsureInDrawing(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr, string stored)
    {
        return true;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    static DrawingPlotStyles()
    {
        _gate = new object();
        // OrdinalIgnoreCase makes keys differing only in letter case share one entry; for example,
        // "A.stb" and "a.STB" map to the same slot.
        _cache = new Dictionary<string, (DateTime, List<PlotStyleName>)>(StringComparer.OrdinalIgnoreCase);
    }
}
