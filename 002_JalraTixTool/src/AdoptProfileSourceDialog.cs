using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Linq;

namespace JalraTix.Tool
{
    /// <summary>
    /// Absorbs the adopt-time "which source sheet is the planning source?" ask into the Adopt
    /// project dialog (so it's one modal, not a Show step then a ShowMatching step).
    ///
    /// The list contains: every sheet that currently holds a profile view for the picked
    /// alignment, plus every source sheet in the DWG-pair (when the planning dwg is a constructed
    /// plan) so an alignment with no profile yet is still choosable. <c>&lt;HOST&gt;</c> is the
    /// explicit "this drawing is the source" choice for an alignment-only (all-plan) project.
    /// </summary>
    internal class AdoptProfileSourceDialog : SheetAgentDialogBase
    {
        public const string HostSentinel = "<HOST>";

        private readonly string _alignmentName;
        private readonly List<string> _sourceFiles;
        private readonly string _defaultSource;
        private readonly HashSet<string> _detected;
        private ComboBox _combo;
        public bool Confirmed { get; private set; } = false;
        public string SelectedSource { get; private set; } = null;   // null only when Confirmed=false

        public AdoptProfileSourceDialog(string alignmentName, List<string> sourceFiles, string defaultSource,
                                        ICollection<string> detectedSources = null)
        {
            _alignmentName = alignmentName;
            // A null list is treated as empty. The host choice is still appended, so the combo
            // never ends up empty.
            _sourceFiles = sourceFiles ?? new List<string>();
            _defaultSource = defaultSource;
            // The sheets that verifiably hold a profile view for this alignment — the only source
            // that can supply a profile height, so only these get the "has profile" hint.
            _detected = new HashSet<string>(detectedSources ?? new string[0], StringComparer.OrdinalIgnoreCase);
            BuildLayout();
        }

