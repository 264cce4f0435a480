namespace JalraTix.Tool
{
    internal static class ProjectMasterReader
    {
        /// <summary>One project control's slice of the master, as the Pc commands pass it around.</summary>
        internal sealed class PcSliceView
        {
        }
    }
}
