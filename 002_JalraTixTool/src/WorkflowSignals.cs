using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

internal static partial class WorkflowSignals
{
    // Per-workflow dirty-flag dictionaries, one for each workflow mode.
    // globalcheck: WARLOCK
    // globalcheck: AEX_
    // globalcheck: AEX_CFG
    private const string TollchangeDirtyDictName = "AEX_CFG_DIRTY";
    /// <summary>
    /// Each workflow mode has its own dirty dictionary, so marking one mode leaves the other's flag
    /// untouched.
    /// </summary>
    private const string WarlockDirtyDictName = "AEX_WARLOCK_DIRTY";
    /// <summary>The workflow dictionary of the update scope, keymap and keyplan flags.</summary>
    private const string WorkflowDictName = "AEX_WF";
    // globalcheck: AEX_PATH
    // globalcheck: AEX_CHK
    // globalcheck: AEX_MATCH
    // globalcheck: AEX_SCOPE
    // globalcheck: AEX_RETILE
    // globalcheck: AEX_KEYMAP
    // globalcheck: AEX_KEYMAP_TILES
    // globalcheck: AEX_KEYMAP_JSON
    // globalcheck: AEX_KEYPLAN
    // globalcheck: AEX_KEYPLAN_NORMALIZE
    // globalcheck: AEX_TEMPLATE_HASH
    // Tollchange dictionary names REMAIN directory-compatible with older
    // AEX_CFG_DIRTY / AEX_PATH_TMPL saves; only command verbs were renamed.

    private static string DirtyDict(WorkflowMode mode) => mode switch
    {
        WorkflowMode.TollchangePath => TollchangeDirtyDictName,
        WorkflowMode.WarlockPath => WarlockDirtyDictName,
        _ => throw new ArgumentOutOfRangeException(nameof(mode))
    };

    /// <summary>
    /// Only the exact string "1" reads as dirty; a missing key, "0" or any other text reads as
    /// clean. DirtyDict throws ArgumentOutOfRangeException for any mode other than the two paths.
    /// </summary>
    public static bool IsConfigDirty(Database db, Transaction tr, WorkflowMode mode) =>
        DbInterop.GetString(db, tr, DirtyDict(mode), "Dirty") == "1";

    public static void MarkConfigDirty(Database db, Transaction tr, WorkflowMode mode) =>
        DbInterop.SetString(db, tr, DirtyDict(mode), "Dirty", "1");

    /// <summary>
    /// Clearing writes "0" instead of removing the key, and both read back as clean.
    /// </summary>
    public static void ClearConfigDirty(Database db, Transaction tr, WorkflowMode mode) =>
        DbInterop.SetString(db, tr, DirtyDict(mode), "Dirty", "0");

    /// <summary>
    /// Marks both modes so that whichever workflow runs next sees the change.
    /// </summary>
    public static void MarkConfigDirtyBothWorkflows(Database db, Transaction tr)
    {
        MarkConfigDirty(db, tr, WorkflowMode.TollchangePath);
        MarkConfigDirty(db, tr, WorkflowMode.WarlockPath);
    }

    /// <summary>
    /// Prepare-time revision marker for centralized Key Plan layout editing. The existing
    /// dictionary name is retained for compatibility, but its consumers are now Prepare keymap
    /// refresh/force behavior only — it no longer triggers a key-plan sheet rebuild.
    /// </summary>
    public static void MarkConfigDirtyKeymap(Database db, Transaction tr) =>
        MarkConfigDirty(db, tr, WorkflowMode.TollchangePath);

    /// <summary>
    /// Kept for source compatibility with pre-3.0 deep-context call sites. It intentionally has
    /// no DWG-global effect; callers in an active Transaction still must use the Transaction
    /// overload so future work can record where a layout edit originated.
    /// </summary>
    public static void MarkConfigDirty()
    {
    }

