/*
 * Runs a fixed series of support health checks and turns each one into a DiagnosticResult row with
 * a name, a status and a detail. RunAllAsync evaluates the host and drawing checks on the caller's
 * thread. A background task then reports those two rows, followed by the plugin version, license,
 * identity and connectivity rows, each through the optional progress sink. Every check is wrapped
 * in SafeCheck or SafeCheckAsync, which turn an exception into an Unknown row. The class also
 * holds the padded version comparison, a log scanner that picks error lines out of recent output,
 * and a time-limited GET through one shared HttpClient.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using SheetAgent.License;

namespace JalraTix.Tool
{
    /// <summary>One row of the support health panel.</summary>
    internal class DiagnosticResult
    {
        /// <summary>
        /// The properties are get-only and set once by the constructor, so a row never changes
        /// after it is reported.
        /// </summary>
        public string Name { get; }
        public DiagStatus Status { get; }
        public string Detail { get; }

        public DiagnosticResult(string name, DiagStatus status, string detail)
        {
            Name = name;
            Status = status;
            Detail = detail;
        }
    }

    /// <summary>
    /// Support health checks. Cheap, synchronous, fails-safe: every check
    /// returns even on exception so the panel never hangs on a broken
    /// detector. Connectivity is async and time-boxed.
    /// </summary>
    internal static class SupportDiagnostics
    {
        // One shared client for the whole class — HttpClient must stay reusable
        // (a new one per call exhausts sockets). Lazy keeps startup cost zero.
        private static readonly Lazy<HttpClient> _pingHttp = new Lazy<HttpClient>(() => new HttpClient { Timeout = TimeSpan.FromSeconds(5) });

        // Runs all checks. `progress` fires once per check as it finishes so
        // the panel can stream rows in (connectivity is the slow one). Host and
        // drawing are read on the calling thread; the rest run in the
        // background. Order: host → drawing → plugin → license → identity →
        // connectivity.
        public static Task RunAllAsync(IProgress<DiagnosticResult> progress)
        {
            // The names passed to SafeCheck only label a failure row. A successful drawing check
            // names itself "Drawing", not "Drawing health".
            var hostResult = SafeCheck("Host (AutoCAD)", CheckHost);
            var drawingResult = SafeCheck("Drawing health", CheckDrawingHealth);

            return Task.Run(async () =>
            {
                // With a null progress sink, every check still runs but nothing is reported.
                progress?.Report(hostResult);
                progress?.Report(drawingResult);
                progress?.Report(SafeCheck("Plugin version", CheckPluginVersion));
                progress?.Report(SafeCheck("License", CheckLicense));
                progress?.Report(SafeCheck("Identity", CheckIdentity));
                // Connectivity is awaited last, so the task completes only after its request ends
                // or times out.
                progress?.Report(await SafeCheckAsync("Connectivity", CheckConnectivityAsync).ConfigureAwait(false));
            });
        }

        // --- Individual checks -------------------------------------------

        private static DiagnosticResult CheckDrawingHealth()
        {
            // The first matching condition wins. A fact that cannot be read (TryCheck returns
            // false) does not raise a warning for project or drift; only a missing or closed
            // document does.
            if (!SupportDrawingChecks.TryCheck("doc_open", out bool open) || !open)
                return new DiagnosticResult("Drawing", DiagStatus.Warn, "No active drawing - open one to read drawing health.");
            if (SupportDrawingChecks.TryCheck("project_initialized", out bool p) && !p)
                return new DiagnosticResult("Drawing", DiagStatus.Warn, "No SheetAgent project loaded - run Initialize.");
            if (SupportDrawingChecks.TryCheck("alignment_drift", out bool d) && d)
                return new DiagnosticResult("Drawing", DiagStatus.Warn, "Alignment drifted - tiles no longer line up.");
            return new DiagnosticResult("Drawing", DiagStatus.Ok, "Active drawing looks healthy.");
        }

        private static DiagnosticResult SafeCheck(string name, Func<DiagnosticResult> check)
        {
            try { return check(); }
            catch (Exception ex) { return new DiagnosticResult(name, DiagStatus.Unknown, "Check raised: " + ex.Message); }
        }

        private static async Task<DiagnosticResult> SafeCheckAsync(string name, Func<Task<DiagnosticResult>> check)
        {
            try { return await check().ConfigureAwait(false); }
            catch (Exception ex) { return new DiagnosticResult(name, DiagStatus.Unknown, "Check raised: " + ex.Message); }
        }

        /// <summary>
        /// When LatestVersion is null, latest becomes null and EvaluateVersion returns Unknown.
        /// </summary>
        private static DiagnosticResult CheckPluginVersion()
        {
            var pkg = Bootstrap.CurrentPackage();
            return EvaluateVersion(pkg?.Version, Bootstrap.MinimumVersion.ToString(), Bootstrap.LatestVersion?.ToString());
        }

        // Pure decision the panel reads. latest = null means the endpoint
        // could not be reached: Unknown, not "update available". Trailing
        // zero parts are trimmed so a version reads in user terms (26.0).
        internal static DiagnosticResult EvaluateVersion(Version current, string minimum, string latest)
        {
            if (current == null)
                return new DiagnosticResult("Plugin version", DiagStatus.Unknown, "Plugin version could not be read.");

            // TryParse leaves the out value null for a null or unparsable string, which sends the
            // call to the Unknown row below.
            Version.TryParse(minimum, out var minV);
            Version.TryParse(latest, out var latV);

            if (minV != null && latV != null)
            {
                minV = Pad(minV); latV = Pad(latV); current = Pad(current);
                if (current < minV)
                    return new DiagnosticResult("Plugin version", DiagStatus.RequiredUpdate,
                        "Version " + TrimVersion(current) + " is below the minimum supported " + TrimVersion(minV) + ". Update required.");
                if (current < latV)
                    return new DiagnosticResult("Plugin version", DiagStatus.Update,
                        "Version " + TrimVersion(current) + " is installed; " + TrimVersion(latV) + " is available. Update when convenient.");
                return new DiagnosticResult("Plugin version", DiagStatus.Ok, "Version " + TrimVersion(current) + " is current.");
            }

            // Reached when either the minimum or the latest string fails to parse, even if the
            // current version would be below the minimum.
            return new DiagnosticResult("Plugin version", DiagStatus.Unknown,
                "Version " + TrimVersion(current) + " installed; could not check for updates right now.");
        }

        private static Version Pad(Version v)
        {
            int rev = v.Revision < 0 ? 0 : v.Revision;
            return new Version(v.Major, v.Minor, v.Build < 0 ? 0 : v.Build, rev);
        }

        private static string TrimVersion(Version v)
        {
            // Four parts are printed only for a positive revision. The loop strips trailing ".0"
            // while at least two dots remain, so 26.0.0 becomes 26.0 and stops there.
            string s = v.ToString(v.Revision > 0 ? 4 : 3);
            while (s.EndsWith(".0") && s.IndexOf('.') != s.LastIndexOf('.'))
                s = s.Substring(0, s.Length - 2);
            return s;
        }

        private static DiagnosticResult CheckLicense()
        {
            // Ok whenever a cached license is read. The detail reads "License active." only when
            // the license_ok fact is both readable and true.
            return LicenseClient.TryReadCached(out _, out _, out _)
                ? new DiagnosticResult("License", DiagStatus.Ok, SupportDrawingChecks.TryCheck("license_ok", out bool ok) && ok ? "License active." : "Cached entitlement found.")
                : new DiagnosticResult("License", DiagStatus.Warn, "No cached license — start any licensed command to refresh.");
        }

        private static DiagnosticResult CheckIdentity()
        {
            var raw = SupportIdentity.ReadRawCached();
            // The first name is appended only when the cached identity has one.
            return raw != null
                ? new DiagnosticResult("Identity", DiagStatus.Ok, "Identity cached" + (raw.FirstName != null ? " for " + raw.FirstName : "") + ".")
                : new DiagnosticResult("Identity", DiagStatus.Warn, "No cached identity yet — Refresh after opening AutoCAD.");
        }

        private static DiagnosticResult CheckHost()
        {
            string id = Autodesk.AutoCAD.ApplicationServices.Application.Version?.ToString();
            return string.IsNullOrEmpty(id)
                ? new DiagnosticResult("Host (AutoCAD)", DiagStatus.Unknown, "AutoCAD host not detected — are you running inside AutoCAD?")
                : new DiagnosticResult("Host (AutoCAD)", DiagStatus.Ok, "Running inside AutoCAD " + id + ".");
        }

        // A compact, user-readable summary of the most recent failures in the log.
        internal static DiagnosticResult CheckRecentLogErrors()
        {
            // Returns null instead of an Ok row when there are no errors, so callers must handle
            // null. The list is capped at 12; for example, one error gives "1 recent error in this
            // session."
            var errors = ParseRecentErrors(SheetAgentLogger.ReadRecentLines(), maxCount: 12);
            if (errors.Count == 0) return null; // no errors to report — silent status chip

            var chip = $"{errors.Count} recent error{(errors.Count == 1 ? "" : "s")} in this session.";
            return new DiagnosticResult("Recent errors", DiagStatus.Warn, chip);
        }

        /// <summary>
        /// Timestamp header lines are remembered, not counted. Each later line whose trimmed,
        /// lowercased text starts with one of the listed prefixes is added as "header · line", or
        /// as the bare line before any header. Null lines become empty text and are skipped. The
        /// scan stops at maxCount.
        /// </summary>
        internal static List<string> ParseRecentErrors(IEnumerable<string> lines, int maxCount)
        {
            var errors = new List<string>();
            string last = null;
            foreach (var line in lines)
            {
                if (IsTimestampHeader(line))
                {
                    last = line;
                    continue;
                }
                var lower = (line ?? "").Trim().ToLowerInvariant();
                // A bare "Error:" line under a timestamp header is folded
                // into that header so the entry keeps its time.
                if (last != null && lower.Equals("error:"))
                {
                    // The joined text starts with the header's "[", so the bare error line passes
                    // the prefix test below.
                    lower = last + " Error:";
                }
                if (!(lower.StartsWith("❌") || lower.StartsWith("[")
                      || lower.StartsWith("src/") || lower.StartsWith("sheetagent• ")
                      || lower.StartsWith("error:") || lower.StartsWith("exception")))
                    continue;
                errors.Add(last == null ? line.Trim() : last + " · " + line.Trim());
                if (errors.Count >= maxCount) break;
            }
            return errors;
        }

        /// <summary>
        /// Checks only fixed positions: brackets at 0 and 20, dashes at 5 and 8, a space at 11 and
        /// colons at 14 and 17. Digits are not checked, and any text after index 20 is allowed.
        /// </summary>
        private static bool IsTimestampHeader(string line)
        {
            var t = (line ?? "").Trim();
            // [YYYY-MM-DD HH:MM:SS]
            return t.Length >= 21 && t[0] == '[' && t[5] == '-' && t[8] == '-' && t[11] == ' '
                && t[14] == ':' && t[17] == ':' && t[20] == ']';
        }

        // Time-boxed (3 s) GET — success = network reachable.
        private static async Task<DiagnosticResult> CheckConnectivityAsync()
        {
            // With no URL, it returns Warn without any network call.
            var target = LicenseClient.ResolveReachabilityTarget();
            if (target.Url == null)
                return new DiagnosticResult("Connectivity", DiagStatus.Warn,
                    "No endpoint configured — the plugin works offline and cached license checks keep it usable.");

            try
            {
                // Two limits apply: this 3-second token and the client's 5-second Timeout.
                // ResponseHeadersRead completes once headers arrive, without reading the body. A
                // 4xx status still counts as reachable.
                using (var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(3)))
                using (var resp = await _pingHttp.Value.GetAsync(target.Url, HttpCompletionOption.ResponseHeadersRead, cts.Token).ConfigureAwait(false))
                {
                    if ((int)resp.StatusCode >= 500)
                        return new DiagnosticResult("Connectivity", DiagStatus.Warn, "Version endpoint unavailable — fail-safe license behaviour applies.");
                    return new DiagnosticResult("Connectivity", DiagStatus.Ok, "Version endpoint reachable.");
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation from either limit lands here as a timeout warning.
                return new DiagnosticResult("Connectivity", DiagStatus.Warn, "Version endpoint timed out — fail-safe license behaviour applies.");
            }
            catch (Exception ex)
            {
                // Any other failure becomes Unknown, quoting the exception's type name.
                return new DiagnosticResult("Connectivity", DiagStatus.Unknown, "Network unavailable (" + ex.GetType().Name + ") — offline is fine; license uses its cached window.");
            }
        }
    }
}
