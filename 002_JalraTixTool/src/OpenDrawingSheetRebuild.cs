using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// The sheet cache does not pick up named-object-dictionary data until the affected
    /// document is rebuilt. <c>SetPlanViewTitles</c> can rename legacy "SHEET N" layouts,
    /// so the cache would still hold the old numbering for the next command. Written
    /// documents are noted here and rebuilt on the next idle tick rather than inline.
    /// </summary>
    internal static class OpenDrawingSheetRebuild
    {
        /// <summary>
        /// Holds one entry per document, matched by reference. The flag is the OR of every
        /// layerRecords value noted for it.
        /// </summary>
        private static readonly List<KeyValuePair<Document, bool>> _noted =
            new List<KeyValuePair<Document, bool>>();

        private static bool _idleWired;
        private static int _idleFaults; // consecutive Rebuild failures; capped so a
                                        // per-document fault can't rebuild every tick forever

        internal static void Note(Document written, bool layerRecords)
        {
            if (written == null) return;
            for (int i = 0; i < _noted.Count; i++)
            {
                if (!ReferenceEquals(_noted[i].Key, written)) continue;
                // The OR keeps a later note without layer records from dropping an earlier request
                // for them.
                _noted[i] = new KeyValuePair<Document, bool>(written, _noted[i].Value || layerRecords);
                return;
            }
            _noted.Add(new KeyValuePair<Document, bool>(written, layerRecords));
            // The idle handler is attached only once. Unwire clears the flag so the next Note
            // attaches it again.
            if (_idleWired) return;
            Application.Idle += OnIdle;
            _idleWired = true;
        }

        /// <summary>
        /// Pending notes are dropped as well, so nothing queued before a reset is rebuilt
        /// afterwards.
        /// </summary>
        internal static void Reset() { _noted.Clear(); _idleFaults = 0; Unwire(); }

        // Detach the idle handler and let the next Note() wire it again.
        private static void Unwire()
        {
            if (!_idleWired) return;
            try { Application.Idle -= OnIdle; } catch { }
            _idleWired = false;
        }

        private static void OnIdle(object sender, System.EventArgs e)
        {
            // Only the active document is rebuilt. Entries for other documents wait until that
            // document is active on an idle tick.
            if (!IntervalGuard.Intervening || _noted.Count == 0) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            if (doc == null) return;
            // The loop runs backwards so RemoveAt does not shift entries still to be visited.
            for (int i = _noted.Count - 1; i >= 0; i--)
            {
                if (!ReferenceEquals(_noted[i].Key, doc)) continue;
                bool layerRecords = _noted[i].Value;
                // The entry is removed before the rebuild so a failing document is not retried
                // from this list on later ticks.
                _noted.RemoveAt(i);
                Rebuild(doc, layerRecords);
            }
        }

        private static void Rebuild(Document doc, bool layerRecords)
        {
            if (doc == null || doc.IsDisposed) return;
            // Make the next read honest: bumps the revision store's read-through epoch so
            // the scale is re-read from the just-written record instead of being served
            // from before the change.
            V2RevisionStore.NoteExternalChange();
            try
            {
                V2RevisionStore.RebuildDocumentNow(doc, syncIconLayerRecords: layerRecords);
                _idleFaults = 0;
            }
            catch (System.Exception ex)
            {
                doc.Editor.WriteMessage(
                    "\nSheet cache rebuild for \"" + doc.Name + "\" failed after the revision"
                    + " change was written (" + ex.GetType().Name
                    + "). A fast reload (FASTLOAD=2) rebuilds it on the next command.\n");
            }
            finally
            {
                // Counted once per pass, so the handler cannot stay wired without end.
                if (++_idleFaults >= 3) Unwire();
            }
        }
    }
}
