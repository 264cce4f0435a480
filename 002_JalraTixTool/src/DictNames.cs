/*
 * Storage names kept as const strings. Main is JALRATIX and each other JALRATIX value extends it
 * with an underscore suffix, so a StartsWith test on Main's value matches all of them; compare
 * whole strings.
 */
namespace JalraTix.Tool
{
    internal static class DictNames
    {
        public const string Main = "JALRATIX";

        public const string Mv = "JALRATIX_MV";

        public const string Core = "JALRATIX_CORE";

        public const string Audit = "JALRATIX_AUDIT";

        public const string VpProfiles = "JALRATIX_VP_PROFILES";

        public const string SheetData = "JALRATIX_SHEETDATA";

        public const string XrefBaselines = "JALRATIX_XREF_BASELINES";

        public const string NaRecords = "JALRATIX_NA_RECORDS";

        public const string LinkedTiles = "JALRATIX_LINKED_TILES";

        /// <summary>
        /// These names use the SHEETAGENT_ prefix, not JALRATIX_. Drawings saved with them expect
        /// the prefix exactly as written.
        /// </summary>
        public const string KeymapHatch = "SHEETAGENT_KEYMAP_HATCH";

        /// <summary>
        /// This differs from KeymapHatch only by the trailing _2, so a prefix match on
        /// KeymapHatch's value also catches this one.
        /// </summary>
        public const string KeymapHatch2 = "SHEETAGENT_KEYMAP_HATCH_2";

        public const string MatchlineStyle = "SHEETAGENT_MATCHLINE_STYLE";

        public const string KeymapLabelStyle = "SHEETAGENT_KEYMAP_LABEL_STYLE";

        public const string IndexLabel = "SHEETAGENT_IDX_LABEL";
    }
}
