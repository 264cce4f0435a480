/*
 * Chooses which running plugin session to talk to from the JSON records in the discovery folder.
 * ReadLiveSessions keeps only records that parse, carry a pid, pipe name and token, match protocol
 * 1 and belong to a process still running; Locate then picks among them. The constructor taking
 * delegates lets the folder, the liveness check and the pinned pid be swapped without touching the
 * process table or environment.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.Extensions.Logging;

namespace SheetAgent.Mcp.Bridge;

internal sealed class SessionLocator : ISessionLocator
{
	public const string PidEnvVar = "SHEETAGENT_MCP_PID";

	private readonly string _directory;

	private readonly Func<int, bool> _isAlive;

	/// <summary>
	/// Read on each Locate, so a change to the variable applies to the next call.
	/// </summary>
	private readonly Func<string?> _pinnedPid;

	public SessionLocator()
		: this(BridgeProtocol.DiscoveryDirectory, ProcessIsAlive, () => Environment.GetEnvironmentVariable("SHEETAGENT_MCP_PID"))
	{
	}

	internal SessionLocator(string directory, Func<int, bool> isAlive, Func<string?> pinnedPid)
	{
		_directory = directory;
		_isAlive = isAlive;
		_pinnedPid = pinnedPid;
	}

	public SessionDiscovery? Locate()
	{
		List<SessionDiscovery> sessions = ReadLiveSessions();
		if (sessions.Count == 0)
		{
			return null;
		}
		// When a pid is pinned, only that session is returned, or null when it is not live; there
		// is no fallback to the newest.
		if (int.TryParse(_pinnedPid(), out var pid))
		{
			return sessions.FirstOrDefault((SessionDiscovery s) => s.Pid == pid);
		}
		// Otherwise the most recently started session wins.
		return sessions.OrderByDescending((SessionDiscovery s) => s.StartedUtc).First();
	}

	internal List<SessionDiscovery> ReadLiveSessions()
	{
		List<SessionDiscovery> sessions = new List<SessionDiscovery>();
		if (!Directory.Exists(_directory))
		{
			return sessions;
		}
		foreach (string path in Directory.EnumerateFiles(_directory, "*.json"))
		{
			SessionDiscovery? s;
			try
			{
				s = JsonSerializer.Deserialize<SessionDiscovery>(File.ReadAllText(path), BridgeProtocol.Json);
			}
			catch
			{
				continue;
			}
			if (s != null && s.Pid > 0 && !string.IsNullOrEmpty(s.PipeName) && !string.IsNullOrEmpty(s.Token) && s.Protocol == 1 && _isAlive(s.Pid))
			{
				sessions.Add(s);
			}
		}
		return sessions;
	}

	/// <summary>
	/// A pid with no process makes GetProcessById throw, which counts as not alive.
	/// </summary>
	private static bool ProcessIsAlive(int pid)
	{
		try
		{
			using Process process = Process.GetProcessById(pid);
			return !process.HasExited;
		}
		catch
		{
			return false;
		}
	}
}
