namespace JalraTix.Tool
{
    /// <summary>The progress window a Pc run shows.</summary>
    internal sealed class PcRunProgressForm : System.Windows.Forms.Form
    {
    }
}
