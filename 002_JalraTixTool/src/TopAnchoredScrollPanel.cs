using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>
    /// WinForms AutoScroll moves a panel's DisplayRectangle to the focused control. Keep the
    /// panel anchored at the top instead of following focus.
    /// </summary>
    internal sealed class TopAnchoredScrollPanel : Panel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Point ScrollToControl(Control activeControl)
        {
            // WinForms scrolls AutoScroll panels to the point this returns. Returning (0,0) keeps
            // the view at the top whenever a child gains focus.
            return default(Point);
        }
    }
}
