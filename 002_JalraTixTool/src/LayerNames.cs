/*
 * Supplies the layer names the tool draws on. Fixed helper and preview layers are constants on the
 * outer class; a second set is read through static properties whose names match the constants in
 * the nested Bundled class, which holds the bundled default text. Properties, unlike constants,
 * cannot appear in case labels or attribute arguments.
 */
namespace JalraTix.Tool
{
    internal static class LayerNames
    {
        public const string UpdatePreview = "SHT-PRE-UPD";
        public const string RetilePreview = "SHT-PRE-RET";
        public const string PvSelect = "SHT-PV-SEL";
        public const string GapPreview = "SHT-GAP-PREVIEW";
        public const string NaVerify = "SHT-NA-VERIFY";
        public const string SupportVpPreview = "SHT-SUP-PRV";
        public const string GhostTile = "SHT-PRJ-GHST";
        /// <summary>
        /// A prefix test against KeyPlanKeymap also matches names built on GhostKeymapPrefix, since
        /// "SHT-PRJ-KEY" begins "SHT-PRJ-KEY-"; test the longer prefix first when both matter.
        /// </summary>
        public const string GhostKeymapPrefix = "SHT-PRJ-KEY-";
        public const string KeyPlanKeymap = "SHT-PRJ-KEY";
        public const string ProfileSplit = "SHT-PRFL-SPLIT";
        /// <summary>
        /// Unlike the SHT- names, this one has no SHT- start, so filters on that prefix skip it.
        /// </summary>
        public const string MvTemplate = "JALRATIX_MV_TEMPLATE";

        public static string TilesKeymap => null;
        public static string KeymapLabel => null;
        public static string KeymapHighlight => null;
        public static string KeymapHighlight2 => null;
        public static string Matchline => null;
        public static string MatchlineLabel => null;
        public static string ModelMatchline => null;
        public static string ModelMatchlineLabel => null;
        public static string ModelMatchlineLabelPrefix => null;
        public static string ModelMatchlinePrefix => null;
        public static string FreeMatchlinePrefix => null;
        public static string Viewport => null;
        public static string ProfileViewport => null;
        public static string SupportViewport => null;
        public static string KeymapViewport => null;
        public static string SecondaryViewport => null;
        public static string SupportVpPrefix => null;
        public static string PdfUnderlay => null;
        public static string Preview => null;
        public static string VpMax => null;
        public static string KeymapArea => null;
        public static string TemplateGuides => null;
        public static string SecondaryVpArea => null;
        public static string SecondaryTile => null;

        internal static class Bundled
        {
            public const string TilesKeymap = "SHT-TIL-KEY";
            public const string KeymapLabel = "SHT-KM-LBL";
            public const string KeymapHighlight = "SHT-KEY-HLGT";
            public const string KeymapHighlight2 = "SHT-KEY-HLGT-2";
            public const string Matchline = "SHT-MTCH-LN";
            public const string MatchlineLabel = "SHT-MTCH-LBL";
            /// <summary>
            /// Several names here are prefixes of others: "SHT-MTCH-MS" begins "SHT-MTCH-MSL",
            /// "SHT-MTCH-MS-" and "SHT-MTCH-MSL-", and "SHT-VIEW" begins every SHT-VIEW- name, so
            /// matching by StartsWith needs the most specific string checked first.
            /// </summary>
            public const string ModelMatchline = "SHT-MTCH-MS";
            public const string ModelMatchlineLabel = "SHT-MTCH-MSL";
            public const string ModelMatchlineLabelPrefix = "SHT-MTCH-MSL-";
            public const string ModelMatchlinePrefix = "SHT-MTCH-MS-";
            public const string FreeMatchlinePrefix = "SHT-MTCH-FREE-";
            public const string Viewport = "SHT-VIEW";
            public const string ProfileViewport = "SHT-VIEW-PRFL";
            public const string SupportViewport = "SHT-VIEW-SPVP";
            public const string KeymapViewport = "SHT-VIEW-KEY";
            public const string SecondaryViewport = "SHT-VIEW-SEC";
            public const string SupportVpPrefix = "SHT-SUP-";
            public const string PdfUnderlay = "SHT-PDF-UND";

            /// <summary>
            /// "SHT-PRE" also begins UpdatePreview and RetilePreview on the outer class, and
            /// TemplateGuides below does not start with SHT- at all.
            /// </summary>
            public const string Preview = "SHT-PRE";
            public const string VpMax = "SHT-VMP-MAX";
            public const string KeymapArea = "SHT-KM-AREA";
            public const string TemplateGuides = "TEMPLATE_QA_GUIDES";
            public const string SecondaryVpArea = "SHT-SEC-PRV";
            public const string SecondaryTile = "SHT-SEC-TILE";
        }
    }
}
