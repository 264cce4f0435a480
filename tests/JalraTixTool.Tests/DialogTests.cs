using System;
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
        private static readonly Assembly Plugin = Assembly.Load("JalraTixTool");

        [Fact]
        public void LayoutAdjustmentRefusesANegativeBufferAndAcceptsAPositiveOne()
        {
            var type = Plugin.GetType("JalraTix.Tool.MvLayoutAdjustmentDialog", true);
            var units = Enum.ToObject(Plugin.GetType("JalraTix.Tool.UnitSystem", true), 0);
            var mode = Enum.ToObject(type.GetNestedType("Mode", BindingFlags.NonPublic), 0);
            using (var dlg = (Form)Activator.CreateInstance(type, 40.0, 20.0, 50.0, 30.0, 600.0, 0.0, 40, 40, 1.0, units, mode))
            {
                dlg.Show();
                var top = (TextBox)type.GetField("_txtTop", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
                var next = Descendants(dlg).OfType<Button>().Single(b => b.Text == "Next");
                Func<string> action = () => type.GetProperty("Action").GetValue(dlg).ToString();

                top.Text = "-5";
                next.PerformClick();
                Assert.False(next.Enabled);
                Assert.Equal("Cancelled", action());

                top.Text = "10";
                Assert.True(next.Enabled);
                next.PerformClick();
                Assert.Equal("Applied", action());
                Assert.Equal(10.0, (double)type.GetProperty("BufferTop").GetValue(dlg));
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
    }
}
