using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using JalraTix.Tool;

namespace JalraTix.Tool;

/// <summary>
/// Host-themed chooser for the Rebuild Key Map source: the sheet tiles in the current drawing
/// or a separate Key Plan control drawing. The two sources are mutually exclusive.
/// </summary>
internal class KeymapSourceDialog : ChoiceButtonDialog
{
    /// <summary>
    /// Cancelled is the first member, so a default Mode value means cancelled.
    /// </summary>
    internal enum Mode
    {
        /// <summary>User abandoned the dialog (Cancel/ESC/X). Caller must short-circuit
        /// and return — no rebuild runs.</summary>
        Cancelled,
        /// <summary>Pull authored positions from project-def-owned tiles in the active
        /// drawing.</summary>
        CurrentDrawing,
        /// <summary>Pull authored positions from a separate key_plan DWG's tile set.</summary>
        KeyPlan
    }

    /// <summary>
    /// The options are listed in the same order as the Mode members that follow Cancelled.
    /// </summary>
    private static readonly List<(string Text, string Description)> Options = new()
    {
        ("Current Drawing", "Build the key map from the sheet tiles already in THIS drawing."),
        ("Key Plan",        "Use a separate Key Plan control drawing as the tile source — you'll pick the "
                          + ".dwg (it must have a SheetAgent project definition beside it). Use this when "
                          + "the key plan lives in a master/control file rather than the current drawing."),
    };

    /// <summary>The chosen source, or <see cref="Mode.Cancelled"/> if the dialog was dismissed.
    /// The caller MUST short-circuit on Cancelled.</summary>
    public Mode Picked { get; } = Mode.Cancelled;
}
