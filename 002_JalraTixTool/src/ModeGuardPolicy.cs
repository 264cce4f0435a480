using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    // Keeps a command from running in the workflow mode the model was not
    // brought in with.
    internal static class ModeGuardPolicy
    {
        // The refusal text, or null when the command may run.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Refusal(
            bool startedSingleVp, bool startedMultiVp,
            WorkflowMode wanted, string what)
        {
            // The mismatch checks run first. A model holding both modes that asks for one of these
            // two modes gets the mismatch text, not the one below.
            if (wanted == WorkflowMode.MultiSheet && startedSingleVp)
                return what + " works in MULTI-SHEET mode, and this model was"
                    + " brought in as SINGLE-SHEET. Answering YES hides the fitted sheets you see"
                    + " now. Answer NO to keep working in SINGLE-SHEET mode.";

            if (wanted == WorkflowMode.SingleSheetFile && startedMultiVp)
                return what + " works in SINGLE-SHEET mode, and this model was"
                    + " brought in as MULTI-SHEET. Answering YES hides the fitted viewports"
                    + " and their sheets. Answer NO to keep working in MULTI-SHEET mode.";

            // A model holding sheets of both modes cannot tell which one it is in.
            if (startedSingleVp && startedMultiVp)
                return what + " cannot tell which mode this model works in: it holds sheets"
                    + " of both. Carry on in the mode the model was started in.";

            // Null means no refusal: the command may run.
            return null;
        }
    }
}
