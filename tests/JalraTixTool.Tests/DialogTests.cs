using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace JalraTix.Tool.Tests
{
    /// <summary>The dialogs' own input checks, driven through their controls (needs a display: Xvfb).</summary>
    [Collection("WinForms")]
    public class DialogTests
    {
        [Fact]
        public void LayoutAdjustmentRefusesANegativeBufferAndAcceptsAPositiveOne()
        {
            using (var dlg = new MvLayoutAdjustmentDialog(40.0, 20.0, 50.0, 30.0, 600.0, 0.0, 40, 40, 1.0, UnitSystem.Imperial, MvLayoutAdjustmentDialog.Mode.Editing))
            {
                dlg.Show();
                var top = (TextBox)typeof(MvLayoutAdjustmentDialog).GetField("_txtTop", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
                var next = PickDialogTests.Descendants(dlg).OfType<Button>().Single(b => b.Text == "Next");

                top.Text = "-5";
                next.PerformClick();
                Assert.False(next.Enabled);
                Assert.Equal("Cancelled", dlg.Action.ToString());

                top.Text = "10";
                Assert.True(next.Enabled);
                next.PerformClick();
                Assert.Equal("Applied", dlg.Action.ToString());
                Assert.Equal(10.0, dlg.BufferTop);
            }
        }
    }
}
