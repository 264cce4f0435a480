using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

/// <summary>The storage dictionary of the named object dictionary, where the global records live.</summary>
internal static class NamedObjects
{
    public static DBDictionary GetOrCreate(Database db, Transaction tr)
        => NodPersistence.GetOrCreateDict(db, tr, Standards.StorageNamespace);
}

/// <summary>Text records written into, or dropped from, a dictionary the caller has open.</summary>
internal static class RXFacts
{
    public static void SetString(DBDictionary dict, Transaction tr, Database db, string key, string value)
        => NodPersistence.WriteValue(dict, tr, key, new TypedValue((int)DxfCode.Text, value ?? ""));

    public static void DropString(DBDictionary dict, Transaction tr, Database db, string key)
    {
        if (dict.Contains(key)) dict.Remove(key);
    }

    /// <summary>This drawing's facility-file tail, or null when it has none.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string FacilityFile(Database db) => null;
}

internal static class ModelSpaceViewportCarriedStore
{
    /// <summary>The model-space RIM viewport carried for a file tail, or ObjectId.Null.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static ObjectId FindViewportByFileSuffix(Database db, Transaction tr, string fileTail) => ObjectId.Null;
}

internal static class SupportVpStamping
{
    public const string StampKey = Standards.StorageNamespace + "_SUP_VP_STAMP";
    public const string StampProbePrefix = "PROBE_";

    /// <summary>The held Support-VP names, in sheet order.</summary>
    public static readonly HeldNames held = new HeldNames();

    /// <summary>Stamps the viewport and returns the stamp, or null when it cannot be stamped.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string Stamp(ObjectId viewport, string probePrefix) => null;

    internal sealed class HeldNames : List<string>
    {
        /// <summary>The value recorded for a held name, taken from the names the verification proved.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string FromControl(string name, List<string> fromControl) => null;
    }
}

internal static class Ordination
{
    internal sealed class Ref
    {
        public string File, Location;
    }
}

internal static class SupportVerification
{
    public static string FilePath { get; set; }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static Ordination.Ref CarryRef(string name) => null;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool Present(string filePath, string file, string location) => false;
}

internal static class CivilContext
{
    public static SupportContext Support { get; } = new SupportContext();

    internal sealed class SupportContext
    {
        /// <summary>Held name → its declared fingerprints, in sheet order.</summary>
        public Dictionary<string, List<string>> HeldNameFingerprints { get; } = new(StringComparer.OrdinalIgnoreCase);
    }
}
