/*
 * Defines origin tag strings and a value-type record of elected and watermark station ranges, with
 * mode, tile count, unit system, source and written text. Static routines serialize and parse that
 * record and read or write it for an alignment, named by a GUID string, through a caller's
 * Database and Transaction. Source is a plain string field, so the CoverageSource constants are
 * conventions and not a closed set the type enforces.
 */
namespace JalraTix.Tool {

    /// <summary>Origin tags written with a coverage record.</summary>
    internal static class CoverageSource {
        /// <summary>
        /// C# copies const strings into every referencing assembly at compile time, so a changed
        /// value here reaches callers only after they are rebuilt.
        /// </summary>
        public const string Preview = "PREVIEW";
        public const string AddTile = "ADDTILE";
        public const string Retile = "RETILE";
        public const string Health = "HEALTH";
        public const string Adopt = "ADOPT";
        public const string Migrated = "MIGRATED";
        public const string Control = "CONTROL";
    }

    /// <summary>Elected station coverage stored for one alignment.</summary>
    internal struct CoverageRecord {
        /// <summary>
        /// default(CoverageRecord) has Found false, every double and TilesAtWrite at zero, Mode at
        /// its zero value and the three strings null; a struct copies by value, so changing a field
        /// on a copy leaves the original untouched.
        /// </summary>
        public bool Found;
        public bool NewerVersion;
        public CoverageMode Mode;
        public double ElectedStart;
        public double ElectedEnd;
        public double WatermarkStart;
        public double WatermarkEnd;
        public int TilesAtWrite;
        public string UnitSystem;
        public string Source;
        public string Written;

        public bool IsFull {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return true; }
        }

        public double ElectedSpan {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return 0; }
        }
    }

    /// <summary>Reads and writes the coverage record of an alignment.</summary>
    internal static class CoverageOfRecord {
        /// <summary>
        /// As a const int, 1 is embedded directly into callers compiled against it.
        /// </summary>
        public const int Version = 1;

        /// <summary>
        /// Formatting or parsing doubles with the invariant culture uses '.' as the decimal
        /// separator, whatever the user's regional settings.
        /// </summary>
        private static readonly System.Globalization.CultureInfo Inv = System.Globalization.CultureInfo.InvariantCulture;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Serialize(CoverageRecord r) { return default; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CoverageRecord Parse(string raw) { return default; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CoverageRecord Read(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr, string alignGuid) { return default; }

        /// <summary>
        /// isCustomRange is bool?, so it carries three states: true, false and null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool WriteElection(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr, string alignGuid,
            double electedStart, double electedEnd, double alignStart, double alignEnd, bool? isCustomRange,
            string unitSystem, string source, int tilesAtWrite, string utcIso) { return true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool IsUsable(double v) { return true; }

        /// <summary>
        /// rec is passed by value, so nothing Write does to it changes the caller's copy.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Write(Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction tr, string alignGuid, CoverageRecord rec) { }
    }
}
