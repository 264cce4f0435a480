/*
 * Holds fixed texts the support notebook shows. Diag_Control_CheckFailed is a composite format
 * whose {0} and {1} take the check's name and the failure text.
 */
namespace JalraTix.Tool
{
    internal static class Design
    {
        /// <summary>Texts the support notebook shows.</summary>
        internal static class Strings
        {
            internal const string Diag_Control_CheckFailed = "Check '{0}' failed: {1}";
            internal const string State_Standard = "Standard drawing";
            internal const string State_Help = "Sheet drawing linked to Excel";
            internal const string State_Surface = "Sheet drawing";
        }
    }
}
