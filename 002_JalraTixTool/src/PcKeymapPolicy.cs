using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Keymaps per slot and source, and the stamps that fold them into drawing identity. A source
    /// has two spellings: the keymap one (ZONE, PROJECT) and the node one (PC_ZONE, PC_PROJECT).
    /// </summary>
    internal static class PcKeymapPolicy
    {
        // Source strings, kept stable because they are persisted into XML.
        internal const string SourceZone    = "ZONE";
        /// <summary>
        /// Renaming either value leaves keymaps already saved under the old spelling unmatched.
        /// </summary>
        internal const string SourceProject = "PROJECT";

        // The hidden node values a keymap is written as. Namespaced because they
        // travel through the drawing file.
        internal const string NodSourceZone    = "PC_ZONE";
        /// <summary>
        /// The node values differ from the keymap sources only by the PC_ prefix, so the two
        /// spellings must not be compared with each other directly.
        /// </summary>
        internal const string NodSourceProject = "PC_PROJECT";

        // Slot numbers are positional, not semantic. Primary is the datum that
        // owns the computed matchline; secondary is whatever sits across it.
        internal const int SlotPrimary   = 1;
        /// <summary>
        /// These are the only two slots defined here.
        /// </summary>
        internal const int SlotSecondary = 2;

        // The standards profile folds into the drawing-set identity as its own
        // component. '|'-delimited so a profile name can never collide with another
        // fold's component boundary.
        internal const string StandardsProfileMarker = "|STD|";

        // The keymaps a subset resolves to: the effective ZONE keymap and the PROJECT one.
        internal sealed class Resolution
        {
            /// <summary>
            /// Both fields default to null, so a source with no keymap leaves its field empty.
            /// </summary>
            public PcKeymap Zone;
            public PcKeymap Project;

            public bool HasZone    { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } }
            public bool HasProject { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } }

            // Slot lookup. SlotPrimary is the datum that owns the matchline,
            // SlotSecondary is the thing it meets.
            [MethodImpl(MethodImplOptions.NoInlining)]
            public PcKeymap InSlot(int slot) { return null; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Resolution ResolveFor(ProjectControlDefinition pc, string subsetId)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ValidateAdd(List<PcKeymap> existing, int slot, string source)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PcKeymap Upsert(List<PcKeymap> list, int slot, string source,
                                        IEnumerable<string> subsetIds, double[] rect, string twistMode = null, double twistDeg = 0)
        {
            return null;
        }

        // The identity stamp of the keymaps a subset resolves to.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string StampFor(ProjectControlDefinition pc, string subsetId)
        {
            return null;
        }

        // Fold a namespace's identity stamp into the tile fingerprint the
        // PCDESIGN block carries, so keymap edits are visible to the drift guard.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ComposeBuildFingerprint(string tileFingerprint,
                                                       ProjectControlDefinition pc, string subsetId,
                                                       IReadOnlyList<SourceTileRecord> sliceTiles = null)
        {
            return null;
        }

        // The drawing-set identity component for a standards profile.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string StandardsProfileStamp(string profileName)
        {
            return null;
        }

        // The keymap's twist.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static (KeymapTwistMode Mode, double DegreesCounterclockwise) TwistOf(PcKeymap km)
        {
            return default;
        }

        // The node spelling of a mapping source, which is different from the keymap one.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string NodValueFor(string source)
        {
            return null;
        }

        // Both spellings mean a PC mapping decision. Anything else is not one, so a
        // parser can keep it on its own pre-existing path instead of dropping it.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPcSource(string nodValue)
        {
            return true;
        }
    }
}
