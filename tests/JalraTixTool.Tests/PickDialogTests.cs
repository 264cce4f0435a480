/*
 * Tests the choices the adopt, xref and project-control dialogs make without user input, using
 * real WinForms controls. Descendants walks the whole control tree so tests can find a control by
 * type or caption. TopmostAt follows a click point down the tree to prove a button is not covered
 * by another control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace JalraTix.Tool.Tests
{
    /// <summary>The choices the adopt, xref and project-control dialogs make on their own (needs a display: Xvfb; one WinForms test class at a time, libgdiplus's font lookup is not thread-safe).</summary>
    [Collection("WinForms")]
    public class PickDialogTests
    {
        [Fact]
        public void ProfileSourcePickerPrefersTheDetectedDrawingAndFallsBackToTheHostOnlyWhenNoneIsDetected()
        {
            var files = new List<string> { "/p/a.dwg", "/p/b.dwg" };
            // The fourth argument lists drawings detected as having a profile, so b.dwg is
            // preselected and shown with the "[has profile]" suffix.
            using (var d = new AdoptProfileSourceDialog("AL-1", files, "", new[] { "/p/b.dwg" }))
                Assert.Equal("b.dwg [has profile]", Descendants(d).OfType<ComboBox>().Single().SelectedItem.ToString());
            // With no detected list, the combo box selects the host entry instead.
            using (var d = new AdoptProfileSourceDialog("AL-1", files, ""))
                Assert.Equal(MvTemplateMessages.ProfileSourcePickerHostSuffix, Descendants(d).OfType<ComboBox>().Single().SelectedItem.ToString());
        }

        [Fact]
        public void XrefListDeleteRemovesEveryEntryOfTheSlotIgnoringCase()
        {
            // The first two slots differ only in case, so deleting the first row must remove both.
            var specs = new List<PcXrefSpec>
            {
                new PcXrefSpec { Slot = "x/a.dwg", Layer = "L1" }, new PcXrefSpec { Slot = "X/A.DWG" }, new PcXrefSpec { Slot = "y/b.dwg" }
            };
            using (var form = new Form())
            {
                var panel = new XrefSpecListPanel("/p", () => specs, "");
                form.Controls.Add(panel);
                // The form is shown so the panel and its list view are created and laid out as in
                // use.
                form.Show();
                var list = panel.Controls.OfType<ListView>().Single();
                // Sub-item 2 of the first row shows the first spec's layer.
                Assert.Equal("L1", list.Items[0].SubItems[2].Text);
                list.Items[0].Selected = true;
                Descendants(panel).OfType<Button>().Single(b => b.Text == "Delete").PerformClick();
                // The deletion shows up in specs, so the panel changes the list that its getter
                // returns.
                Assert.Equal(new[] { "y/b.dwg" }, specs.Select(s => s.Slot));
                Assert.Single(list.Items.Cast<ListViewItem>());
            }
        }

        [Fact]
        public void ProjectControlTableFallsBackToRegionSectorsWithoutAlignmentSectors()
        {
            // With these arguments no alignment sectors are available, so SectorSource falls back
            // to "region".
            using (var d = new ProjectControlTableDialog(40, "A", new List<PcSubset>(), 10, 3, true, false, 2, "Alignment"))
                Assert.Equal("region", d.SectorSource);
        }

        [Fact]
        public void AdoptDialogsKeepTheirButtonsClickableAndAClearedSheetCellKeepsTheAutoNumber()
        {
            var matches = new List<AdoptionScanner.LayoutMatchResult> { new AdoptionScanner.LayoutMatchResult { LayoutName = "L1", Status = AdoptionScanner.MatchStatus.NewMatch } };
            using (var d = new AdoptLayoutsDialog(SheetAgentConstants.WorkflowMode.LayoutBased, new AdoptionScanner.AnchorState(), 1.0, new AdoptionScanner.DetectedElements(), matches, ""))
            {
                d.Show();
                var adopt = Descendants(d).OfType<Button>().Single(b => b.Text == "Adopt");
                // Getting the button itself back means nothing sits on top of its centre, so a
                // real click would reach it.
                Assert.Same(adopt, TopmostAt(d, adopt));
                // Selects the grid with four columns whose last is "Sheet #", then sets the cell
                // to DBNull.Value to act as a cleared cell; the override comes back as an empty
                // string, which keeps the auto number.
                Descendants(d).OfType<DataGridView>().Single(g => g.ColumnCount == 4 && g.Columns[3].HeaderText == "Sheet #").Rows[0].Cells[3].Value = DBNull.Value;
                adopt.PerformClick();
                Assert.Equal(new[] { "" }, d.SheetNumberOverrides);
            }
            using (var d = new AdoptProfileSourceDialog("AL-1", new List<string> { "/p/a.dwg" }, ""))
            {
                d.Show();
                var ok = Descendants(d).OfType<Button>().Single(b => b.Text == "OK");
                Assert.Same(ok, TopmostAt(d, ok));
            }
        }

        /// <summary>The control a click at <paramref name="target"/>'s centre lands on.</summary>
        private static Control TopmostAt(Control c, Control target)
        {
            // Maps the target's centre to screen coordinates and then into c's client space, so
            // GetChildAtPoint can be asked at every level.
            Point p = c.PointToClient(target.PointToScreen(new Point(target.Width / 2, target.Height / 2)));
            Control child = c.GetChildAtPoint(p);
            // Recurses into the child under the point until none is found, and returns the deepest
            // control there.
            return child == null ? c : TopmostAt(child, target);
        }

        /// <summary>
        /// Pre-order walk in which each child comes right before its own descendants.
        /// </summary>
        internal static IEnumerable<Control> Descendants(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
    }
}
