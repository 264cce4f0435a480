using System;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace JalraTix.Tool
{
    /// <summary>
    /// Interpretation rules for user preference values read from the registry.
    /// Split out from <see cref="UserSettingsRegistry"/> so the rules can be
    /// tested without touching the live Windows registry.
    /// </summary>
    internal static class UserSettingsPolicy
    {
        // Dyn-input mode that shows both the coordinate and the angle fields,
        // which is what DynModeAtStart means by "on".
        internal const int DynModeFullyOn = 3;

        /// <summary>
        /// Reads a stored on/off flag. Accepts "True/False", "ON/OFF", "Yes/No"
        /// and "1/0" forms, case-insensitively. Anything missing or
        /// unrecognised falls back to <paramref name="whenMissing"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ParseOnOff(string? stored, bool whenMissing)
        {
            // Blank or unrecognised text returns the default rather than false. For example,
            // "maybe" gives whenMissing.
            if (string.IsNullOrWhiteSpace(stored)) return whenMissing;
            // Single letters T, F, Y and N are accepted as well as the full words.
            return stored.Trim().ToUpperInvariant() switch
            {
                "TRUE" or "T" or "YES" or "Y" or "ON" or "1" => true,
                "FALSE" or "F" or "NO" or "N" or "OFF" or "0" => false,
                _ => whenMissing,
            };
        }

        /// <summary>
        /// The canonical stored spelling is ON/OFF; ParseOnOff also accepts the
        /// other forms.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ToStored(bool on) => on ? "ON" : "OFF";

        /// <summary>
        /// Whether the engine's Dyn-input mode should be written on this startup,
        /// given the user's setting and the mode currently in effect. The value is
        /// only written when turning Dyn input ON would change the engine — turning
        /// it OFF never writes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ShouldSetDynMode(bool settingOn, int current)
            => settingOn && current != DynModeFullyOn;
    }

    /// <summary>
    /// Persists user preferences in the Windows registry, on the same hive as
    /// <see cref="UserConfigRegistry"/> so a value survives both plugin reloads
    /// and per-machine installs.
    ///
    /// A thin read/write layer only — every interpretation rule lives in
    /// <see cref="UserSettingsPolicy"/>, where it can be tested without touching
    /// the live registry. Every read falls back to the default on any failure,
    /// matching UserConfigRegistry's swallow-and-default convention: a user
    /// without the key must still get a working plugin.
    /// </summary>
    internal static class UserSettingsRegistry
    {
        /// <summary>
        /// This must stay equal to UserConfigRegistry.RegistryKey so both classes share one key.
        /// </summary>
        internal const string RegistryKey = @"Software\SheetAgent";
        internal const string DynModeValueName = "DynModeAtStart";

        /// <summary>
        /// Ships OFF. The engine remembers its own Dyn state between sessions,
        /// so turning it on changes the drafting workflow rather than merely
        /// restoring a window layout.
        /// </summary>
        internal const bool DynModeDefault = false;

        /// <summary>Whether Dyn input should be on at startup; <see cref="DynModeDefault"/> when never set.</summary>
        internal static bool DynModeAtStart
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                try
                {
                    using var key = Registry.CurrentUser.OpenSubKey(RegistryKey, false);
                    // A value stored as a DWORD is not a string, so it reads as null here and the
                    // default applies.
                    return UserSettingsPolicy.ParseOnOff(key?.GetValue(DynModeValueName) as string, DynModeDefault);
                }
                catch { return DynModeDefault; }
            }
        }

        /// <summary>
        /// Stores the Dyn-input flag. False means the key could not be
        /// opened or written, and the caller must not tell the user the
        /// preference was applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SaveDynModeAtStart(bool on)
        {
            try
            {
                // CreateSubKey returns null rather than throwing when the key
                // cannot be created, so the guard below catches that too.
                using var key = Registry.CurrentUser.CreateSubKey(RegistryKey, true);
                // The value is written in the ON/OFF spelling from ToStored, which ParseOnOff
                // reads back.
                key?.SetValue(DynModeValueName, UserSettingsPolicy.ToStored(on), RegistryValueKind.String);
                // A SetValue that throws lands in the catch, so true means the value was actually
                // written.
                return key is not null;
            }
            catch { return false; }
        }
    }
}
