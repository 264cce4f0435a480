using System;
using System.Reflection;
using Bralelor.SheetAgent.Cloud;

namespace SheetAgent.License
{
    /// <summary>The installed plug-in and the version range the licence service last named.</summary>
    internal static class Bootstrap
    {
        internal static AssemblyName CurrentPackage() => typeof(Bootstrap).Assembly.GetName();

        /// <summary>0.0 when no kept answer names a minimum.</summary>
        internal static Version MinimumVersion => Cached(s => s.MinimumVersion) ?? new Version(0, 0);

        /// <summary>Null when not known, which the diagnostics read as "could not check for updates".</summary>
        internal static Version LatestVersion => Cached(s => s.LatestVersion);

        private static Version Cached(Func<LicenseStatus, string> pick)
        {
            LicenseClient.TryReadCached(out var status, out _, out _);
            return status != null && Version.TryParse(pick(status), out var v) ? v : null;
        }
    }
}
