/*
 * Runs a per-process named-pipe endpoint that checks each request against a shared token and hands
 * accepted work to a scheduler for the drawing thread. Start sweeps stale discovery files, writes
 * a new one holding the pipe name and token, then starts a background accept thread that passes
 * each connection to the thread pool. Handle reads one request, refuses a wrong or missing token,
 * posts the work to the scheduler and waits up to ConfirmDeadline for the dispatcher's answer. It
 * writes one response frame unless the read fails or the frame is malformed. Interlocked counters
 * and last-request fields feed the Status snapshot, and Dispose cancels the loop and removes the
 * discovery file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.AutoCAD.ApplicationServices;

namespace JalraTix.Tool.Mcp;

/// <summary>Live status snapshot for the drawing-editor console.</summary>
internal sealed class McpPipeHostStatus
{
    public bool Running { get; set; }
    public string PipeName { get; set; } = string.Empty;
    public string DiscoveryPath { get; set; } = string.Empty;
    /// <summary>
    /// Holds a short hash prefix, so the console can tell tokens apart without showing one.
    /// </summary>
    public string TokenFingerprint { get; set; } = string.Empty;
    public long Served { get; set; }
    public long Rejected { get; set; }
    public bool InFlight { get; set; }
    public string? LastClient { get; set; }
    public string? LastTool { get; set; }
    public DateTime? LastRequestUtc { get; set; }
}

/// <summary>
/// Per-process loopback interface for the MCP server: a named-pipe endpoint
/// + bearer token + discovery file. A malformed connection drops silently.
/// </summary>
internal sealed class McpPipeHost : IDisposable
{
    private readonly string _pipeName;
    private readonly string _token;
    private readonly IMcpScheduler _scheduler;
    private readonly McpToolDispatcher _dispatcher;
    private readonly Action<string> _log;
    private readonly CancellationTokenSource _cts = new();
    private Thread? _accept;
    /// <summary>
    /// Is 0 or 1 and only changes through Interlocked in RunAsync; a request that finds it at 1 is
    /// answered as busy instead of waiting behind the running one.
    /// </summary>
    private int _inFlight;
    /// <summary>
    /// Both counters change only through Interlocked, so Status can read them from another thread.
    /// A timed-out or faulted request adds to both _rejected and _served.
    /// </summary>
    private long _served;
    private long _rejected;
    private string? _lastClient;
    private string? _lastTool;
    private DateTime? _lastUtc;
    private string? _discoveryPath;

    public McpPipeHost(
        string pipeName,
        string token,
        IMcpScheduler scheduler,
        McpToolDispatcher dispatcher,
        Action<string>? log = null)
    {
        _pipeName = pipeName;
        _token = token;
        _scheduler = scheduler;
        _dispatcher = dispatcher;
        // A null logger becomes a no-op, so later calls need no null check.
        _log = log ?? (_ => { });
    }

    /// <summary>sheet-agent-m6-{pid}: pid-scoped so two sessions coexist.</summary>
    public static string PipeNameFor(int pid) => $"sheet-agent-m6-{pid}";

    /// <summary>256-bit token, base64.</summary>
    public static string NewToken()
    {
        // 32 random bytes are 256 bits; base64 turns them into 44 characters, the last one '='
        // padding.
        var bytes = McpRandom.Bytes(32);
        return Convert.ToBase64String(bytes);
    }

    /// <summary>
    /// Only reports whether the accept thread is alive, not whether a pipe instance is waiting.
    /// </summary>
    public bool Running => _accept is not null && _accept.IsAlive;

    /// <summary>
    /// SHA-256 gives 32 bytes, which is 64 hex digits once the dashes are removed; [..16] keeps the
    /// first 16 digits, that is 8 bytes.
    /// </summary>
    public McpPipeHostStatus Status => new()
    {
        Running = Running,
        PipeName = _pipeName,
        DiscoveryPath = _discoveryPath ?? string.Empty,
        // First 16 hex digits of the token's hash; never the full token.
        TokenFingerprint = BitConverter.ToString(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(_token))).Replace("-", "")[..16],
        Served = Interlocked.Read(ref _served),
        Rejected = Interlocked.Read(ref _rejected),
        InFlight = Interlocked.CompareExchange(ref _inFlight, 0, 0) != 0,
        LastClient = _lastClient,
        LastTool = _lastTool,
        LastRequestUtc = _lastUtc
    };

    public void Start(string discoveryDirectory, int pid, string pluginVersion, string product)
    {
        // Sweeping first clears files of dead pids. SweepStale skips this pid's own file, and
        // Write then overwrites it.
        McpDiscoveryFile.SweepStale(discoveryDirectory, pid);
        _discoveryPath = McpDiscoveryFile.Write(discoveryDirectory, pid, _pipeName, _token, pluginVersion, product);
        // A background thread does not keep the process alive while it is blocked in
        // WaitForConnection.
        _accept = new Thread(AcceptLoop) { IsBackground = true, Name = "sheet-agent MCP pipe" };
        _accept.Start();
        _log($"listening on {_pipeName} (pid {pid}); discovery {_discoveryPath}");
    }

    private void AcceptLoop()
    {
        while (!_cts.IsCancellationRequested)
        {
            NamedPipeServerStream? pipe = null;
            try
            {
                // MaxAllowedServerInstances lets the loop open the next instance while earlier
                // connections are still being served on pool threads.
                pipe = new NamedPipeServerStream(
                    _pipeName,
                    PipeDirection.InOut,
                    NamedPipeServerStream.MaxAllowedServerInstances,
                    PipeTransmissionMode.Byte,
                    PipeOptions.Asynchronous);
                pipe.WaitForConnection(); // blocking accept
                // Hand the per-connection work to the thread pool so the accept
                // loop can take the next connection; the drawing thread still
                // owns all AutoCAD work.
                var p = pipe;
                _ = ThreadPool.QueueUserWorkItem(_ => Handle(p));
                // After the handoff, the finally below must not dispose the pipe. It disposes one
                // only when a failure happened before the handoff.
                pipe = null; // ownership transferred to the task; do not dispose
            }
            catch (ObjectDisposedException) { return; }
            catch (IOException) { }
            finally { pipe?.Dispose(); }
        }
    }

    private void Handle(NamedPipeServerStream pipe)
    {
        // The using closes the pipe on every return path, including the early drops.
        using (pipe)
        {
                McpRequest? req;
                try
                {
                    req = McpTransport.ReadRequest(pipe);
                }
                catch (IOException) { return; }
                catch (ObjectDisposedException) { return; }

                // A null request gets no reply at all; the client only sees the pipe close.
                if (req is null) { return; } // malformed frame: silent drop

                // A failed write of the Unauthorized frame is ignored, since the client has
                // already gone.
                if (req.Token is null || !FixedTimeEquals(req.Token, _token))
                {
                    _ = Interlocked.Increment(ref _rejected);
                    try { McpTransport.WriteFrame(pipe, McpWire.Serialize(new McpResponse { Id = req.Id ?? string.Empty, Error = new McpError { Code = ErrorCodes.Unauthorized, Kind = "Unauthorized", Message = ErrorCodes.ErrorMessages[ErrorCodes.Unauthorized] } })); } catch (IOException) { }
                    return; // missing or wrong token: refused as unauthorized
                }

                // Bound every request within ConfirmDeadline and respond
                // deterministically.
                var tcs = new TaskCompletionSource<McpResponse>(
                    TaskCreationOptions.RunContinuationsAsynchronously);
                // Guards RunAsync so its body runs at most once per request, even if the scheduler
                // invokes the delegate again.
                var started = 0;
                async Task RunAsync()
                {
                    if (Interlocked.Exchange(ref started, 1) != 0)
                    {
                        return;
                    }
                    // The busy path completes the task with null, which is turned into a
                    // SheetLockContention reply when the final response is built.
                    if (Interlocked.Exchange(ref _inFlight, 1) == 1)
                    {
                        try { _ = await _dispatcher.RejectBusyAsync(req).ConfigureAwait(false); }
                        catch { }
                        _ = tcs.TrySetResult(null!);
                        return;
                    }
                    try
                    {
                        var resolved = await _dispatcher.ResolveAsync(req).ConfigureAwait(false);
                        tcs.TrySetResult(resolved.Response!);
                    }
                    catch (Exception ex)
                    {
                        tcs.TrySetException(ex);
                    }
                    finally
                    {
                        // Only the path that set _inFlight to 1 reaches this reset; the busy path
                        // returns before the try.
                        _ = Interlocked.Exchange(ref _inFlight, 0);
                    }
                }

                // The write flag is true only for run_action and apply_matchlines; every other
                // tool is posted as a read.
                _scheduler.Post(RunAsync, req.Tool is "run_action" or "apply_matchlines");
                McpResponse? res;
                try
                {
                    try
                    {
                        // When Wait returns false the deadline has passed, and the thrown
                        // TimeoutException routes into the catch below. A faulted task makes Wait
                        // throw instead, and that is handled by the general catch.
                        res = (tcs.Task.Wait(McpToolApis.ConfirmDeadline) ? tcs.Task : throw new TimeoutException()).GetAwaiter().GetResult();
                    }
                    catch (TimeoutException)
                    {
                        _ = Interlocked.Increment(ref _rejected);
                        try { _ = _dispatcher.RejectBusyAsync(req).GetAwaiter().GetResult(); }
                        catch
                        {
                            /* still emit a deterministic timed-out response */
                        }

                        res = new McpResponse
                        {
                            Id = req.Id ?? string.Empty,
                            Error = new McpError
                            {
                                // The drawing-thread wait elapsed.
                                Code = ErrorCodes.SheetLockContention,
                                Kind = "SheetLockContention",
                                Message = ErrorCodes.ErrorMessages[ErrorCodes.SheetLockContention]
                            }
                        };
                    }
                    catch (Exception ex)
                    {
                        _ = Interlocked.Increment(ref _rejected);
                        _log($"request {req.Tool} faulted: {ex}");
                        res = new McpResponse
                        {
                            Id = req.Id ?? string.Empty,
                            Error = new McpError
                            {
                                // Decode/dispatch fault; the exception is logged, not shipped.
                                Code = ErrorCodes.PluginCrash,
                                Kind = "DispatchFault",
                                Message = ErrorCodes.ErrorMessages[ErrorCodes.PluginCrash]
                            }
                        };
                    }
                }
                finally
                {
                    // Requests with no token are not stamped.
                    try
                    {
                        if (req.Token is not null)
                        {
                            McpStamp.Write(_token, req);
                        }
                    }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }
                    catch (Exception ex)
                    {
                        _log($"stamp write skipped: {ex.GetType().Name}");
                    }
                }

                // A null res comes only from the busy path; it gets the SheetLockContention code
                // with no Message set. Any other response has its Id forced back to the request's
                // Id.
                McpResponse final = res is null
                    ? new McpResponse { Id = req.Id ?? string.Empty,
                        Error = new McpError { Code = ErrorCodes.SheetLockContention, Kind = "DispatchFault" } }
                    : res with { Id = req.Id ?? string.Empty };
                // Counts every request that reaches this point, including timeouts and faults.
                _ = Interlocked.Increment(ref _served);
                _lastClient = req.Client;
                _lastTool = req.Tool;
                _lastUtc = DateTime.UtcNow;
                _log($"served {req.Tool} from {req.Client} -> {(res is null ? "timeout" : "response")}");
                try
                {
                    McpTransport.WriteFrame(pipe, McpWire.Serialize(final));
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
        }
    }

    /// <summary>Constant-time comparison for the shared token.</summary>
    private static bool FixedTimeEquals(string a, string b)
    {
        var ba = Encoding.UTF8.GetBytes(a);
        var bb = Encoding.UTF8.GetBytes(b);
        // A length mismatch returns early, so only equal-length inputs are compared without regard
        // to where they differ.
        if (ba.Length != bb.Length)
        {
            return false;
        }
        var diff = 0;
        for (var i = 0; i < ba.Length; i++)
        {
            // Every byte pair is XORed and ORed in, so the loop always runs the full length. For
            // example, 'b' (0x62) against 'c' (0x63) gives 1, diff stays nonzero, and the result
            // is false.
            diff |= ba[i] ^ bb[i];
        }
        return diff == 0;
    }

    internal sealed class PayloadTooLargeException : Exception { }

    /// <summary>First LF-terminated pipe line (at most <paramref name="max"/>
    /// bytes), or null on EOF.</summary>
    internal static string? ReadLine(Stream s, int max)
    {
        // Reads one byte at a time, so nothing past the LF is consumed from the stream.
        var buf = new List<byte>();
        while (true)
        {
            var b = s.ReadByte();
            if (b < 0)
            {
                // At EOF a partial line is returned as is, without the CR trim. An empty buffer at
                // EOF yields null.
                return buf.Count == 0 ? null : Encoding.UTF8.GetString([.. buf]);
            }
            if (b == (int)'\n')
            {
                return Encoding.UTF8.GetString([.. buf]).TrimEnd('\r');
            }
            // The check runs before a non-LF byte is added, so exactly max bytes followed by LF
            // still pass. With max 4, "abcd\n" returns "abcd" and "abcde" throws at 'e'.
            if (buf.Count >= max)
            {
                throw new PayloadTooLargeException();
            }
            buf.Add((byte)b);
        }
    }

    public void Dispose()
    {
        // Cancels the loop and removes the discovery file so clients stop finding this pipe. The
        // scheduler it was given is not disposed here.
        _cts.Cancel();
        if (_discoveryPath is not null)
        {
            McpDiscoveryFile.Delete(_discoveryPath);
        }
    }
}
