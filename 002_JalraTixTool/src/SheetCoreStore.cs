/*
 * Loads and saves plan and MV sheet records in an AutoCAD Database, using a Transaction the caller
 * supplies. Each loader first reads the core store under SheetCore.RECORD_PLAN or
 * SheetCore.RECORD_MV. Only when that yields nothing does it fall back to the legacy manifest,
 * converting each SheetIndexEntry through SheetCoreAdapter.FromLegacy. The returned tuple pairs
 * the records with a LoadSource that tells the caller which path produced them.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.DatabaseServices;
using JalraTix.Tool;

namespace JalraTix.Tool
{
    internal static class SheetCoreStore
    {
        /// <summary>
        /// CoreJson means the core store returned at least one record. LegacyFallback means a
        /// legacy manifest was converted. Empty means the core result was null or empty and the
        /// legacy manifest was null.
        /// </summary>
        internal enum LoadSource { CoreJson, LegacyFallback, Empty }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static (Dictionary<string, SheetCoreRecord> records, LoadSource src) LoadPlanRecords(Database db, Transaction tr)
        {
            var records = LoadFromCore(db, tr, SheetCore.RECORD_PLAN);
            // A null core result and an empty one are treated alike, so an existing but empty core
            // record still triggers the legacy lookup.
            if (records == null || records.Count == 0)
            {
                var legacy = LoadLegacyPlanManifest(db, tr);
                // Any non-null legacy manifest is used here, even one with zero entries. That case
                // returns an empty dictionary tagged LegacyFallback rather than Empty.
                if (legacy != null)
                {
                    // Keys carry over unchanged: legacy keys A and B become converted[A] and
                    // converted[B], each built with SheetType.PLN and no project GUID.
                    var converted = new Dictionary<string, SheetCoreRecord>();
                    foreach (var kv in legacy)
                        converted[kv.Key] = SheetCoreAdapter.FromLegacy(kv.Value, SheetType.PLN);
                    return (converted, LoadSource.LegacyFallback);
                }
                // A fresh empty dictionary is returned instead of null, so callers can enumerate
                // the result without a null check.
                return (new Dictionary<string, SheetCoreRecord>(), LoadSource.Empty);
            }

            // Here records is non-null and holds at least one entry from the core store.
            return (records, LoadSource.CoreJson);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SavePlanRecords(Database db, Transaction tr, Dictionary<string, SheetCoreRecord> records)
        {
        }

        /// <summary>
        /// Mirrors LoadPlanRecords step for step, but reads SheetCore.RECORD_MV and converts legacy
        /// entries with SheetType.MVD.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static (Dictionary<string, SheetCoreRecord> records, LoadSource src) LoadMvRecords(Database db, Transaction tr)
        {
            var records = LoadFromCore(db, tr, SheetCore.RECORD_MV);
            if (records == null || records.Count == 0)
            {
                var legacy = LoadLegacyMvManifest(db, tr);
                if (legacy != null)
                {
                    var converted = new Dictionary<string, SheetCoreRecord>();
                    foreach (var kv in legacy)
                        converted[kv.Key] = SheetCoreAdapter.FromLegacy(kv.Value, SheetType.MVD);
                    return (converted, LoadSource.LegacyFallback);
                }
                return (new Dictionary<string, SheetCoreRecord>(), LoadSource.Empty);
            }

            return (records, LoadSource.CoreJson);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveMvRecords(Database db, Transaction tr, Dictionary<string, SheetCoreRecord> records)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> DetectMismatches(Database db, Transaction tr, SheetType type)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, SheetCoreRecord> LoadFromCore(Database db, Transaction tr, string recordName)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SaveToCore(Database db, Transaction tr, string recordName, Dictionary<string, SheetCoreRecord> records)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, SheetIndexEntry> LoadLegacyPlanManifest(Database db, Transaction tr)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SaveLegacyPlanManifest(Database db, Transaction tr, Dictionary<string, SheetIndexEntry> manifest)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, SheetIndexEntry> LoadLegacyMvManifest(Database db, Transaction tr)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SaveLegacyMvManifest(Database db, Transaction tr, Dictionary<string, SheetIndexEntry> manifest)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, SheetIndexEntry> ReadManifestFromDict(DBDictionary dict, Transaction tr, string recordName)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteManifestToDict(DBDictionary dict, Transaction tr, string recordName, Dictionary<string, SheetIndexEntry> manifest)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ValidateRecords(Dictionary<string, SheetCoreRecord> records)
        {
            return true;
        }
    }
}
