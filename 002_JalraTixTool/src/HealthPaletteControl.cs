namespace JalraTix.Tool
{
    /// <summary>The control the health palette hosts.</summary>
    internal sealed class HealthPaletteControl : System.Windows.Forms.UserControl
    {
    }
}
