/*
 * Two enums, each with one member: CalloutBlock and None.
 */
namespace JalraTix.Tool
{
    internal enum LabelKind
    {
        CalloutBlock,
    }

    internal enum LabelFieldRole
    {
        None,
    }
}
