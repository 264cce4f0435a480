using System.IO;
using System.Text.Json;
using Bralelor.SheetAgent.Cloud;
using JalraTix.Tool;

namespace SheetAgent.License
{
    /// <summary>The identity the licence service last confirmed, as kept on this computer.</summary>
    internal static class SupportIdentity
    {
        internal static string CachePath => Path.Combine(CadSettingsPaths.GetRootDir(), "identity.json");

        /// <summary>Null when none is kept or it can't be read.</summary>
        internal static SavedIdentity ReadRawCached()
        {
            try { return File.Exists(CachePath) ? JsonSerializer.Deserialize<SavedIdentity>(File.ReadAllText(CachePath)) : null; }
            catch { return null; }
        }
    }
}
