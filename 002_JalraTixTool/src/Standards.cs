namespace JalraTix.Tool;

/// <summary>
/// Storage names of the drawing-resident records: the dictionary every global record lives in and
/// the base keys of the per-alignment records (see PerAlignmentStore).
/// </summary>
internal static class Standards
{
    public const string StorageNamespace = DictNames.Main;
    public const string StorageProfileScale = StorageNamespace + "_PROFILE_SCALE";
    public const string StoragePlanVpPaperH = StorageNamespace + "_PLAN_VP_PAPER_H";
    public const string StoragePlanVpMinPaperH = StorageNamespace + "_PLAN_VP_MIN_PAPER_H";
    public const string StorageProfileVpPaperH = StorageNamespace + "_PROFILE_VP_PAPER_H";
    public const string StorageTravelReversed = StorageNamespace + "_TRAVEL_REVERSED";
    public const string StorageSheetOrientation = StorageNamespace + "_SHEET_ORIENTATION";
    public const string StorageProfileStyleFacts = StorageNamespace + "_PROFILE_STYLE_FACTS";
    public const string StorageProfileAnchorShift = StorageNamespace + "_PROFILE_ANCHOR_SHIFT";
}
