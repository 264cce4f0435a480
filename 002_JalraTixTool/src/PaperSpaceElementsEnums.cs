/*
 * The outcomes of a paper-space pick, Accept or one of seven refusals, and the Add, Replace or
 * Remove presses.
 */
namespace JalraTix.Tool
{
    internal enum PaperPickVerdict
    {
        Accept,
        NotOnTemplate,
        Viewport,
        OwnCopy,
        AlreadyPicked,
        GuideLayer,
        Xref,
        AddOnBlock,
    }

    internal enum PaperElementsPress
    {
        Add,
        Replace,
        Remove,
    }
}
