/*
 * Label field elections map a block attribute tag to a role, with optional fixed text and text
 * placed before and after the value. There are helpers to propose roles by label kind, convert
 * roles to and from display names, serialize and parse a tag-to-election map, and produce view
 * number and letter texts. Every method returns a default: null, false, true for IsStationTag, or
 * the enum's zero value.
 */
namespace JalraTix.Tool {
using System.Collections.Generic;

using Autodesk.AutoCAD.Internal;

#region Classes
/// <summary>
/// Static members only; no field holds state between calls.
/// </summary>
internal static class LabelBlockFieldPolicy {
    /// <summary>
    /// Election is a value type. default(Election), which Resolve returns, has Role at the enum's
    /// zero value, all three strings null and AddFixedText false. Copies are independent, so
    /// changing a copy does not change the entry stored in a dictionary.
    /// </summary>
    public struct Election {
        public LabelFieldRole Role;
        public string FixedText;
        public bool AddFixedText;
        public string Before;
        public string After;
    }

    /// <summary>
    /// Returns null; neither el nor value is read.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string Compose (Election el, string value) => null;

    /// <summary>
    /// Both Propose overloads return default(LabelFieldRole) for any kind and tag.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static LabelFieldRole Propose (LabelKind kind, string tag) => default ;

    /// <summary>
    /// inlineStations does not change the result.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static LabelFieldRole Propose (LabelKind kind, string tag, bool inlineStations) => default ;

    /// <summary>
    /// Returns true for every tag, including null and empty.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool IsStationTag (string tag) => true ;

    /// <summary>
    /// Returns the enum's zero value for every input.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static LabelFieldRole ProposeAnyKind (LabelKind kind, string tag) => default ;

    /// <summary>
    /// Returns null rather than an empty dictionary, even when tags is empty. inlineStations
    /// defaults to false.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static Dictionary<string, Election> ProposalsFor (LabelKind kind, IEnumerable<string> tags, bool inlineStations = false) => null;

    /// <summary>
    /// Returns null, not an empty array, for every kind.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static LabelFieldRole[] RolesFor (LabelKind kind) => null;

    /// <summary>
    /// Returns null for every role.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string DisplayName (LabelFieldRole role) => null;

    /// <summary>Inverse of <see cref="DisplayName"/>.</summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool TryRoleFromDisplayName (string display, out LabelFieldRole role) {
        // The out parameter must be assigned before returning, so role is set to None, and the
        // result false reports that no display name matched.
        role = LabelFieldRole.None ;
        return false ;
    }

    /// <summary>
    /// Returns null even for an empty map.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string Serialize (IReadOnlyDictionary<string, Election> map) => null;

    /// <summary>
    /// Returns null, so passing Serialize output to Parse yields null rather than a map.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static Dictionary<string, Election> Parse (string text) => null;

    /// <summary>
    /// Returns default(Election) whatever map, kind and tag hold, even when map contains tag.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static Election Resolve (IReadOnlyDictionary<string, Election> map, LabelKind kind, string tag) => default ;

    /// <summary>
    /// Returns null for any slot, for plan and profile alike.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string ViewNumberText (bool isProfile, string designation, int viewSlot) => null;

    /// <summary>
    /// Returns null for any isProfile, designation and slot.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string ViewLetterText (bool isProfile, string designation, int viewSlot) => null;

    /// <summary>
    /// Returns the default LabelKind for every combination of isPlanProfile and slot.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static LabelKind CorrectionKind (bool isPlanProfile, int slot) => default ;

    /// <summary>
    /// Returns null for any s.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string Esc (string s) => null;

    /// <summary>
    /// Returns null, so Unesc(Esc(s)) is null for every s.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string Unesc (string s) => null;
}
#endregion
}
