/*
 * Plain mutable holders. McpLastCommand records one command run's name, timing, nonce, result and
 * outcome text. McpCommandOutcome reports whether a command ran; Ran starts true and Warnings
 * starts as an empty list.
 */
using System.Collections.Generic;

#nullable disable
namespace JalraTix.Tool.Mcp;

internal sealed class McpLastCommand
{
	public string Name { get; set; }

	public long DurationMs { get; set; }

	public string Nonce { get; set; }

	public string ResultCode { get; set; }

	public string Sheet { get; set; }

	public long StartedTick { get; set; }

	public string Outcome { get; set; }

	public string LastCommandLine { get; set; }
}

internal sealed class McpCommandOutcome
{
	public bool Ran { get; set; } = true;


	public bool CancelledByRefusal { get; set; }

	public List<string> Warnings { get; set; } = new List<string>();


	public string Error { get; set; }

	public string ExtraJsonPath { get; set; }
}