        private void BuildLayout()
        {
            this.Width = 620; this.Height = 360;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Adopt Project Layout(s)";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Font = new Font(this.Font.FontFamily, 9.75f);

            var root = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 5,
                Padding = new Padding(16, 12, 16, 12) };
            // Content rows start below any banner rows.
            int snappedRow = AddSnappedBanner(this);
            if (snappedRow > 0) root.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));   // title
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));   // explanation
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));   // combo
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));   // hint
            root.RowStyles.Add(new RowStyle(SizeType.Percent, 100f)); // buttons
            int r = snappedRow;

            root.Controls.Add(new Label { Text = "Adopt Project Layout(s)  —  profile source",
                AutoSize = true, Font = new Font(this.Font, FontStyle.Bold) }, 0, r++);
            // Blame the drawing that actually HAS the profiles ("a planning sheet"), not the
            // host — the host is often an empty plan file.
            bool hasDetected = _detected.Count > 0;
            string happened = hasDetected
                ? MvTemplateMessages.ProfileSourcePickerHeading(_alignmentName, _detected.Count)
                : MvTemplateMessages.ProfileSourcePickerNoneHeading;
            root.Controls.Add(new Label
            {
                Text = happened + MvTemplateMessages.ProfileSourcePickerExplanation,
                AutoSize = true, MaximumSize = new Size(584, 0),
            }, 0, r++);

            // Source drawings only — the planning dwg is the host (it's open right here) and gets
            // its own explicit <HOST> choice below, so it never goes stale in this list. Editorial
            // plan drawings get a "[plan]" tag: never pick a stripped copy for the audit.
            var sources = _sourceFiles.Where(f => !string.Equals(f, MvTemplateConstants.HostSourceSentinel,
                                                                 StringComparison.OrdinalIgnoreCase))
                                      .OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList();
            // The host sentinel is filtered out of the sorted list and appended once at the end,
            // so it appears exactly once and always last.
            var items = new List<SourceItem>();
            foreach (var f in sources)
            {
                string tags = "";
                if (_detected.Contains(f)) tags += " [has profile]";
                if (MvTemplateConstants.IsPlanDrawingFile(f)) tags += "  [plan]";
                // The combo shows only the file name plus tags, while Value keeps the full string
                // that every comparison uses.
                items.Add(new SourceItem { Display = Path.GetFileName(f) + tags, Value = f });
            }
            items.Add(new SourceItem { Display = MvTemplateMessages.ProfileSourcePickerHostSuffix, Value = MvTemplateConstants.HostSourceSentinel });

            _combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 560 };
            _combo.Items.AddRange(items.Cast<object>().ToArray());
            // Selection priority: the default source (only mono: the DWG's own project_source —
            // team mode passes "" since its per-drawing default is the host, not a sister
            // drawing), else a plan-titled drawing, else <HOST> when alignment-only, else the
            // first detected source.
            int idx = -1;
            // A blank default is skipped. A match compares the full value, case-insensitively.
            for (int i = 0; i < items.Count; i++)
            {
                if (!string.IsNullOrWhiteSpace(_defaultSource)
                    && string.Equals(items[i].Value, _defaultSource, StringComparison.OrdinalIgnoreCase)) { idx = i; break; }
            }
            // Prefer a drawing titled like a project plan over a stripped editorial plan sheet
            // the scan happened to match — otherwise whichever drawing sorts first wins even
            // when the real plan is detected. A genuine editorial project (no plan titling)
            // isn't affected.
            if (idx < 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    string v = items[i].Value;
                    if (MvTemplateConstants.IsHostSource(v)) continue;
                    if (!MvTemplateConstants.IsPlanDrawingFile(v)) continue;
                    // When any sheet was detected, a plan drawing wins only if it is among the
                    // detected ones. With none detected, the first plan drawing wins.
                    if (!hasDetected || _detected.Contains(v)) { idx = i; break; }
                }
            }
            // The host becomes the fallback choice only when no sheet holds a profile view.
            if (idx < 0 && !hasDetected)
            {
                for (int i = 0; i < items.Count; i++)
                    if (MvTemplateConstants.IsHostSource(items[i].Value)) { idx = i; break; }
            }
            if (idx < 0)
            {
                for (int i = 0; i < items.Count; i++)
                    if (!MvTemplateConstants.IsHostSource(items[i].Value) && _detected.Contains(items[i].Value)) { idx = i; break; }
            }
            // Last resort among sources: the first non-host item in sorted order.
            if (idx < 0)
            {
                for (int i = 0; i < items.Count; i++)
                    if (!MvTemplateConstants.IsHostSource(items[i].Value)) { idx = i; break; }
            }
            // Reachable only when every item is the host. The host item is always present, so
            // index 0 is valid.
            if (idx < 0) idx = 0;
            _combo.SelectedIndex = idx;
            root.Controls.Add(_combo, 0, r++);

            // The first Show+Adopt with this drawing? The answer below is remembered (NOD), so
            // the cost of a wrong guess is one explicit change — worth offering loudly here.
            if (MvTemplateDwgIntegration.ProfileSourceHasBeenDeclared(Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument?.Database) == false)
                root.Controls.Add(new Label { Text = MvTemplateMessages.ProfileSourcePickerFirstTimeHint, AutoSize = true, ForeColor = System.Drawing.Color.SteelBlue }, 0, r++);
            var hint = new Label { Text = MvTemplateMessages.ProfileSourcePickerHint, AutoSize = true, MaximumSize = new Size(584, 0) };
            root.Controls.Add(hint, 0, r++);

            var btns = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(0, 8, 0, 0) };
            var btnAdopt = new Button { Text = "OK", Width = 120, Height = 32 };
            // AutoSize rows ignore Height. The last row takes all remaining height, so the content
            // rows stay packed at the top.
            for (int i = 0; i < root.RowStyles.Count; i++)
                if (root.RowStyles[i].SizeType == SizeType.AutoSize) root.RowStyles[i].Height = 0;
            root.RowStyles[root.RowStyles.Count - 1].SizeType = SizeType.Percent;
            root.RowStyles[root.RowStyles.Count - 1].Height = 100;
            // The OK button carries no DialogResult of its own, and setting it here closes the
            // modal form. A missing selection falls back to the default source.
            btnAdopt.Click += (s, e) => {
                var pick = _combo.SelectedItem as SourceItem;
                SelectedSource = pick == null ? _defaultSource : pick.Value;
                Confirmed = true;
                DialogResult = DialogResult.OK;
            };
            // The close box and Escape leave the public results cancelled, so the caller
            // skips the profile link when the user declined.
            this.FormClosing += (s, e) => {
                if (DialogResult != DialogResult.OK) { Confirmed = false; SelectedSource = null; }
            };
            var btnCancel = new Button { Text = "Cancel", Width = 110, Height = 32, DialogResult = DialogResult.Cancel };
            this.AcceptButton = btnAdopt; this.CancelButton = btnCancel;
            btns.Controls.Add(btnAdopt); btns.Controls.Add(btnCancel);
            root.Controls.Add(btns, 0, r);
            this.Controls.Add(root);
        }

        /// <summary>
        /// ToString is what the combo renders for each item.
        /// </summary>
        private sealed class SourceItem { public string Display; public string Value; public override string ToString() => Display; }
    }
}
