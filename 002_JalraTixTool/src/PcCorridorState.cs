using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using AcDb = Autodesk.AutoCAD.DatabaseServices;
using AcGe = Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool;

/// <summary>One referenced drawing to attach: path, overlay flag, layer and lock state.</summary>
internal class PcXrefSpec
{
    public string Path { get; set; }
    public bool IsOverlay { get; set; }
    public string Layer { get; set; }
    public bool Locked { get; set; }
    public string Slot { get; set; }
    public string Op { get; set; }
}

/// <summary>Persisted list of referenced drawings for the batch assembler.</summary>
internal class BatchXrefState
{
    /// <summary>
    /// No initializer, so Specs is null until assigned; check it before iterating.
    /// </summary>
    public List<PcXrefSpec> Specs { get; set; }
}
