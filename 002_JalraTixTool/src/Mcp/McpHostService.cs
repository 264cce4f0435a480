/*
 * A single static owner keeps the plugin's pipe host and its idle scheduler alive within the
 * running AutoCAD session. Start builds the scheduler, a document facade, a dispatcher and the
 * pipe host, then refreshes the integrity latch and hooks command events; Stop detaches these
 * under the Gate lock and disposes them outside it. The idle scheduler calls BeginTick, which
 * refreshes the integrity latch at most once a second and advances the tick counter. Command-start
 * events record the current tick per command name, and command-end events pair that tick with the
 * queue's current request to publish LastCommand.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Autodesk.AutoCAD.ApplicationServices;

namespace JalraTix.Tool.Mcp
{
    /// <summary>The plugin hosts its own pipe and pumps it on an idle heartbeat.</summary>
    internal static class McpHostService
    {
        /// <summary>
        /// Guards _host, _scheduler, the hook list, CommandStarts and _docCreated; Start holds it
        /// for its whole run.
        /// </summary>
        private static readonly object Gate = new object();
        private static McpPipeHost _host;
        private static McpIdleScheduler _scheduler;
        private static volatile bool _enabled;

        /// <summary>Session-integrity latch, refreshed at most once a second so no disk,
        /// registry or hash read sits on every pump tick.</summary>
        private static volatile bool _integrityOk;
        /// <summary>
        /// UTC tick count of the last integrity refresh, read and written through Interlocked so
        /// that the 64-bit value is never torn.
        /// </summary>
        private static long _integrityAtTicks;
        private static int _uiThreadId = -1;
        private static long _tick;
        private static DocumentCollectionEventHandler _docCreated;
        /// <summary>
        /// Each handler is stored with its document so that UnwireCommandHooks can remove the exact
        /// same delegates it added.
        /// </summary>
        private static readonly List<(Document Doc, CommandEventHandler Start, CommandEventHandler End)> Hooks =
            new List<(Document Doc, CommandEventHandler Start, CommandEventHandler End)>();
        /// <summary>
        /// Maps a command name to the tick when it started; names compare case-insensitively, and a
        /// null name is stored under "".
        /// </summary>
        private static readonly Dictionary<string, long> CommandStarts =
            new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);

        public static bool Enabled => _enabled;
        public static bool SessionIntegrityOk => _integrityOk;

        /// <summary>Refresh the integrity latch when it has gone stale.</summary>
        public static void RefreshIntegrityIfStale()
        {
            long now = DateTime.UtcNow.Ticks;
            // For example, a refresh at T followed by a call at T+0.4s returns early, while a call
            // at T+1.2s stamps the new time and refreshes again.
            if (now - Interlocked.Read(ref _integrityAtTicks) < TimeSpan.TicksPerSecond) return;
            Interlocked.Exchange(ref _integrityAtTicks, now);
            RefreshIntegrity();
        }

        public static long Tick => Interlocked.Read(ref _tick);
        public static bool Running => _host != null && _host.Running;
        public static McpPipeHostStatus Status => _host == null ? null : _host.Status;
        public static int Pending => McpCommandQueue.Pending;

        /// <summary>Diagnostic-only record of the last pumped command and its outcome.</summary>
        public static McpLastCommand LastCommand { get; private set; }

        /// <summary>Open-model flag kept in %TEMP%.</summary>
        public static bool MachineFlag
        {
            // Reports whether the flag file exists; any IO or security failure reads as false.
            get
            {
                try { return System.IO.File.Exists(System.IO.Path.Combine(
                        System.IO.Path.GetTempPath(), "mcp_machine.flag")); }
                catch { return false; }
            }
            set
            {
                string p = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mcp_machine.flag");
                try
                {
                    // The file records the plugin version and an ISO-8601 UTC time; setting false
                    // deletes the file only if it exists.
                    if (value) System.IO.File.WriteAllText(p,
                        "model=SHEET " + PluginVersion() + " " + DateTime.UtcNow.ToString("o"));
                    else if (System.IO.File.Exists(p)) System.IO.File.Delete(p);
                }
                catch { /* flag is diagnostic, never blocks work */ }
            }
        }

        public static void StartIfEnabled()
        {
            if (!_enabled) return;
            Start();
        }

        public static void Start()
        {
            lock (Gate)
            {
                // In this state nothing runs: a running host is released, and _enabled is left as it
                // was, so a later Start builds it again.
                if (AcadIntegration.ActionGuard.State == "DisabledInsecure")
                {
                    try { _scheduler?.Dispose(); } catch { }
                    try { _host?.Dispose(); } catch { }
                    _host = null; _scheduler = null; return;
                }
                // An already running host is only re-enabled and re-hooked; Hook skips documents
                // it already tracks, so calling this again does not duplicate handlers.
                if (_host != null && _host.Running) { _enabled = true; WireCommandHooks(); return; }
                try
                {
                    // Latch before the pump can run, so a queued command never sees a stale true.
                    _integrityOk = false;
                    // Records the thread that called Start; it is set before the host is created.
                    _uiThreadId = Thread.CurrentThread.ManagedThreadId;
                    _scheduler = new McpIdleScheduler();
                    // The scheduler is wired before the pipe host is built, because the host takes
                    // it as a constructor argument.
                    _scheduler.Wire();
                    int pid = Process.GetCurrentProcess().Id;
                    var facade = new McpDocumentFacade();
                    _host = new McpPipeHost(McpPipeHost.PipeNameFor(pid), McpPipeHost.NewToken(), _scheduler,
                        new McpToolDispatcher(facade), m => Trace.TraceInformation("MCP host: " + m));
                    // Starts the pipe host with the discovery directory, process id, plugin
                    // version and the facade's host value.
                    _host.Start(McpDiscoveryFile.DefaultDirectory(), pid, PluginVersion(), facade.Host);
                    _enabled = true;
                    // Stamping the refresh time just before RefreshIntegrity keeps the next
                    // BeginTick from repeating the same checks within the first second.
                    Interlocked.Exchange(ref _integrityAtTicks, DateTime.UtcNow.Ticks);
                    RefreshIntegrity();
                    WireCommandHooks();
                    Trace.TraceInformation(
                        "MCP host: started via LSP (#265 plugin-hosted bridge, enabled=1).");
                }
                catch (Exception ex)
                {
                    Trace.TraceWarning("MCP host: start failed: " + ex.Message);
                    // On any start failure, both flags drop and both objects are disposed and
                    // nulled, so Running reads false and a later Start rebuilds from scratch.
                    _enabled = false;
                    _integrityOk = false;
                    try { _scheduler?.Dispose(); } catch { }
                    try { _host?.Dispose(); } catch { }
                    _scheduler = null; _host = null;
                }
            }
        }

        public static void Stop()
        {
            McpPipeHost host;
            McpIdleScheduler scheduler;
            lock (Gate)
            {
                // Objects are detached under the lock but disposed after it, so disposal never
                // runs while Gate is held; the scheduler is disposed before the host.
                _enabled = false;
                host = _host;
                scheduler = _scheduler;
                _host = null;
                _scheduler = null;
                CommandStarts.Clear();
            }
            UnwireCommandHooks();
            try { scheduler?.Dispose(); } catch { }
            try { host?.Dispose(); } catch { }
        }

        /// <summary>Called by the idle scheduler: refreshes the integrity latch, advances the
        /// tick and re-arms the pending reply of the last command while work is queued.</summary>
        public static void BeginTick()
        {
            RefreshIntegrityIfStale();
            // The tick advances after the integrity refresh, so commands started in this tick are
            // stamped with the new value.
            Interlocked.Increment(ref _tick);
            McpLastCommand last = LastCommand;
            // While requests remain queued, the last command's nonce is touched through
            // McpCommandQueue.TouchDefer on every tick.
            if (last != null && McpCommandQueue.Pending > 0)
                McpCommandQueue.TouchDefer(last.Nonce);
        }

        private static void RefreshIntegrity()
        {
            string version = PluginVersion();
            var trust = TrustState.Inspect(null, version);
            var persistent = new PersistentSettingState();
            persistent.Inspect(version);
            var bundle = new BundlePermissionState();
            bundle.Inspect(trust);
            var running = new RunningArtifactState();
            running.Inspect(version);
            // The latch is true only if all six checks pass: a trusted verdict, no
            // persistent-settings error, a verified bundle, a verified running identity, startup
            // start allowed, and no startup segments loaded first.
            bool ok = trust.Verdict == TrustVerdict.Trusted
                   && persistent.Error == null
                   && bundle.IsVerifiedMine
                   && running.IdentityVerified
                   && running.StartupStartAllowed
                   && !running.StartupSegmentsPreLoad;
            _integrityOk = ok;
            // The warning is logged only while the host is enabled; a failed check while it is
            // disabled just clears the latch.
            if (!ok && _enabled)
                Trace.TraceWarning("MCP host: integrity latch tripped (trust="
                    + trust.Verdict + ") -- pump stays dead until the next AutoCAD session.");
        }

        internal static string PluginVersion()
        {
            // Falls back to "unknown" if the assembly version cannot be read.
            try { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
            catch { return "unknown"; }
        }

        private static void WireCommandHooks()
        {
            try
            {
                lock (Gate)
                {
                    // The DocumentCreated handler is added only once and kept in _docCreated so
                    // that Unwire can remove it.
                    if (_docCreated == null)
                    {
                        _docCreated = (o, e) => Hook(e.Document);
                        Application.DocumentManager.DocumentCreated += _docCreated;
                    }
                }
                // The active document is hooked directly, because DocumentCreated fires only for
                // documents opened later.
                Hook(Application.DocumentManager.MdiActiveDocument);
            }
            catch (Exception ex)
            {
                // Failures are traced and swallowed, so hooking problems never stop Start.
                Trace.TraceWarning("MCP host: command-hook wiring failed: " + ex.Message);
            }
        }

        private static void UnwireCommandHooks()
        {
            List<(Document Doc, CommandEventHandler Start, CommandEventHandler End)> hooks;
            DocumentCollectionEventHandler created;
            lock (Gate)
            {
                // The list is copied and cleared under the lock, then handlers are removed outside
                // it, each in its own try block, so one failing document does not keep the others
                // subscribed.
                hooks = new List<(Document Doc, CommandEventHandler Start, CommandEventHandler End)>(Hooks);
                Hooks.Clear();
                created = _docCreated;
                _docCreated = null;
            }
            foreach (var h in hooks)
            {
                try { h.Doc.CommandWillStart -= h.Start; } catch { }
                try { h.Doc.CommandEnded -= h.End; } catch { }
            }
            try { if (created != null) Application.DocumentManager.DocumentCreated -= created; } catch { }
        }

        private static void Hook(Document d)
        {
            if (d == null) return;
            lock (Gate)
            {
                // Documents are matched by reference, so a document is hooked at most once.
                foreach (var h in Hooks)
                    if (ReferenceEquals(h.Doc, d)) return;
                CommandEventHandler cws = (o, e) =>
                {
                    // A command of the same name that starts again before ending overwrites the
                    // earlier start tick.
                    lock (Gate) CommandStarts[e.GlobalCommandName ?? ""] = Tick;
                };
                CommandEventHandler ce = (o, e) => Ended(e.GlobalCommandName);
                d.CommandWillStart += cws;
                d.CommandEnded += ce;
                Hooks.Add((d, cws, ce));
            }
        }

        private static void Ended(string name)
        {
            long started;
            lock (Gate)
            {
                // A command with no recorded start reports -1, and its entry is removed either
                // way.
                started = CommandStarts.TryGetValue(name ?? "", out long t) ? t : -1L;
                CommandStarts.Remove(name ?? "");
            }
            var req = McpCommandQueue.CurrentOrJustFinished();
            if (req == null) return;
            // Stays "timeout" when the request has no result yet; it becomes "unknown" if reading
            // Result throws, and "ok" or "error:" plus the result code otherwise.
            string outcome = "timeout";
            try
            {
                var r = req.Result;
                if (r != null) outcome = r.IsOk ? "ok" : ("error:" + r.Code);
            }
            catch { outcome = "unknown"; }
            // LastCommand is replaced as a whole object, so readers see either the previous record
            // or the new one.
            LastCommand = new McpLastCommand { Nonce = req.Nonce, ResultCode = req.ResultCode,
                Sheet = req.LastSheetCode ?? "", StartedTick = started, Outcome = outcome,
                LastCommandLine = req.Snapshot.RawBody ?? "" };
        }
    }
}
