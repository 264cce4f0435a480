/*
 * Maps workflow mode values to the uppercase strings kept in storage and back. The stored names
 * differ from the enum names: Begin is "NEWPLAN" and Redraw is "CENTERED".
 */
using System;
using System.Runtime.Versioning;

namespace JalraTix.Tool;

/// <summary>String <-> enum conversion for stored workflow mode values.</summary>
internal static class WorkflowModeRecord
{
    /// <summary>Parse a stored value into the enum. Null/empty/invalid -> NotStarted.</summary>
    public static WorkflowMode Parse(string raw)
    {
        // Null becomes empty, then the text is trimmed and upper-cased invariantly, so " edit "
        // yields BoundEdit.
        switch ((raw ?? "").Trim().ToUpperInvariant())
        {
            case "NEWPLAN":  return WorkflowMode.Begin;
            case "EDIT":     return WorkflowMode.BoundEdit;
            case "MATCH":    return WorkflowMode.Match;
            case "ALTERCUT": return WorkflowMode.AlterCut;
            case "CENTERED":    return WorkflowMode.Redraw;
            // "NOTSTARTED", as written by ToRecord, also lands here, so every named mode
            // round-trips.
            default:         return WorkflowMode.NotStarted;
        }
    }

    /// <summary>Enum -> stored string.</summary>
    public static string ToRecord(this WorkflowMode mode) => mode switch
    {
        WorkflowMode.Begin    => "NEWPLAN",
        WorkflowMode.BoundEdit   => "EDIT",
        WorkflowMode.Match       => "MATCH",
        WorkflowMode.AlterCut    => "ALTERCUT",
        WorkflowMode.Redraw      => "CENTERED",
        WorkflowMode.NotStarted  => "NOTSTARTED",
        _                           => throw new ArgumentOutOfRangeException(nameof(mode)),
    };
}
