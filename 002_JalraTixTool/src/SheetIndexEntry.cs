/*
 * Holds one legacy sheet-index entry as public mutable fields. The fields cover identity and
 * layout handles, tile hash and sync state, an anchor point with maximum viewport sizes, and title
 * text. They also cover several sets of actual viewport geometry, tile placement data and overview
 * cover-viewport settings. Serialize returns a string, TryParse is static and takes a single line
 * of text, and EscapeValue and UnescapeValue are internal helpers that each take and return one
 * string value.
 */
using System;
using System.Runtime.CompilerServices;
using SysRegex = System.Text.RegularExpressions.Regex;

namespace JalraTix.Tool
{
    internal class SheetIndexEntry
    {
        public string SheetId;
        public string SheetNo;
        public string LayoutName;
        public string TileHandle;
        public string ViewportHandle;
        public string LastTileHash;
        /// <summary>
        /// A long tick count, the same type as SheetCoreRecord.LastSyncTicks.
        /// </summary>
        public long   LastSyncTicks;
        public int    Flags;

        public double AnchorBLX;
        public double AnchorBLY;

        public double MaxVpW;
        public double MaxVpH;

        public string SheetTitle;
        public string SheetArea;
        public string ScaleText;

        public string NaHandle;
        
        public string SbHandle;

        /// <summary>
        /// Each geometry group here and below is a width, height and centre X/Y set declared on one
        /// line as separate doubles.
        /// </summary>
        public double ActualVpW; public double ActualVpH; public double ActualVpCtrX; public double ActualVpCtrY;

        public string PlanVpHandle;
        public double PlanActualVpW; public double PlanActualVpH; public double PlanActualVpCtrX; public double PlanActualVpCtrY;

        public int    TileScale; public double TileTwist; public double TileStaStart; public double TileStaEnd;
        public string TileExtentsHash;
        public double TileCenterX; public double TileCenterY; public double TileWidth; public double TileHeight;

        public string ProfileTileHash;
        
        public string LabelHandle;

        public bool   IsOverview;
        public double CoverVpW, CoverVpH, CoverVpCtrX, CoverVpCtrY, CoverVpCustomScale;
        public bool   CoverVpDetached;
        public string SsmAgreedTitle;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Serialize()
        {
            return null;
        }

        /// <summary>
        /// Being static and taking one line, TryParse builds an entry without needing an existing
        /// instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SheetIndexEntry TryParse(string line)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string EscapeValue(string s)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string UnescapeValue(string s)
        {
            return null;
        }
    }
}
