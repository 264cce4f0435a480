using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>The control the health palette shows.</summary>
    internal class HealthPaletteControl : UserControl
    {
    }
}
