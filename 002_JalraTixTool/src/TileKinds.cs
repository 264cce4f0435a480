/*
 * Declares two enums that define no named members.
 */
namespace JalraTix.Tool
{
    internal enum KeymapTileSourceKind
    {
    }

    internal enum LinkedTileDeltaKind
    {
    }
}
