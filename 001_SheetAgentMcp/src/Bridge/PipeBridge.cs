/*
 * Sends one tool call to the plugin over a named pipe and returns a BridgeResponse instead of
 * throwing for timeouts and broken connections. Each call locates the session afresh, opens a new
 * pipe, writes one newline-terminated JSON request and reads one newline-terminated JSON reply,
 * then closes the pipe. Whether the call writes picks the timeout and decides whether running out
 * of time is reported as a timeout or as awaiting input. Cancellation by the caller is not caught
 * and reaches the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace SheetAgent.Mcp.Bridge;

internal sealed class PipeBridge : IPluginBridge
{
	private readonly ISessionLocator _locator;

	private readonly ILogger<PipeBridge> _log;

	private readonly TimeSpan _readTimeout;

	private readonly TimeSpan _writeTimeout;

	public PipeBridge(ISessionLocator locator, ILogger<PipeBridge> log)
		: this(locator, log, (TimeSpan?)null, (TimeSpan?)null)
	{
	}

	/// <summary>
	/// Lets callers supply shorter timeouts; null keeps the protocol defaults.
	/// </summary>
	internal PipeBridge(ISessionLocator locator, ILogger<PipeBridge> log, TimeSpan? readTimeout = null, TimeSpan? writeTimeout = null)
	{
		_locator = locator;
		_log = log;
		_readTimeout = readTimeout ?? BridgeProtocol.ReadTimeout;
		_writeTimeout = writeTimeout ?? BridgeProtocol.WriteTimeout;
	}

	public async Task<BridgeResponse> CallAsync(string tool, object? args, string? client, bool isWrite, CancellationToken ct)
	{
		BridgeRequest request = new BridgeRequest
		{
			Tool = tool,
			Client = client,
			Args = ((args == null) ? ((JsonElement?)null) : new JsonElement?(JsonSerializer.SerializeToElement(args, BridgeProtocol.Json)))
		};
		// Locating on every call picks up a session that started or ended since the last call.
		SessionDiscovery session = _locator.Locate();
		if (session == null)
		{
			return BridgeResponse.Fail(request.Id, "no_session");
		}
		// The token comes from the discovery record, so a request cannot be sent before a session
		// is found.
		request.Token = session.Token;
		TimeSpan timeout = (isWrite ? _writeTimeout : _readTimeout);
		Stopwatch clock = Stopwatch.StartNew();
		try
		{
			// The linked source fires on either the caller's token or the call's own timeout, and
			// the catch below tells them apart.
			using (CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(ct))
			{
				cts.CancelAfter(timeout);
				// CurrentUserOnly limits the connection to a pipe owned by the same user.
				NamedPipeClientStream pipe = new NamedPipeClientStream(".", session.PipeName, PipeDirection.InOut, PipeOptions.Asynchronous | PipeOptions.CurrentUserOnly);
				try
				{
					// Connect waits at most 3000 ms; when that expires it throws TimeoutException,
					// which is reported as no_session.
					await pipe.ConnectAsync((int)BridgeProtocol.ConnectTimeout.TotalMilliseconds, cts.Token);
					string text = JsonSerializer.Serialize(request, BridgeProtocol.Json);
					byte[] payload = Encoding.UTF8.GetBytes(text + "\n");
					// Size is checked after serialization and before anything is written, so an
					// oversize request never reaches the plugin.
					if (payload.Length > 262144)
					{
						return BridgeResponse.Fail(request.Id, "bad_request", "The request is too large.");
					}
					await pipe.WriteAsync(payload, cts.Token);
					await pipe.FlushAsync(cts.Token);
					string? line = await ReadLineAsync(pipe, 1048576, cts.Token);
					if (line == null)
					{
						return BridgeResponse.Fail(request.Id, "transport_error", "The plugin closed the pipe without answering.");
					}
					BridgeResponse? bridgeResponse = JsonSerializer.Deserialize<BridgeResponse>(line, BridgeProtocol.Json);
					if (bridgeResponse == null)
					{
						return BridgeResponse.Fail(request.Id, "transport_error", "The plugin's answer could not be read.");
					}
					// A plugin failure with a code but no message gets the explained text for that
					// code.
					if (!bridgeResponse.Ok && string.IsNullOrEmpty(bridgeResponse.Message) && bridgeResponse.Error != null)
					{
						bridgeResponse.Message = BridgeErrors.Explain(bridgeResponse.Error);
					}
					// A zero duration from the plugin is replaced by the time measured here, which
					// includes connecting and transfer.
					if (bridgeResponse.DurationMs == 0L)
					{
						bridgeResponse.DurationMs = clock.ElapsedMilliseconds;
					}
					return bridgeResponse;
				}
				finally
				{
					if (pipe != null)
					{
						await pipe.DisposeAsync();
					}
				}
			}
		}
		catch (OperationCanceledException) when (!ct.IsCancellationRequested)
		{
			_log.LogWarning("{Tool} timed out after {Ms} ms", tool, clock.ElapsedMilliseconds);
			// The filter means this only catches the call's own timeout; cancellation requested by
			// the caller propagates.
			return BridgeResponse.Fail(request.Id, isWrite ? "awaiting_input_in_civil3d" : "timeout");
		}
		catch (TimeoutException)
		{
			return BridgeResponse.Fail(request.Id, "no_session", "SheetAgent advertised a session but did not accept the connection; Civil 3D may be starting or closing.");
		}
		catch (Exception ex2) when (ex2 is IOException || ex2 is UnauthorizedAccessException || ex2 is JsonException)
		{
			// Also covers the size-limit IOException from ReadLineAsync and JSON that fails to
			// parse.
			_log.LogWarning(ex2, "{Tool} transport failure", tool);
			return BridgeResponse.Fail(request.Id, "transport_error", "The connection to SheetAgent broke or its answer could not be read; the connector's log has the detail.");
		}
	}

	/// <summary>
	/// Reads until the first newline or end of stream and returns the bytes before the newline as
	/// UTF-8; any bytes after the newline in the same chunk are dropped. The limit is checked only
	/// after a chunk without a newline is appended, so the buffer can pass maxBytes by up to one
	/// 16384-byte chunk before the exception; a chunk holding the newline is never checked against
	/// the limit.
	/// </summary>
	private static async Task<string?> ReadLineAsync(Stream stream, int maxBytes, CancellationToken ct)
	{
		MemoryStream buffer = new MemoryStream();
		byte[] chunk = new byte[16384];
		while (true)
		{
			int read = await stream.ReadAsync(chunk, ct);
			if (read == 0)
			{
				break;
			}
			int newline = Array.IndexOf(chunk, (byte)10, 0, read);
			if (newline >= 0)
			{
				buffer.Write(chunk, 0, newline);
				break;
			}
			buffer.Write(chunk, 0, read);
			if (buffer.Length > maxBytes)
			{
				throw new IOException("The plugin's answer exceeded the size limit.");
			}
		}
		// An empty line and a stream that closes before sending anything both return null, which
		// the caller reports as the pipe closing without an answer.
		if (buffer.Length == 0L)
		{
			return null;
		}
		return Encoding.UTF8.GetString(buffer.GetBuffer(), 0, (int)buffer.Length);
	}
}
