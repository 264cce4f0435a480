/*
 * Role tags kept as const strings, in families by value prefix: TILE_, MV_ (with MV_TPL_), VLB_,
 * SVLB_, PLAN_, KEYMAP_, PSE_ and PDF_UNDERLAY. Several values are prefixes or suffixes of others,
 * so role checks need whole-string comparison.
 */
namespace JalraTix.Tool
{
    internal static class LabelRoles
    {
        public const string TileNumberLabel = "TILE_LABEL";

        public const string MvViewLabel = "MV_VIEW_LABEL";

        public const string MvScaleLabel = "MV_SCALE_LABEL";

        public const string MvStationLabel = "MV_STATION_LABEL";

        public const string MvVlbSource = "MV_VLB_SOURCE";

        public const string MvPvlbSource = "MV_PVLB_SOURCE";

        public const string MvTplNa = "MV_TPL_NA";

        public const string MvTplLabel = "MV_TPL_LABEL";

        public const string MvTplStrip = "MV_TPL_STRIP";

        /// <summary>
        /// MV_TPL_VLB is a leading part of MV_TPL_VLB_SCALE, and MV_TPL_PVLB likewise of
        /// MV_TPL_PVLB_SCALE, so StartsWith on the shorter value also matches the scale role.
        /// </summary>
        public const string MvTplVlb = "MV_TPL_VLB";

        public const string MvTplVlbScale = "MV_TPL_VLB_SCALE";

        public const string MvTplPvlb = "MV_TPL_PVLB";

        public const string MvTplPvlbScale = "MV_TPL_PVLB_SCALE";

        /// <summary>
        /// The plan roles' values start with VLB_, not PLAN_. SVLB_VIEW_LABEL ends with
        /// VLB_VIEW_LABEL, so an EndsWith or Contains test for this value also matches the support
        /// view label.
        /// </summary>
        public const string PlanViewLabel = "VLB_VIEW_LABEL";

        public const string PlanScaleLabel = "VLB_SCALE_LABEL";

        public const string PlanStationLabel = "VLB_STATION_LABEL";

        public const string PlanVlbSource = "VLB_SOURCE";

        public const string SupportViewLabel = "SVLB_VIEW_LABEL";

        public const string SupportScaleLabel = "SVLB_SCALE_LABEL";

        public const string SupportVlbSource = "SVLB_SOURCE";

        public const string MvNa = "MV_NA";

        public const string PlanNa = "PLAN_NA";

        public const string PlanTplNa = "PLAN_TPL_NA";

        public const string PlanSb = "PLAN_SB";

        // -- Keymap rows ----------------------------------------------------
        public const string KeymapLabel = "KEYMAP_LABEL";

        /// <summary>
        /// KEYMAP_LABEL is a leading part of this value and of KEYMAP_LABEL_SOURCE, so the three
        /// roles differ only by their tails.
        /// </summary>
        public const string KeymapLabelBlock = "KEYMAP_LABEL_BLOCK";

        public const string KeymapLabelSource = "KEYMAP_LABEL_SOURCE";

        public const string KeymapNa = "KEYMAP_NA";

        public const string KeymapNaSource = "KEYMAP_NA_SOURCE";

        /// <summary>
        /// The value uses PSE_ rather than words from the identifier; PSE_SOURCE and PSE_COPY are
        /// the only roles in that family.
        /// </summary>
        public const string PaperElementSource = "PSE_SOURCE";

        public const string PaperElementCopy = "PSE_COPY";

        public const string PdfUnderlay = "PDF_UNDERLAY";
    }
}
