/*
 * Describes which entities a sweep should erase and how the sweep reacts to failures, as a set of
 * predicates and policy values that OwnedEntities.Erase reads. A static factory picks either a
 * layer test or an explicit id list. Chained instance methods then narrow it: each filter call
 * ANDs a new test after the previous one, each Keeping call ORs another exemption onto KeepTest,
 * and the remaining calls overwrite a single setting. The chained methods change and return the
 * same instance, so extending a shared scope changes it for every holder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace JalraTix.Tool
{
    internal sealed class EraseScope
    {
        // LayerOnly — on which layers.
        internal Func<string, bool> LayerTest { get; private set; }
                                   = l => true;

        // EntitiesOnly — which concrete entities.
        internal IEnumerable<ObjectId> IdSource { get; private set; }
        /// <summary>
        /// Starts as accept-all; OfType, WithStamp and WhereEntity wrap it so the earlier test runs
        /// first, e.g. Any().OfType&lt;Line&gt;().WhereEntity(f) calls f only for Line entities.
        /// </summary>
        internal Func<Entity, bool> Where { get; private set; }
                                   = e => true;

        // DoesNotKeep
        internal Func<ObjectId, bool> KeepTest { get; private set; }
                                   = id => false;

        // HandlesLocked.
        internal LockedLayerPolicy Locked { get; private set; } = LockedLayerPolicy.None;
        internal string UnlockLayerName { get; private set; }

        // WhenFailing + MarkResult.
        internal SweepCatch Catch { get; private set; } = SweepCatch.None;
        /// <summary>
        /// CollectCatch governs failures while testing entities and Catch those while erasing; left
        /// at None, a failure goes to FailureHandler and, during collection only, is counted as
        /// skipped.
        /// </summary>
        internal SweepCatch CollectCatch { get; private set; } = SweepCatch.None;
        internal bool SkipErasedIds { get; private set; } = true;
        internal string LogTag { get; private set; }

        // Choreography observers.
        internal Action<Entity> BeforeEraseAction { get; private set; }
        internal Action<Entity> AfterEraseAction { get; private set; }
        internal Action<ObjectId, Exception> FailureHandler { get; private set; }
        internal string DebugWipeTag { get; private set; }

        private EraseScope()
        {
        }

        internal static EraseScope Layer(string name)
        {
            // Layer names compare ordinally ignoring case, so "Dim" and "DIM" count as the same
            // layer.
            return new EraseScope
            {
                LayerTest = l => string.Equals(l, name, StringComparison.OrdinalIgnoreCase)
            };
        }

        internal static EraseScope Layers(IEnumerable<string> names)
        {
            // The set drops duplicate and case-variant names; an empty list yields a scope that
            // matches no layer.
            var set = new HashSet<string>(names, StringComparer.OrdinalIgnoreCase);
            var x = new EraseScope();
            x.LayerTest = l => set.Contains(l);
            return x;
        }

        internal static EraseScope LayerPrefix(params string[] prefixes)
        {
            var x = new EraseScope();
            // With no prefixes the loop never runs and every layer is rejected, while an
            // empty-string prefix matches every layer.
            x.LayerTest = l =>
            {
                foreach (var pre in prefixes)
                {
                    if (l.StartsWith(pre, StringComparison.OrdinalIgnoreCase))
                        return true;
                }

                return false;
            };
            return x;
        }

        internal static EraseScope LayerWhere(Func<string, bool> test)
        {
            var x = new EraseScope();
            x.LayerTest = test;
            return x;
        }

        internal static EraseScope Any()
        {
            return new EraseScope();
        }

        internal static EraseScope Ids(IEnumerable<ObjectId> ids)
        {
            var x = new EraseScope();
            // With IdSource set, the sweep tests only these ids instead of walking the block
            // record, and the layer, entity and keep tests still apply.
            x.IdSource = ids;
            return x;
        }

        internal EraseScope OfType<T>() where T : Entity
        {
            var prev = Where;
            Where = e => prev(e) && e is T;
            return this;
        }

        internal EraseScope WithStamp(Func<string, string, string, bool> sheetIdSheetNoRoleTest)
        {
            var prev = Where;
            // An entity whose stamp cannot be read fails here before the callback sees any values.
            Where = e => prev(e) && e.TryReadSheetStamp(
                               out var sid, out var sno, out var role)
                           && sheetIdSheetNoRoleTest(sid, sno, role);
            return this;
        }

        internal EraseScope WithRole(params string[] roles)
        {
            // Roles compare with default string equality, so case must match exactly.
            return WithStamp((sid, sno, role) => roles.Contains(role));
        }

        internal EraseScope WithRoleOrdinal(params string[] roles)
        {
            // Unlike WithRole, each entity's role passes through SheetRoleWipeKey first and is
            // then looked up case-insensitively.
            var rs = new HashSet<string>(roles, StringComparer.OrdinalIgnoreCase);
            return WithStamp((sid, sno, role) =>
                rs.Contains(role.SheetRoleWipeKey()));
        }

        internal EraseScope WhereEntity(Func<Entity, bool> filter)
        {
            var prev = Where;
            Where = e => prev(e) && filter(e);
            return this;
        }

        internal EraseScope Keeping(Func<ObjectId, bool> keep)
        {
            var prev = KeepTest;
            KeepTest = id => prev(id) || keep(id);
            return this;
        }

        internal EraseScope Keeping(ObjectId one)
        {
            var prev = KeepTest;
            KeepTest = id => prev(id) || id == one;
            return this;
        }

        internal EraseScope OnLocked(LockedLayerPolicy policy, string layerName = null)
        {
            Locked = policy;
            UnlockLayerName = layerName;
            return this;
        }

        internal EraseScope LogFailures(string tag)
        {
            LogTag = tag;
            return this;
        }

        internal EraseScope PropagateFailures(bool skipErasedIds = true)
        {
            // Sets both phases to rethrow; PropagateCollectFailures and PropagateEraseFailures
            // each set only one.
            Catch = SweepCatch.Propagate;
            CollectCatch = SweepCatch.Propagate;
            SkipErasedIds = skipErasedIds;
            return this;
        }

        internal EraseScope PropagateCollectFailures()
        {
            CollectCatch = SweepCatch.Propagate;
            return this;
        }

        internal EraseScope PropagateEraseFailures()
        {
            Catch = SweepCatch.Propagate;
            return this;
        }

        internal EraseScope OnFailure(Action<ObjectId, Exception> handler)
        {
            // Only one handler is held, so a later call replaces it.
            FailureHandler = handler;
            return this;
        }

        internal EraseScope BeforeErase(Action<Entity> action)
        {
            // Replaces any earlier action rather than chaining it, unlike the filter methods.
            BeforeEraseAction = action;
            return this;
        }

        internal EraseScope AfterErase(Action<Entity> action)
        {
            AfterEraseAction = action;
            return this;
        }

        internal EraseScope DebugWipe(string helperName)
        {
            DebugWipeTag = helperName;
            return this;
        }
    }
}
