/*
 * Keeps, for each label slot of a drawing, the chosen label block name and its title and scale
 * attribute tags as three string entries in one named dictionary, read and written through
 * DbInterop inside the caller's transaction. A slot counts as picked only while its block entry is
 * non-empty, so Clear blanks the entries rather than removing them, and the tag lookups give null
 * for unpicked slots.
 */
using System.Text;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

/// <summary>
/// Per-drawing storage of the label block picked for each label slot, together with the
/// attribute tags that carry its title and scale text.
/// </summary>
internal static class VlbSlotStore
{
    private const string DictName = "AEX_VLB_SLOTS";

    /// <summary>
    /// Slot 2 with "TITLE_TAG" gives "SLOT2_TITLE_TAG"; slot numbers are not range-checked.
    /// </summary>
    private static string Key(int slot, string what) => "SLOT" + slot + "_" + what;

    internal static string[] CopyKeys(int slot) =>
        new[] { Key(slot, "BLOCK"), Key(slot, "TITLE_TAG"), Key(slot, "SCALE_TAG") };

    internal static bool HasOwnPick(Database db, Transaction tr, int slot) =>
        !string.IsNullOrEmpty(ReadBlock(db, tr, slot));

    internal static string? ReadBlock(Database db, Transaction tr, int slot) =>
        DbInterop.GetString(db, tr, DictName, Key(slot, "BLOCK"));

    internal static string? ReadTitleTag(Database db, Transaction tr, int slot) =>
        DbInterop.GetString(db, tr, DictName, Key(slot, "TITLE_TAG"));

    internal static string? ReadScaleTag(Database db, Transaction tr, int slot) =>
        DbInterop.GetString(db, tr, DictName, Key(slot, "SCALE_TAG"));

    internal static void Save(Database db, Transaction tr, int slot, string blockName, string titleTag, string scaleTag)
    {
        // Null arguments are stored as empty strings, so a null block name leaves the slot
        // unpicked.
        DbInterop.SetString(db, tr, DictName, Key(slot, "BLOCK"), blockName ?? "");
        DbInterop.SetString(db, tr, DictName, Key(slot, "TITLE_TAG"), titleTag ?? "");
        DbInterop.SetString(db, tr, DictName, Key(slot, "SCALE_TAG"), scaleTag ?? "");
    }

    internal static void Clear(Database db, Transaction tr, int slot)
    {
        foreach (var key in CopyKeys(slot))
            DbInterop.SetString(db, tr, DictName, key, "");
    }

    /// <summary>
    /// The kind argument is not used; only the slot's block entry decides the result.
    /// </summary>
    internal static string? TitleTagFor(Database db, Transaction tr, LabelKind kind, int slot) =>
        HasOwnPick(db, tr, slot) ? ReadTitleTag(db, tr, slot) : null;

    internal static string? ScaleTagFor(Database db, Transaction tr, LabelKind kind, int slot) =>
        HasOwnPick(db, tr, slot) ? ReadScaleTag(db, tr, slot) : null;
}
