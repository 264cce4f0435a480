using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Dialog-only alignment picker orchestration. Surfaces an
    /// <see cref="AlignmentPickDialog"/>, handles the OK / Cancel / Pick on Map
    /// states, and dispatches the canvas-pick path back through
    /// <see cref="AlignmentPickDialog.Action"/>.
    /// </summary>
    internal static class AlignmentPickerOrchestrator
    {
        /// <summary>
        /// Surfaces the modal pick dialog. When the dialog closes with
        /// ActionType.PickRequested, runs an on-screen pick narrowed to the
        /// input alignment list and returns the hit; an empty pick reopens
        /// the dialog.
        /// </summary>
        public static AdoptionAlignPickOrchestrator.LetteredAlignment PickWithDialog(
            Database db,
            Editor ed,
            IList<(ObjectId, string, double, double, double)> alignments,
            string title = "Pick Alignment",
            string noteText = null)
        {
            // Letters are assigned once, so every reopened dialog and the on-screen pick share the
            // same lettered list.
            var lettered = AdoptionAlignPickOrchestrator.Letter(alignments);

            while (true)
            {
                // A fresh dialog on each pass starts with Action Cancelled and nothing selected.
                var dialog = new AlignmentPickDialog(lettered, title, noteText);
                var dr = Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(dialog);

                // Applied with no selection falls through to the cancelled return.
                if (dialog.Action == AlignmentPickDialog.ActionType.Applied && dialog.SelectedAlignment != null)
                    return dialog.SelectedAlignment;

                if (dialog.Action == AlignmentPickDialog.ActionType.PickRequested)
                {
                    var pickResult = PickAlignmentOnScreen(ed, lettered);
                    if (pickResult != null) return pickResult;
                    // Empty pick: reopen the dialog so the user is not silently aborted
                    continue;
                }

                return null;  // Cancelled
            }
        }

        /// <summary>
        /// Selects an alignment on screen via PromptNestedEntityOptions. Filters to entities in
        /// the <paramref name="lettered"/> slice, so a click on any other entity type is not
        /// treated as a successful pick.
        /// </summary>
        private static AdoptionAlignPickOrchestrator.LetteredAlignment PickAlignmentOnScreen(
            Editor ed, List<AdoptionAlignPickOrchestrator.LetteredAlignment> lettered)
        {
            var lookup = new Dictionary<ObjectId, AdoptionAlignPickOrchestrator.LetteredAlignment>();
            foreach (var l in lettered) lookup[l.AlignmentId] = l;
            // With nothing to match, no prompt is shown and the caller reopens the dialog.
            if (lookup.Count == 0) return null;

            var nested = new PromptNestedEntityOptions("\nClick alignment in Civil Setup drawing: ");
            var res = ed.GetNestedEntity(nested);
            // Escape or an empty pick returns null, which also reopens the dialog rather than
            // aborting.
            if (res.Status != PromptStatus.OK || res.ObjectId.IsNull) return null;

            // Only ids from the input list count. The picked nested entity must itself be one of
            // the alignments.
            if (lookup.TryGetValue(res.ObjectId, out var hit)) return hit;
            return null;
        }
    }
}
