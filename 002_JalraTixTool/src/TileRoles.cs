/*
 * Defines const upper-case role strings for tiles: ordinary, free, ghost, PDF, multi-view profile,
 * secondary, and alignment-update or layout-adjust preview tiles.
 */
namespace JalraTix.Tool
{
    internal static class TileRoles
    {
        public const string Tile = "TILE";
        public const string FreeTile = "FREE_TILE";
        public const string GhostTile = "GHOST_TILE";
        public const string PdfTile = "PDF_TILE";
        public const string MvProfileTile = "MV_PROFILE_TILE";
        public const string AlignUpdatePreview = "ALIGN_UPDATE_PREVIEW";
        public const string AlignUpdateNewTile = "ALIGN_UPDATE_NEW_TILE";
        public const string LayoutAdjustPreview = "LAYOUT_ADJUST_PREVIEW";
        public const string SecondaryTile = "SECONDARY_TILE";
    }
}