    // Update scope: the alignment GUID that limits the next update pass.
    public static string? ReadUpdateScope(Database db, Transaction tr) =>
        DbInterop.GetString(db, tr, WorkflowDictName, "UPDATE_SCOPE");
    /// <summary>
    /// A null GUID is stored as empty, the same value ClearUpdateScope writes.
    /// </summary>
    public static void SetUpdateScope(Database db, Transaction tr, string alignGuid) =>
        DbInterop.SetString(db, tr, WorkflowDictName, "UPDATE_SCOPE", alignGuid ?? "");
    public static void ClearUpdateScope(Database db, Transaction tr) =>
        DbInterop.SetString(db, tr, WorkflowDictName, "UPDATE_SCOPE", "");

    // Match-line navigation pending flag. Set by BLOCKEDIT → matchline-edit on
    // SplitPv; cleared after the next matchline-access pass rebuilds the
    // per-window blocks from the stretch authors. Replaces the legacy
    // per-matchview dictionary read in MatchLineTool.ReadLinkedBlockPoints.
    // globalcheck: AEX_MATCHLINE
    // globalcheck: AEX_MATCHLINE_REFRESH
    // The dict name (AEX_MATCHLINE_REFRESH) is a stable identifier — do not rename.
    private const string MatchlineRefreshDictName = "AEX_MATCHLINE_REFRESH";

    /// <summary>
    /// Uses the same "1"-only rule as the dirty flags; any other value means no refresh is pending.
    /// </summary>
    public static bool ReadMatchlineRefreshPending(Database db, Transaction tr) =>
        DbInterop.GetString(db, tr, MatchlineRefreshDictName, "Pending") == "1";
    public static void SetMatchlineRefreshPending(Database db, Transaction tr) =>
        DbInterop.SetString(db, tr, MatchlineRefreshDictName, "Pending", "1");
    public static void ClearMatchlineRefreshPending(Database db, Transaction tr) =>
        DbInterop.SetString(db, tr, MatchlineRefreshDictName, "Pending", "0");

    // ─────────────────────────────────────────────────────────────────────────
    // Retile flag — lets retile-layout-from-geometry distinguish a legitimate
    // geometry-driven restore from other setvar paths. The stored value names
    // where the change came from, so the consumer can dispatch into the right
    // tile-organization pipeline after the retile lands.
    // ─────────────────────────────────────────────────────────────────────────
    private const string RetileDictName = "AEX_RETILE";

    /// <summary>
    /// Any non-empty value counts as pending, and the value itself is the source name given to
    /// SetRetilePending.
    /// </summary>
    public static bool ReadRetilePending(Database db, Transaction tr) =>
        !string.IsNullOrEmpty(DbInterop.GetString(db, tr, RetileDictName, "Pending"));
    /// <summary>
    /// Passing null stores an empty string, which reads as not pending, so a null source cannot
    /// raise the flag.
    /// </summary>
    public static void SetRetilePending(Database db, Transaction tr, string dictName) =>
        DbInterop.SetString(db, tr, RetileDictName, "Pending", dictName ?? "");
    public static void ClearRetilePending(Database db, Transaction tr) =>
        DbInterop.SetString(db, tr, RetileDictName, "Pending", "");

    // Keymap tile-set fingerprint + explicit force-refresh flag, both in the existing WF
    // dictionary so workflow-agnostic checks can read them without branching.
    // - KEYMAP_TILE_CHECKSUM: the checksum of the key's tile set.
    // - KEYMAP_FORCE_REFRESH: explicit "always rebuild this key" flag, overriding fingerprint match
    //   for one pass after a fresh-key launch from SplitPv.
    // globalcheck: AEX_FORCE_KEYMAP
    public static bool IsKeymapForceRefresh(Database db, Transaction tr) =>
        DbInterop.GetString(db, tr, WorkflowDictName, "KEYMAP_FORCE_REFRESH") == "1";
    /// <summary>
    /// The force flag and the tile checksum are separate keys, and setting one does not change the
    /// other.
    /// </summary>
    public static void SetKeymapForceRefresh(Database db, Transaction tr) =>
        DbInterop.SetString(db, tr, WorkflowDictName, "KEYMAP_FORCE_REFRESH", "1");
    public static void ClearKeymapForceRefresh(Database db, Transaction tr) =>
        DbInterop.SetString(db, tr, WorkflowDictName, "KEYMAP_FORCE_REFRESH", "0");
    // Keymap.json mtime fingerprint (string form, ISO-8601). Distinct from KEYMAP_TILE_CHECKSUM
    // which tracks the on-disk KeyPlan DWG tile set. The .json watcher uses this to detect
    // operator edits and trigger Reload warnings on the Key Map palette.
    // globalcheck: AEX_KEYMAP_MTIME
    public static string? ReadKeymapTileChecksum(Database db, Transaction tr) =>
        DbInterop.GetString(db, tr, WorkflowDictName, "KEYMAP_TILE_CHECKSUM");

