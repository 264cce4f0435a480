/*
 * Erases entities of a block table record in two passes driven by an EraseScope. Collect opens
 * each candidate for read, taken from the scope's id list or else from the record itself, and
 * keeps ids that pass the layer and entity tests and are not exempted. EraseEach then opens those
 * ids for write and erases each entity between the before and after callbacks. The erased and
 * skipped counts go into an EraseResult together with the scope's log tag.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using ErrorStatus = Autodesk.AutoCAD.Runtime.ErrorStatus;

namespace JalraTix.Tool
{
    internal static class OwnedEntities
    {
        internal static EraseResult Erase(BlockTableRecord btr, Transaction tr, EraseScope scope)
        {
            // Collecting every id first means nothing is erased while Walk is still enumerating
            // btr.
            var toErase = Collect(btr, tr, scope, out var skipped);
            var erased = EraseEach(toErase, tr, scope);
            return EraseResult.Create(erased, skipped, scope.LogTag);
        }

        private static List<ObjectId> Collect(BlockTableRecord btr, Transaction tr,
            EraseScope scope, out int skipped)
        {
            var toErase = new List<ObjectId>();
            int skip = 0;

            foreach (ObjectId id in scope.IdSource ?? Walk(btr))
            {
                try
                {
                    // Objects that are not entities are passed over without being counted as
                    // skipped.
                    var ent = tr.GetObject(id, OpenMode.ForRead, false) as Entity;
                    if (ent == null)
                        continue;

                    if (!scope.LayerTest(ent.Layer))
                        continue;

                    if (!scope.Where(ent))
                        continue;

                    if (scope.KeepTest(id))
                        continue;

                    toErase.Add(id);
                }
                catch (System.Exception ex)
                {
                    // Swallow drops the id silently and Propagate rethrows; any other policy
                    // counts the id as skipped and reports it to FailureHandler.
                    if (scope.CollectCatch == SweepCatch.Swallow)
                        continue;
                    if (scope.CollectCatch == SweepCatch.Propagate)
                        throw;

                    skip++;
                    scope.FailureHandler?.Invoke(id, ex);
                }
            }

            skipped = skip;
            return toErase;
        }

        private static IEnumerable<ObjectId> Walk(BlockTableRecord btr)
        {
            // Yields ids lazily and disposes the enumerator when iteration ends or is abandoned.
            using (var it = btr.GetEnumerator())
            {
                while (it.MoveNext())
                    yield return it.Current;
            }
        }

        private static int EraseEach(List<ObjectId> toErase, Transaction tr,
            EraseScope scope)
        {
            int erased = 0;

            foreach (var id in toErase)
            {
                try
                {
                    // Ids are reopened for write here, since Collect only read them.
                    var ent = tr.GetObject(id, OpenMode.ForWrite, false) as Entity;
                    if (ent == null)
                        continue;

                    scope.BeforeEraseAction?.Invoke(ent);
                    ent.Erase(true);
                    scope.AfterEraseAction?.Invoke(ent);
                    // The count rises only after AfterEraseAction returns, so if that action
                    // throws, the entity is already erased but not counted.
                    ++erased;
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    // Erase-phase failures follow the same policy as in Collect, but they never
                    // add to the skipped count.
                    if (scope.Catch == SweepCatch.Swallow)
                        continue;
                    if (scope.Catch == SweepCatch.Propagate)
                        throw;

                    scope.FailureHandler?.Invoke(id, ex);
                }
                catch (System.Exception ex)
                {
                    if (scope.Catch == SweepCatch.Swallow)
                        continue;
                    if (scope.Catch == SweepCatch.Propagate)
                        throw;

                    scope.FailureHandler?.Invoke(id, ex);
                }
            }

            return erased;
        }
    }
}
