using System;
using System.IO;
using System.Text.Json;
using Bralelor.SheetAgent.Cloud;
using JalraTix.Tool;

namespace SheetAgent.License
{
    /// <summary>
    /// The plug-in's side of the licence service: the answer it last kept on this computer, and
    /// where the service is reached.
    /// </summary>
    internal static class LicenseClient
    {
        internal const string CacheFileName = "license-status.json";

        /// <summary>Points the reachability check elsewhere; without it the service is looked for on this computer.</summary>
        internal const string EndpointVariable = "SHEETAGENT_LICENSE_URL";

        internal const string DefaultEndpoint = "http://localhost:8780/version";

        internal static string CachePath => Path.Combine(CadSettingsPaths.GetRootDir(), CacheFileName);

        /// <summary>
        /// Reads the licence answer last kept on this computer into <paramref name="status"/> (null
        /// when there is none). Only the licence service can vouch for an answer and nothing here can
        /// check one, so a kept answer is read for its wording and is never authorized: the result,
        /// "an authorized entitlement is cached", is false.
        /// </summary>
        internal static bool TryReadCached(out LicenseStatus status, out DateTime savedAtUtc, out string path)
        {
            path = CachePath;
            status = null;
            savedAtUtc = default;
            try
            {
                if (File.Exists(path))
                {
                    status = JsonSerializer.Deserialize<LicenseStatus>(File.ReadAllText(path));
                    savedAtUtc = File.GetLastWriteTimeUtc(path);
                }
            }
            catch { status = null; }
            if (status != null) status.Authorized = false;
            return false;
        }

        internal static (string Url, string From) ResolveReachabilityTarget()
        {
            var url = Environment.GetEnvironmentVariable(EndpointVariable);
            return string.IsNullOrWhiteSpace(url) ? (DefaultEndpoint, "default") : (url.Trim(), EndpointVariable);
        }
    }
}
