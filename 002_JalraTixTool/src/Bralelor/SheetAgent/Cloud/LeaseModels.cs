using System;

namespace Bralelor.SheetAgent.Cloud;

/// <summary>Cached authorized lease from the seat server.</summary>
internal sealed class LeaseState
{
    public string? LeaseId { get; set; }
    public string? LeaseToken { get; set; }
    public DateTime IssuedAtUtc { get; set; }
    public DateTime ExpiresAtUtc { get; set; }
    public int OfflineGraceHours { get; set; }
    public int SeatsInUse { get; set; }
    public int SeatCount { get; set; }
    public int IdleMinutes { get; set; }

    /// <summary>
    /// Copies every property one by one, so a property added to LeaseState must also be added here
    /// or clones will silently drop it.
    /// </summary>
    public LeaseState Clone() => new()
    {
        LeaseId = LeaseId,
        LeaseToken = LeaseToken,
        IssuedAtUtc = IssuedAtUtc,
        ExpiresAtUtc = ExpiresAtUtc,
        OfflineGraceHours = OfflineGraceHours,
        SeatsInUse = SeatsInUse,
        SeatCount = SeatCount,
        IdleMinutes = IdleMinutes,
    };
}

/// <summary>Why the seat server refused to grant a lease.</summary>
internal sealed class LeaseRefusal
{
    public string Reason { get; set; } = "";
    public int SeatsInUse { get; set; }
    public int SeatCount { get; set; }
    public DateTime? NextSeatFreeAtUtc { get; set; }
    public DateTime AtUtc { get; set; }
}

/// <summary>
/// Outcome of deciding whether a startup may proceed:
/// - <see cref="Allow"/>: proceed.
/// - <see cref="Block"/> with a message: stop early with that message.
/// </summary>
internal readonly struct SeatDecision
{
    private readonly bool _allowed;
    /// <summary>
    /// A default SeatDecision has _allowed false and a null Message, so an uninitialised value
    /// reads as a block with no text.
    /// </summary>
    private SeatDecision(bool allowed, string? message) { _allowed = allowed; Message = message; }
    public bool Allowed => _allowed;
    public string? Message { get; }
    public static SeatDecision Allow() => new(true, null);
    public static SeatDecision Block(string message) => new(false, message);
}
