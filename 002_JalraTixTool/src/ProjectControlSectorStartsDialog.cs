/*
 * Shows one grid row per entry of the given start list, with the sector read-only and the first
 * suffix editable. The OK click handler rebuilds Starts from the grid, so after OK the caller
 * reads a new list, while after Cancel Starts is still the list passed in, or an empty one for
 * null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>The per-sector start list: one row per sector, its first suffix editable.</summary>
    internal sealed class ProjectControlSectorStartsDialog : SheetAgentDialogBase
    {
        /// <summary>
        /// With AllowUserToAddRows off, the grid has no blank new-row for the OK loop to turn into
        /// an entry with empty texts.
        /// </summary>
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        /// <summary>The starts as edited; read after OK.</summary>
        public List<PcSectorStart> Starts { get; private set; }

        public ProjectControlSectorStartsDialog(Font font, List<(string name, string loc)> drawnSectors, List<(string name, string loc)> alignmentSectors, List<PcSectorStart> starts)
            : base("Sector Starts", 420, 360)
        {
            Font = font;
            Starts = starts ?? new List<PcSectorStart>();
            _grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Sector", ReadOnly = true });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "First suffix" });
            foreach (var s in Starts) _grid.Rows.Add(s.SectorId, s.Suffix);
            Controls.Add(_grid);
            // Docking lays out later-added controls first, so the button row takes the bottom and
            // the grid fills what is left.
            Controls.Add(BuildOkCancelRow());
            OkButton.Click += (s, e) =>
            {
                var edited = new List<PcSectorStart>();
                // Empty cells become empty strings, not null.
                foreach (DataGridViewRow r in _grid.Rows)
                    edited.Add(new PcSectorStart { SectorId = r.Cells[0].Value?.ToString() ?? "", Suffix = r.Cells[1].Value?.ToString() ?? "" });
                Starts = edited;
            };
        }
    }
}
