namespace JalraTix.Tool;

/// <summary>
/// The run ledger's row states; the strings are a contract read verbatim downstream.
/// </summary>
internal static class PcOutcome
{
    public const string Queued = "Queued";
    public const string Running = "Running";
    public const string Stamping = "Stamping";
    public const string Done = "Done";
    public const string Failed = "Failed";
    public const string TimedOut = "TimedOut";
    public const string Absent = "Absent";
}
