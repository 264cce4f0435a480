using System;
using System.IO;

namespace JalraTix.Tool
{
    internal static class CadSettingsPaths
    {
        /// <summary>The folder the plug-in keeps its per-user files in (beside its Software\SheetAgent registry key).</summary>
        internal static string GetRootDir()
            => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SheetAgent");
    }

    internal static class AutoLoadCandidates
    {
        /// <summary>Whether the login machine left a file the standards detector could find.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool HasLoginMachineHint() => false;
    }

    internal static class CompanyStandardsAutoLoad
    {
        /// <summary>Detects the company standards workbook and loads it; Path is where it was found.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static (bool Loaded, string Path) TryAutoLoad() => default;
    }
}