    /// <summary>
    /// Each write replaces the earlier checksum, and the reader gets back the exact string written
    /// here.
    /// </summary>
    public static void WriteKeymapTileChecksum(Database db, Transaction tr, string checksum) =>
        DbInterop.SetString(db, tr, WorkflowDictName, "KEYMAP_TILE_CHECKSUM", checksum);

    public static string? ReadKeymapJsonLastModified(Database db, Transaction tr) =>
        DbInterop.GetString(db, tr, WorkflowDictName, "KEYMAP_JSON_LASTMODIFIED");

    public static void WriteKeymapJsonLastModified(Database db, Transaction tr, string fingerprint) =>
        DbInterop.SetString(db, tr, WorkflowDictName, "KEYMAP_JSON_LASTMODIFIED", fingerprint);
    // key_plan dependent-update flags. `plan_needs_update` is set by any
    // SARCH edit (tile move, mutation, rescale, template push, sarch_create) and read by
    // keyplan-access and opportunistically by every SARCH command's
    // access pass; cleared after the rebuild. `plan_normalize_dirty` forces a full keyplan
    // normalize regardless of whether `plan_needs_update` is dirty — intended as a recovery
    // knob for corrupted layouts.
    // globalcheck: AEX_PLAN
    // globalcheck: AEX_PLAN_REFRESH
    public static bool IsKeyplanNeedsUpdate(Database db, Transaction tr) =>
        DbInterop.GetString(db, tr, WorkflowDictName, "plan_needs_update") == "1";
    /// <summary>
    /// plan_needs_update and plan_normalize_dirty are separate keys; setting or clearing one never
    /// touches the other.
    /// </summary>
    public static void SetKeyplanNeedsUpdate(Database db, Transaction tr) =>
        DbInterop.SetString(db, tr, WorkflowDictName, "plan_needs_update", "1");
    public static void ClearKeyplanNeedsUpdate(Database db, Transaction tr) =>
        DbInterop.SetString(db, tr, WorkflowDictName, "plan_needs_update", "0");

    /// <summary>
    /// Only "1" reads as set, so a drawing that never wrote this key reads as needing no normalize.
    /// </summary>
    public static bool IsKeyplanNormalizeDirty(Database db, Transaction tr) =>
        DbInterop.GetString(db, tr, WorkflowDictName, "plan_normalize_dirty") == "1";
    public static void SetKeyplanNormalizeDirty(Database db, Transaction tr) =>
        DbInterop.SetString(db, tr, WorkflowDictName, "plan_normalize_dirty", "1");
    public static void ClearKeyplanNormalizeDirty(Database db, Transaction tr) =>
        DbInterop.SetString(db, tr, WorkflowDictName, "plan_normalize_dirty", "0");
    // key_plan-template-push change detection. un-templatize stamps a SHA
    // hash of the current key_plan DWG into the active drawing's WF dict on successful push.
    // template-push reads the same key on subsequent runs and skips the cycle if the hash
    // hasn't changed.
    // globalcheck: AEX_HASH
    public static string? ReadTemplateHash(Database db, Transaction tr) =>
        DbInterop.GetString(db, tr, WorkflowDictName, "TEMPLATE_HASH");

    /// <summary>
    /// Each write replaces the previous hash, so only the most recently stored value is compared.
    /// </summary>
    public static void WriteTemplateHash(Database db, Transaction tr, string hash) =>
        DbInterop.SetString(db, tr, WorkflowDictName, "TEMPLATE_HASH", hash);
}
