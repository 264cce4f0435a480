using System.Collections.Generic;
using System.Text.Json;
using Autodesk.AutoCAD.DatabaseServices;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using AcadDb = Autodesk.AutoCAD.DatabaseServices;
using AcadObjId = Autodesk.AutoCAD.DatabaseServices.ObjectId;
using AcadTx = Autodesk.AutoCAD.DatabaseServices.Transaction;

namespace JalraTix.Tool;

/// <summary>
/// Represents a snapshot of an alignment's state at a point in time.
/// Used to detect if the alignment was rebuilt/modified since last build.
/// </summary>
internal struct AlignmentSnapshot
{
    public string AlignmentGuid;
    public string AlignmentName;
    public double AlignmentLength;
    public double StartStation;
    public double EndStation;
    public string Timestamp;
    /// <summary>
    /// A default instance has Found false, a null TileSamples list and zero lengths, so check Found
    /// before comparing anything else.
    /// </summary>
    public List<AlignmentTileSample> TileSamples;  // Sample points along alignment for comparison
    public bool Found;  // Whether alignment entity was found
}

/// <summary>
/// A sample point on the alignment at a specific station, used to detect changes.
/// </summary>
internal struct AlignmentTileSample
{
    public string TileGuid;
    public double StationStart;
    public double StationEnd;
    /// <summary>
    /// Start, mid and end give three positions per tile, so a bend that moves only the middle of a
    /// tile still shows up in MidX and MidY.
    /// </summary>
    public double StartX, StartY;    // World coordinates of tile start
    public double MidX, MidY;        // World coordinates of tile mid
    public double EndX, EndY;        // World coordinates of tile end
}
