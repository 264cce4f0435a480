/*
 * Provides two pieces for pagination xrefs: a modal dialog that edits one xref's export layer
 * name, and a list panel that shows the stored xref specs and lets the user delete one or rename
 * its layer. The panel keeps no copy of the specs. It fetches the live list through the rowsOf
 * delegate on each action, edits or removes entries in that list, and then rebuilds its ListView
 * from it. Rows are matched back to list entries by Slot, ignoring case, and relative Slot paths
 * are displayed resolved against the base directory.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>
    /// Edit the export layer name selected for one specified (or active) xref.
    /// </summary>
    internal sealed class XrefLayerNameDialog : SheetAgentDialogBase
    {
        private readonly TextBox _box;

        /// <summary>
        /// The text is returned untrimmed; PromptLayerName trims it before use.
        /// </summary>
        public string LayerText {
            get {
                return _box.Text;
            }
        }

        /// <summary>
        /// current fills the editable layer box, xrefPath is shown read-only, and layerWhere only
        /// feeds the condition caption.
        /// </summary>
        public XrefLayerNameDialog(string xrefPath, string current, string layerWhere, System.Drawing.Font font)
        {
            Text = "Selected Xref Export Layer";
            ClientSize = new System.Drawing.Size(560, 258);
            MinimumSize = new System.Drawing.Size(560, 258);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = false;
            MinimizeBox = false;
            Font = font;

            var btnOk = MakeOkButton();
            var btnCancel = new Button
            {
                Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right
            };

            var lblFile = new Label { Text = "Xref:", AutoSize = true, Margin = new Padding(0, 8, 6, 4) };
            var txtPath = new TextBox
            {
                Text = xrefPath,
                ReadOnly = true,
                Dock = DockStyle.Fill,
                Margin = new Padding(0, 4, 0, 8)
            };
            var lblLayer = new Label { Text = "Layer:", AutoSize = true, Margin = new Padding(0, 12, 6, 0) };
            _box = new TextBox { Text = current, Dock = DockStyle.Fill, Margin = new Padding(0, 8, 0, 8) };
            // A null or empty condition is shown as "(none)".
            var lblCond = new Label {
                Text = "Condition: " + (string.IsNullOrEmpty(layerWhere) ? "(none)" : layerWhere),
                ForeColor = System.Drawing.Color.Gray,
                Dock = DockStyle.Fill,
                Margin = new Padding(0, 6, 0, 0)
            };
            var hint = new Label {
                Text = "Empty = no pagination layer for this xref.",
                ForeColor = System.Drawing.Color.Gray,
                Dock = DockStyle.Fill,
                Margin = new Padding(0, 6, 0, 0)
            };

            var tlp = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = 2,
                RowCount = 6,
                Padding = new Padding(14, 8, 14, 8)
            };
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            // All six rows have a fixed height: the condition row is 60 pixels tall to give its
            // text more room, and the others are 36.
            for (int i = 0; i < 6; i++)
                tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, i == 2 ? 60f : 36f));
            tlp.Controls.Add(lblFile, 0, 0);
            tlp.Controls.Add(txtPath, 1, 0);
            tlp.Controls.Add(lblLayer, 0, 1);
            tlp.Controls.Add(_box, 1, 1);
            tlp.Controls.Add(lblCond, 0, 2);
            tlp.SetColumnSpan(lblCond, 2);
            tlp.Controls.Add(hint, 0, 4);
            tlp.SetColumnSpan(hint, 2);
            tlp.Controls.Add(btnOk, 0, 5);
            tlp.Controls.Add(btnCancel, 1, 5);

            Controls.Add(tlp);
            // Enter triggers OK and Esc triggers Cancel; focus starts in the layer box so the user
            // can type straight away.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ActiveControl = _box;

            // Setting DialogResult to OK before closing is what lets the caller's ShowDialog check
            // treat this as an accepted edit.
            btnOk.Click += (s, e) => {
                DialogResult = DialogResult.OK;
                Close();
            };
        }
    }

    /// <summary>List of pagination refs from PcXrefStorage with Remove + layer pick.</summary>
    internal sealed class XrefSpecListPanel : UserControl
    {
        private readonly string _baseDir;
        private readonly Func<List<PcXrefSpec>> _rowsOf;
        private readonly string _layerWhere;
        private readonly ListView _list;

        public XrefSpecListPanel(string baseDir, Func<List<PcXrefSpec>> rowsOf, string layerWhere)
        {
            // Null arguments are replaced here so later code needs no null checks. A null rowsOf
            // yields a new empty list on every call, so nothing edited through it is kept.
            _baseDir = baseDir ?? "";
            _rowsOf = rowsOf ?? (() => new List<PcXrefSpec>());
            _layerWhere = layerWhere ?? "";

            Dock = DockStyle.Fill;
            AutoScaleMode = AutoScaleMode.Font;

            var cSlot = new ColumnHeader { Text = "Drawing", Width = 180, TextAlign = HorizontalAlignment.Left };
            var cPath = new ColumnHeader { Text = "Xref", Width = 250, TextAlign = HorizontalAlignment.Left };
            var cLayer = new ColumnHeader { Text = "Export layer", Width = 180, TextAlign = HorizontalAlignment.Left };
            _list = new ListView
            {
                View = View.Details,
                FullRowSelect = true,
                Dock = DockStyle.Fill,
                Columns = { cSlot, cPath, cLayer }
            };

            // Only the first selected item is used, and its Slot is captured before the prompt
            // opens. A cancelled prompt returns null and stops here. Otherwise the list is fetched
            // again after the prompt and searched by Slot, ignoring case. If no entry matches,
            // nothing changes and the view is not refreshed.
            EventHandler editLayer = (s, e) => {
                if (_list.SelectedItems.Count == 0) return;
                ListViewItem it = _list.SelectedItems[0];
                var spec = (PcXrefSpec)it.Tag;
                string stored = spec.Slot;
                string text = PromptLayerName(it.SubItems[1].Text, spec.Layer ?? "");
                if (text == null) return;
                List<PcXrefSpec> rows = _rowsOf();
                int i = rows.FindIndex(r => string.Equals(r.Slot, stored, StringComparison.OrdinalIgnoreCase));
                if (i >= 0) {
                    PcXrefSpec r = rows[i];
                    r.Layer = text;
                    // Writing the changed element back into the list keeps the edit even if
                    // PcXrefSpec is a value type, where r would otherwise be a copy.
                    rows[i] = r;
                    RefreshRows();
                }
            };
            // Double-clicking a row and the Name button share this handler.
            _list.DoubleClick += editLayer;

            var strip = new FlowLayoutPanel
            {
                Dock = DockStyle.Top,
                Height = 40,
                FlowDirection = FlowDirection.LeftToRight,
                Padding = new Padding(6, 4, 6, 4)
            };

            var btnDelete = MakeStripButton("Delete");
            // Every spec whose Slot equals the selected one, ignoring case, is removed before the
            // view is rebuilt.
            btnDelete.Click += (s, e) => {
                if (_list.SelectedItems.Count == 0) return;
                string stored = ((PcXrefSpec)_list.SelectedItems[0].Tag).Slot;
                _rowsOf().RemoveAll(r => string.Equals(r.Slot, stored, StringComparison.OrdinalIgnoreCase));
                RefreshRows();
            };
            var btnName = MakeStripButton("Name");
            btnName.Click += editLayer;

            strip.Controls.Add(MakeStripButton("Drawing"));
            strip.Controls.Add(MakeStripButton("Layout"));
            strip.Controls.Add(btnDelete);
            strip.Controls.Add(btnName);

            Controls.Add(_list);
            Controls.Add(strip);

            RefreshRows();
        }

        internal static Button MakeStripButton(string text)
        {
            return new Button { Text = text, AutoSize = true, MinimumSize = new System.Drawing.Size(90, 30) };
        }

        public void RefreshRows()
        {
            // The view is rebuilt from scratch on each call. Each item's Tag holds its spec so the
            // handlers can read its Slot.
            _list.Items.Clear();
            foreach (PcXrefSpec r in _rowsOf()) {
                string slot = SheetAgentDialogBase.PcXrefSlotLabel(r.Op);
                string stored = r.Slot;
                // A rooted Slot is shown as it is. A relative Slot is combined with the base
                // directory and normalized; for example, base C:\proj and "xr\a.dwg" give
                // C:\proj\xr\a.dwg.
                string full = System.IO.Path.IsPathRooted(stored)
                    ? stored
                    : System.IO.Path.GetFullPath(System.IO.Path.Combine(_baseDir, stored));
                var it = new ListViewItem(new[] { slot, full, r.Layer ?? "" });
                it.Tag = r;
                _list.Items.Add(it);
            }
        }

        private string PromptLayerName(string xrefPath, string current)
        {
            // Returns null for anything other than OK; otherwise it returns the trimmed text, so
            // an empty string clears the layer.
            using (var dlg = new XrefLayerNameDialog(xrefPath, current, _layerWhere, Font)) {
                if (dlg.ShowDialog(this) != DialogResult.OK) return null;
                return (dlg.LayerText ?? "").Trim();
            }
        }
    }
}
