/*
 * Declares one attempt to publish keyed, titled sheets to a PDF in destFolder. The attempt reports
 * success as a bool and passes the output path or an error message back through out parameters.
 */
namespace JalraTix.Tool;

using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal static partial class PcPublisher
{
    /// <summary>One publish attempt of the sheets into destFolder.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool TryPublishCore(
        List<(string Key, string Title, string Description)> sheets,
        string dstPath, string projectName, System.Action<string> log,
        out string outputPdf, out string error, string destFolder, bool background, string deviceName)
    {
        outputPdf = null; error = null;
        return false;
    }
}
