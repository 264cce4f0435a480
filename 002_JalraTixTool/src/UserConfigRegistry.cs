using System;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace JalraTix.Tool
{
    /// <summary>
    /// Persists the user's company standards workbook path in the Windows
    /// registry. The file itself is never copied — only the pointer — so the user can
    /// hand-edit their workbook and AutoCAD picks up changes on next startup.
    /// </summary>
    internal static class UserConfigRegistry
    {
        /// <summary>
        /// This must stay equal to UserSettingsRegistry.RegistryKey, or the stored values split
        /// across two keys.
        /// </summary>
        public const string RegistryKey = @"Software\SheetAgent";
        public const string PathValueName = "CompanyStandardsPath";
        public const string CacheFileName = "company-standards-cache.xlsx";
        public const string CompanyLocationValueName = "CompanyStandardsLocation";

        /// <summary>Absolute path of the cached copy of the company standards workbook.</summary>
        public static string CacheFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Path.Combine(CadSettingsPaths.GetRootDir(), CacheFileName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static (bool Saved, string? Path, string Status) GetDisplayStatus()
        {
            var path = LoadPath();
            if (path is null) return (false, null, "Company Standards: Not saved");
            // "Saved" reflects only the registry pointer; whether the file still exists is not
            // checked here.
            return (true, path, UserConfig.IsLoaded ? "Company Standards: Active" : "Company Standards: Saved (not loaded this session)");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SavePath(string path)
        {
            try
            {
                using var key = Registry.CurrentUser.CreateSubKey(RegistryKey, true);
                // A null path is stored as an empty string, which LoadPath reads back as null.
                // Registry failures are swallowed, and the caller gets no signal.
                key?.SetValue(PathValueName, path ?? string.Empty, RegistryValueKind.String);
            }
            catch { }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string? LoadPath()
        {
            try
            {
                using var key = Registry.CurrentUser.OpenSubKey(RegistryKey, false);
                var val = key?.GetValue(PathValueName) as string;
                // Blank values and values not stored as strings read as null.
                return string.IsNullOrWhiteSpace(val) ? null : val;
            }
            catch { return null; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearPath()
        {
            try
            {
                using var key = Registry.CurrentUser.OpenSubKey(RegistryKey, true);
                if (key?.GetValue(PathValueName) != null)
                    key.DeleteValue(PathValueName, false);
            }
            catch { }
        }

        /// <summary>
        /// Persists the company standards location the last import used — a
        /// local file path, a SharePoint folder, or a company-hosted HTTPS URL.
        /// Separate from <see cref="SavePath"/>, which remembers the loaded
        /// <c>.xlsx</c>; together they let auto-load retry the same source after a
        /// restart.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveCompanyLocation(string location)
        {
            try
            {
                using var key = Registry.CurrentUser.CreateSubKey(RegistryKey, true);
                key?.SetValue(CompanyLocationValueName, location ?? string.Empty, RegistryValueKind.String);
            }
            catch { }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string? LoadCompanyLocation()
        {
            try
            {
                using var key = Registry.CurrentUser.OpenSubKey(RegistryKey, false);
                var val = key?.GetValue(CompanyLocationValueName) as string;
                return string.IsNullOrWhiteSpace(val) ? null : val;
            }
            catch { return null; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearCompanyLocation()
        {
            try
            {
                using var key = Registry.CurrentUser.OpenSubKey(RegistryKey, true);
                if (key?.GetValue(CompanyLocationValueName) != null)
                    key.DeleteValue(CompanyLocationValueName, false);
            }
            catch { }
        }

        /// <summary>
        /// Copies a downloaded company standards workbook into the CAD settings
        /// folder and points the registry at that cache. Auto-load prefers this
        /// copy over following the download URL each session.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CacheCopy(string? srcPath)
        {
            if (string.IsNullOrWhiteSpace(srcPath)) return false;
            try
            {
                var src = Path.GetFullPath(srcPath);
                if (!File.Exists(src)) return false;

                var root = CadSettingsPaths.GetRootDir();
                var dst = CacheFilePath;

                var dstFull = Path.GetFullPath(dst);
                // Comparing full paths, ignoring case as Windows paths do, keeps File.Copy from
                // copying the cache file onto itself.
                if (!string.Equals(src, dstFull, StringComparison.OrdinalIgnoreCase))
                    File.Copy(src, dstFull, true);

                // The registry points at the copy, not the source, so later auto-loads read the
                // cache even if the source moves.
                SavePath(dstFull);
                return true;
            }
            catch { return false; }
        }

        /// <summary>Saved path only if the file still exists on disk.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string? LoadCachedPath()
        {
            var p = LoadPath();
            if (p is null) return null;
            // A missing file returns null but leaves its stale pointer in the registry.
            try { return File.Exists(p) ? p : null; }
            catch { return null; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearCache()
        {
            try
            {
                var p = CacheFilePath;
                if (File.Exists(p)) File.Delete(p);
            }
            catch { }

            // The pointer is cleared even when deleting the file failed, and whatever file it
            // named.
            ClearPath();
        }

        /// <summary>Result of a cold-start auto-load attempt.</summary>
        internal enum AutoLoadResult
        {
            LoadedFromSavedPath,
            LoadedFromCache,
            NoStandards,
        }

        /// <summary>
        /// Cold-start loader.
        /// 1. If the registry holds a path that still exists, load it.
        /// 2. Otherwise, try automatic detection; the hit is persisted to the
        ///    registry so the manager dialog can show where it was found.
        /// Returns <see cref="AutoLoadResult"/> for the caller to print.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AutoLoadResult AutoLoad()
        {
            // Clear-state fast exit: without a saved path, caches, or login-machine
            // files for the detector to find, skip the detection scan on every
            // cold start.
            if (LoadPath() == null)
            {
                // With no saved pointer, detection runs only when a login-machine hint exists,
                // which keeps a clean start from scanning.
                if (LoadCachedPath() == null && !AutoLoadCandidates.HasLoginMachineHint())
                    return AutoLoadResult.NoStandards;
            }

            var saved = LoadCachedPath();
            // A saved file that exists but fails to parse falls through to detection instead of
            // ending the attempt.
            if (saved != null && UserConfig.LoadFromXlsx(saved))
                return AutoLoadResult.LoadedFromCache;

            var detected = CompanyStandardsAutoLoad.TryAutoLoad();
            if (detected.Loaded && detected.Path is { } hit)
            {
                // The detected path replaces whatever pointer was saved before.
                SavePath(hit);
                return hit.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase)
                    ? AutoLoadResult.LoadedFromCache
                    : AutoLoadResult.LoadedFromSavedPath;
            }
            return AutoLoadResult.NoStandards;
        }
    }
}
