/*
 * Holds the host-side shapes the MCP layer reads: a guard state string, a queued host command with
 * its queue, the session-integrity state objects, and descriptions of the open drawing and its
 * workflow. The queue reports no pending command and no current one. Every Inspect leaves its
 * object at its defaults, so the trust verdict stays Unverified, the permission and artifact flags
 * stay false, and the setting error stays "not verified".
 */
using System;
using System.Diagnostics;

namespace JalraTix.Tool.Mcp;

internal static class AcadIntegration
{
    internal static class ActionGuard
    {
        /// <summary>"DisabledInsecure" keeps the MCP host from starting.</summary>
        public static string State { get; set; } = "Enabled";
    }
}

/// <summary>A host command the assistant queued; nothing queues one.</summary>
internal sealed class McpQueuedCommand
{
    public string Nonce { get; set; }
    public string ResultCode { get; set; }
    public string LastSheetCode { get; set; }
    public Outcome Result { get; set; }
    /// <summary>
    /// Starts as an empty Body, so Snapshot.RawBody can be read without first checking Snapshot for
    /// null; Result has no such default and may be null.
    /// </summary>
    public Body Snapshot { get; set; } = new Body();

    internal sealed class Outcome { public bool IsOk { get; set; } public string Code { get; set; } }

    internal sealed class Body { public string RawBody { get; set; } }
}

internal static class McpCommandQueue
{
    public static int Pending => 0;

    public static McpQueuedCommand CurrentOrJustFinished() => null;

    public static void TouchDefer(string nonce) { }
}

/// <summary>
/// Unverified is 0, so a Verdict that is never assigned, as TrustState leaves it, reads as
/// Unverified.
/// </summary>
internal enum TrustVerdict { Unverified = 0, Trusted = 1 }

/// <summary>The session-integrity checks: none is verified, so the latch stays false.</summary>
internal sealed class TrustState
{
    public TrustVerdict Verdict { get; private set; }
    public static TrustState Inspect(string path, string version) => new TrustState();
}

internal sealed class PersistentSettingState
{
    public string Error { get; private set; } = "not verified";
    public void Inspect(string version) { }
}

internal sealed class BundlePermissionState
{
    public bool IsVerifiedMine { get; private set; }
    public void Inspect(TrustState trust) { }
}

internal sealed class RunningArtifactState
{
    public bool IdentityVerified { get; private set; }
    public bool StartupStartAllowed { get; private set; }
    public bool StartupSegmentsPreLoad { get; private set; }
    public void Inspect(string version) { }
}

/// <summary>The open drawing as the facade describes it.</summary>
internal sealed class McpDocumentInfo
{
    public string DatabaseFile { get; set; }
    public string WindowName { get; set; }
    public bool Titled { get; set; }
}

/// <summary>
/// Unknown is 0, so a McpWorkflowInfo whose PlacementMode is never set reports Unknown.
/// </summary>
internal enum MultiViewportPlacement { Unknown = 0, OnSingleSheet = 1, OnMultipleSheet = 2 }

internal sealed class McpWorkflowInfo
{
    /// <summary>The workflow key: a lane id of McpCapabilities.Lanes (PLAN_SHEETS, MULTI_VP, …).</summary>
    public string Lane { get; set; }
    public bool IsControlDrawing { get; set; }
    public bool IsProjectControl { get; set; }
    public MultiViewportPlacement PlacementMode { get; set; }
}
