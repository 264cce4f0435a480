/*
 * A policy enum whose only member is None, value zero.
 */
namespace JalraTix.Tool
{
    internal enum LockedLayerPolicy
    {
        None,
    }
}
