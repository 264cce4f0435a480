using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

/// <summary>
/// No member has an explicit value, so Rebuild is 0 and is the action taken by any CoverVpAction
/// that is never set.
/// </summary>
internal enum CoverVpAction
{
    /// <summary>Cover >= matchline; volatile or overrun -> rebuild the run.</summary>
    Rebuild,
    /// <summary>Reachable, not derivable, no valid number: ask.</summary>
    Ask,
    /// <summary>Covers so keep it (accepts an uncovered number: row 3a).</summary>
    Keep,
    /// <summary>Trust failed, keep it, this run only: loud warning, never numbered.</summary>
    KeepThisRun,
    /// <summary>User escaped the number prompt: neither rebuilt nor numbered, this run only.</summary>
    KeepEscaped,
    /// <summary>Rows 3/5: tiles while the alignment is in the DWG, ANSWERED not kept; real DWG.</summary>
    Revert,
    Cover,
    RevertToSheet,
    Cancel,
}
