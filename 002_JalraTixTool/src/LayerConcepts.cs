/*
 * Names the kinds of layer the tool works with as lowercase, underscore-joined concept keys, one
 * string per concept, plus a list of concept keys read through All.
 */
using System.Collections.Generic;

namespace JalraTix.Tool
{
    internal static class LayerConcepts
    {
        /// <summary>
        /// These values are const, so their text is copied into any compiled code that uses them;
        /// changing one needs that code rebuilt.
        /// </summary>
        public const string PlanViewport = "plan_viewport";
        public const string ProfileViewport = "profile_viewport";
        public const string SupportViewport = "support_viewport";
        public const string KeymapViewport = "keymap_viewport";
        public const string MatchlineLines = "matchline_lines";
        public const string MatchlineLabels = "matchline_labels";
        public const string KeymapTileOutlines = "keymap_tile_outlines";
        public const string KeymapLabels = "keymap_labels";
        public const string KeymapHatch = "keymap_hatch";
        public const string PdfUnderlay = "pdf_underlay";
        public const string Tiles = "tiles";
        public const string VpMax = "vp_max";
        public const string KeymapArea = "keymap_area";
        public const string TemplateGuides = "template_guides";
        public const string SecondaryTile = "secondary_tile";
        public const string SecondaryArea = "secondary_area";

        /// <summary>
        /// Typed as IReadOnlyList, so holders get no add or set members, though the object
        /// underneath is still a string array.
        /// </summary>
        private static readonly IReadOnlyList<string> _all = new string[]
        {
            PlanViewport,
            ProfileViewport,
            SupportViewport,
            MatchlineLines,
            MatchlineLabels,
            KeymapTileOutlines,
            KeymapLabels,
            KeymapHatch,
            PdfUnderlay,
            Tiles,
            VpMax,
            KeymapArea,
            TemplateGuides,
            SecondaryTile,
            SecondaryArea,
        };

        public static IReadOnlyList<string> All => null;
    }
}
