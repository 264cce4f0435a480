using Autodesk.AutoCAD.EditorInput;

namespace JalraTix.Tool
{
    // Decides whether a CAD-side confirmation prompt (bracketed [Y/N] or
    // Enter/Esc-terminated) is answered "yes".
    //
    // Closing the window or pressing Esc must never proceed like Yes:
    // a Cancel anywhere in these flows would discard a drawing to a
    // default the user never chose.
    internal static class PromptAnswers
    {
        // Flows whose body acknowledges the default (data loss only
        // occurs once the answer has been neither empty nor "N",
        // e.g. the layout clear: empty == "nothing to clear").
        internal static bool ProceedsOnDefaultYes(PromptStatus status, string result)
            => (status == PromptStatus.OK || status == PromptStatus.Keyword)
                && (string.IsNullOrEmpty(result) || result == "Y");
    }
}
