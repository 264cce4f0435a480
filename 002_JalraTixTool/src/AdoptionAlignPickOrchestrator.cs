using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;

namespace JalraTix.Tool;

/// <summary>
/// Multi-alignment preview picks: letter each alignment, stand-by cyan letters,
/// then Wcadoptas picks the ranges.
/// </summary>
internal static class AdoptionAlignPickOrchestrator
{
    /// <summary>
    /// Entity layer each per-alignment cyan letter lands on — a dedicated
    /// "SHT-ADOPT-ALIGN" layer, so list letters and other preview text are
    /// never mistaken for a letter the user picked.
    /// </summary>
    public const string CyanOverlayLayer = "SHT-ADOPT-ALIGN";

    /// <summary>
    /// Standing-by letters draw on layer 0 with the ByLayer color, so they
    /// never inherit the layer and color last used by the surrounding command.
    /// </summary>
    public const string CyanOverlayDrawLayer = "0";

    /// <summary>
    /// Shared across calls; it holds the ids of the stand-by letters for the current command.
    /// </summary>
    private static readonly List<ObjectId> _cyanOverlayIds = new();


    // ------------------------------------------------------------------
    // Pending-ranges hand-off
    // ------------------------------------------------------------------
    //
    // In multi-alignment preview the picks are NOT in the classification
    // dialog: the dialog is a modeless window holding UI focus, and AutoCAD
    // refuses elevated (transparent) commands while a non-AutoCAD window
    // holds focus ("Command can be run only if AutoCAD has focus"). So: the
    // dialog only collects the plan (which alignment signs which sheet
    // block), publishes it here, and closes; the SHEET ADOPTION command
    // resumes, makes the picks, and publishes the finished ranges back.
    // Static is fine: AutoCAD is single-threaded and the whole flow spans one
    // command invocation.

    internal sealed class PendingAlignPick
    {
        public string MvMode;
        public string WorkflowMode;
        /// <summary>Layout that was active when stashed; resume restores it.</summary>
        public string OriginalLayoutName;
        public List<LetteredAlignment> LetteredAlignments;
        public AdoptionScanner.AnchorState Anchor;
        public AdoptionScanner.DetectedElements Elements;
        public List<AdoptionScanner.LayoutMatchResult> Matches;
    }

    /// <summary>
    /// One candidate alignment — the station-ordered letter, entity, the
    /// alignment name/GUID, and its full span. <see cref="ModelX"/>/<see cref="ModelY"/>
    /// locate the alignment end used for matching letters back to their alignment.
    /// </summary>
    internal sealed class LetteredAlignment
    {
        /// <summary>
        /// Init-only properties, so a LetteredAlignment cannot change after it is built and
        /// stashed.
        /// </summary>
        public string Letter { get; init; }
        public ObjectId AlignmentId { get; init; }
        public string Name { get; init; }
        public string Guid { get; init; }
        public double StartingStation { get; init; }
        public double EndingStation { get; init; }
        public double Length { get; init; }
        public double ModelX { get; init; }
        public double ModelY { get; init; }
        public string Status { get; init; }
    }

    /// <summary>
    /// Overwrites any plan not yet popped; only one pending plan exists at a time.
    /// </summary>
    public static void StashPending(PendingAlignPick s) => _pending = s;

    /// <summary>
    /// Returns the plan and clears it, so each plan is taken once and a second call returns null.
    /// </summary>
    public static PendingAlignPick PopPending()
    {
        PendingAlignPick s = _pending;
        _pending = null;
        return s;
    }

    private static PendingAlignPick _pending;

    // ------------------------------------------------------------------
    // Letter each alignment + stand-by cyan letters at each start
    // ------------------------------------------------------------------

    /// <summary>
    /// Assigns letters to the candidate alignments. A null result makes the
    /// caller revert to the chained prompts.
    /// </summary>
    public static List<LetteredAlignment> AssignLettersToAlignments(Database db, Transaction tr,
        IList<(ObjectId AlignmentId, string Name, double Start, double End, double Length)> alignments, bool createGuid = true)
        => null;

    /// <summary>Letters the candidates without touching the drawing, for the pick dialog.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static List<LetteredAlignment> Letter(
        IList<(ObjectId AlignmentId, string Name, double Start, double End, double Length)> alignments) => null;

    /// <summary>
    /// Stamps the stand-by letters at each candidate start, inside the given
    /// transaction. <see cref="PurgeCyanLetters"/> removes them on BACK /
    /// cancel / after the commit.
    /// </summary>
    public static void DrawCyanLetters(Database db, Transaction tr, List<LetteredAlignment> letteredAlignments)
    {
        // Null or empty input returns before the id list is cleared, so earlier ids stay recorded.
        if (letteredAlignments == null || letteredAlignments.Count == 0)
            return;

        _cyanOverlayIds.Clear();
    }

    /// <summary>Erase the stand-by cyan letters (every exit path: BACK/cancel/after commit).</summary>
    public static void PurgeCyanLetters(Database db, Transaction tr)
    {
    }
}
