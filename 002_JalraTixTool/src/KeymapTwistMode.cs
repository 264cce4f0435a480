/*
 * Three twist modes for a keymap: NorthUp, FollowModel and Set.
 */
namespace JalraTix.Tool
{
    internal enum KeymapTwistMode
    {
        NorthUp,
        FollowModel,
        Set,
    }
}
