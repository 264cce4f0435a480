namespace JalraTix.Tool
{
    /// <summary>One step of a guided support flow, as the support palette walks it.</summary>
    internal sealed class SupportFlowStep
    {
    }
}
