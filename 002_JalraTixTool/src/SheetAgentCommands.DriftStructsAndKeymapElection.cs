using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool
{
    public partial class SheetAgentCommands
    {
    // PV drift compare: exhaustive listing of every live PV that disagrees with manifest reality,
    // split into actionable edits (PV resize / plot window) and cosmetic ones (lock, off-tile clip).
    // TEST_VP_DRIFT_REPAIR heals the actionable set back to StoredW/H/CtrX/CtrY. Read-only compare is safe anytime.
    private struct VpDriftInfo { public string SheetId, LayoutName; public string VpHandle, TileHandle; public double StoredW, StoredH, StoredCtrX, StoredCtrY, LiveW, LiveH, LiveCtrX, LiveCtrY; public bool IsMv, HasClip, IsOversizedTile; public double TargetTileW, TargetTileH; public int TileScale; public bool OversizedOnly; }

    /// <summary>
    /// Two 32-bit ints in declaration order. A C# struct defaults to sequential layout, so this
    /// matches the Win32 POINT structure field for field.
    /// </summary>
    private struct Win32Point { public int X, Y; }
    }

    // Keymap candidate election facts. See SheetAgent_MvOptimize_Keymap_Tiles.cs.
    internal sealed class KeymapTileElection
    {
        /// <summary>
        /// Source and Kind are independent fields. Nothing in this class keeps them consistent, so
        /// set them together.
        /// </summary>
        public string Source;
        public KeymapTileSourceKind Kind;
        /// <summary>
        /// Starts null. Readers must check Tiles before counting or iterating it.
        /// </summary>
        public List<TileInfo> Tiles;
        public bool PcZoneOnly;
        public bool KeyPlanFellBack;
    }
}
