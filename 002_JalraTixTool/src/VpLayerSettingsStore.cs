/*
 * Get and save pairs for viewport layer profiles, each taking a Database and Transaction. No
 * member touches either argument: getters return null, and setters, SaveProfiles and
 * EnsureDefaults have empty bodies. A value written by SetAssignedProfile or SaveProfiles is
 * therefore not seen by a later get or load.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool {

internal static class VpLayerSettingsStore {
    /// <summary>
    /// Returns null for every database.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetAssignedProfile (Database db, Transaction tr) => null;
    /// <summary>
    /// Empty body: profileName, including null, is discarded.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void SetAssignedProfile (Database db, Transaction tr, string profileName) { }

    /// <summary>
    /// Returns null rather than an empty list.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static List<VpLayerSettings> LoadProfiles (Database db, Transaction tr) => null;
    /// <summary>
    /// Empty body; the profiles list is not read or changed.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void SaveProfiles (Database db, Transaction tr, List<VpLayerSettings> profiles) { }

    /// <summary>
    /// Returns null for any profileName, even one passed to SaveProfiles earlier.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static VpLayerSettings GetProfile (Database db, Transaction tr, string profileName) => null;

    /// <summary>
    /// Empty body, so a later LoadProfiles still returns null.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void EnsureDefaults (Database db, Transaction tr) { }
}
}
