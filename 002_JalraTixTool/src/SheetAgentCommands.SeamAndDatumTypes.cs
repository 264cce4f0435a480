/*
 * Declares nested types for the partial SheetAgentCommands class that carry data between its
 * commands. Most are plain holders: one record for seams, three input bags for matchline drawing
 * at the set, tile and profile level, and small records for sheets, keyplan viewports and rebuilt
 * datum splits. Two AutoCAD DrawJig subclasses take the datum-split row, sheet index, scan record
 * and anchor point for interactive dragging. Two dialogs derive from SheetAgentDialogBase, and a
 * disposable scope type is meant to be used with a using statement. No type here holds static
 * mutable state, so all sharing happens through the instances callers pass around.
 */
using System;
using System.Collections.Generic;
using System.Linq;  // Required for .Count() and .Any() extension methods
using System.IO; // Required for File and Path operations
using System.Windows.Forms;
using System.Text.Json;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Acap = Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using JalraTix.Tool; 

namespace JalraTix.Tool
{
    public partial class SheetAgentCommands
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ValidateTargetDatabase(Database vdb, Transaction vtr, bool needPrimary, bool needSecondary)
            => true;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string ResolveBlockName(BlockReference br, Transaction t)
            => null!;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string FormatNameList(List<string> names)
            => null!;

        /// <summary>
        /// Because this is a readonly struct, every field is readonly and a value cannot be changed
        /// after construction; copies passed by value stay independent of each other.
        /// </summary>
        internal readonly struct AlignmentSnapshotPolicy
        {
            public readonly string Name;
            public readonly bool WritePrimary;
            public readonly KeyedSnapshotWrite Keyed;
            /// <summary>
            /// Three boolean flags are declared in one line; each is a separate public readonly
            /// field of the struct.
            /// </summary>
            public readonly bool Register, Announce, KeyedBeforePrimary;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public AlignmentSnapshotPolicy(string name, bool writePrimary, KeyedSnapshotWrite keyed,
                                           bool register, bool announce, bool keyedBeforePrimary)
            { }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static AlignmentSnapshotPolicy Tiling(bool writePrimary, bool rewriteKeyedSnapshot)
                => default;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static AlignmentSnapshotPolicy HealthApply(bool primaryNamesThisAlignment)
                => default;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static AlignmentSnapshotPolicy PcFirstSeed(bool primaryNamesThisAlignment) => default;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static AlignmentSnapshotPolicy PcPublishHeal(bool primaryNamesThisAlignment) => default;

            public static AlignmentSnapshotPolicy Adoption { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }
            public static AlignmentSnapshotPolicy UpdateHealCopy { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }
        }

        /// <summary>
        /// Bundles the seam data for one alignment run so methods can pass it as a single argument
        /// and unpack it with deconstruction.
        /// </summary>
        internal sealed class SeamContext
        {
            public readonly List<string>? Guids;
            public readonly double[] Stations;
            public readonly List<AlignmentSeamPolicy.Seam> Seams;
            public readonly Dictionary<string, Autodesk.Civil.DatabaseServices.Alignment>? Alignments;

            /// <summary>
            /// Stores the given references as they are, so the lists, the array and the dictionary
            /// stay shared with the caller and later changes on either side are visible to both.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public SeamContext(List<string>? guids, double[] stations, List<AlignmentSeamPolicy.Seam> seams,
                               Dictionary<string, Autodesk.Civil.DatabaseServices.Alignment>? alignments)
            {
                Guids = guids;
                Stations = stations;
                Seams = seams;
                Alignments = alignments;
            }

            /// <summary>
            /// This three-value form lets callers write var (guids, stations, seams) = context when
            /// they do not need the alignment map.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Deconstruct(out List<string>? guids, out double[] stations, out List<AlignmentSeamPolicy.Seam> seams)
            {
                guids = Guids;
                stations = Stations;
                seams = Seams;
            }

            /// <summary>
            /// This four-value overload also hands out Alignments, which may be null because the
            /// field is declared nullable.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Deconstruct(out List<string>? guids, out double[] stations, out List<AlignmentSeamPolicy.Seam> seams,
                                    out Dictionary<string, Autodesk.Civil.DatabaseServices.Alignment>? alignments)
            {
                guids = Guids;
                stations = Stations;
                seams = Seams;
                alignments = Alignments;
            }
        }

        /// <summary>
        /// None of the fields has an initializer, so on a new instance the strings are null and
        /// IsOverview is false until a caller sets them.
        /// </summary>
        private class SheetSectorEntry
        {
            public string SheetId;
            public string LayoutName;
            public string SheetNo;
            public string CurrentSector;
            public bool IsOverview;
        }

        /// <summary>
        /// A mutable record whose public fields callers set one by one; nothing here checks that
        /// Action, LiveVpId and Entry agree with each other.
        /// </summary>
        internal sealed class KeyplanCoverVpGate
        {
            public CoverVpAction Action;
            public bool Stamped;
            public ObjectId LiveVpId;
            public SheetIndexEntry Entry;
            public string Name;

            public bool Keep { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return true; } }
        }

        /// <summary>
        /// Builds on SheetAgentDialogBase, and its two text boxes are readonly, so they can only be
        /// assigned inside the constructor.
        /// </summary>
        private sealed class ReportBugDialog : SheetAgentDialogBase
        {
            private readonly TextBox _descBox;
            private readonly TextBox _errorBox;

            public string Description { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return null!; } }
            public string ErrorText { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return null!; } }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ReportBugDialog()
            { }
        }

        /// <summary>
        /// The tuple element f.p and the separate parameter p are two different points; inside the
        /// method the tuple's point must be read as f.p.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsInsideFrame((Point3d p, double y, double wC) f, Point3d p, double pad)
            => true;

        /// <summary>
        /// Gathers the values shared by every tile of one matchline run, so a single object can be
        /// passed instead of a long parameter list.
        /// </summary>
        internal sealed class MatchlineSetInputs
        {
            public int Scale;
            public double OverlapModel;
            public double StoredTileLength;
            public string MatchlineMode;
            public bool PathAlignEnabled;
            public HashSet<string>? DedupStations;
            public Autodesk.Civil.DatabaseServices.Alignment Alignment;
            public Polyline StoredPath;
            public PathRouteContext Routes;
            public List<TileInfo> AllTiles;
            public Dictionary<string, ObjectId> TilePolyById;
            public Dictionary<string, string> TileHandleById;
            public bool LiveStationRanges;
            public string ModelLineLayerOverride;
            public MatchlineEngine Engine;
            public bool IsPlanProfile;
            public bool OnlyOneOrderPairs;
            /// <summary>
            /// May be null, and the delegate itself returns double?, so a caller has to handle both
            /// a missing function and a missing result for a given polyline.
            /// </summary>
            public System.Func<Autodesk.AutoCAD.DatabaseServices.Polyline, double?>? SheetTwistFor;
            public double CornerFloor;
            /// <summary>
            /// Four separate public doubles are declared on this line.
            /// </summary>
            public double VpMaxCenterX, VpMaxCenterY, VpMaxW, VpMaxH;
        }

        /// <summary>
        /// Holds the values for one tile of a run; its Scale and Alignment fields are separate
        /// copies, so they are not read back from MatchlineSetInputs.
        /// </summary>
        internal sealed class MatchlineTileInputs
        {
            public TileInfo Tile;
            public int TileIndex;
            public NeighborInfo Neighbors;
            public Polyline Path;
            public int Scale;
            public Viewport DetailVp;
            public double VpCenterX, VpCenterY, VpW, VpH;
            public double VpModelSpan;
            public double VpTwist;
            public bool VpGoesRight;
            public bool IsPathReversed;
            public Autodesk.Civil.DatabaseServices.Alignment Alignment;
            /// <summary>
            /// Three polyline fields are declared together: one for the tile and one for each side
            /// neighbor.
            /// </summary>
            public Polyline TilePolyline, LeftNeighborPolyline, RightNeighborPolyline;
            public string PrevLabel, NextLabel;
            public NeighborInfo PaperNeighbors;
            public bool VpGoesRightPhysical;
            /// <summary>
            /// Tangent, SeamLeft and SeamRight are nullable, so null can mean a side has no value,
            /// and code that reads them must check HasValue first.
            /// </summary>
            public MatchlineTangentInfo? Tangent;
            /// <summary>
            /// Each nullable tuple carries a point, a twist value and a direction flag together, so
            /// all three are either set or absent as one.
            /// </summary>
            public (Point3d Pt, double Twist, bool GoesRight)? SeamLeft, SeamRight;
            public double PpMinLeftSta, PpMaxLeftSta, PpMinRightSta, PpMaxRightSta;
            public string OwnSheetId;
        }

        /// <summary>
        /// Inputs for one profile tile; the labels and sheet identity are nullable, unlike the
        /// plan-side MatchlineTileInputs, where PrevLabel and NextLabel are not.
        /// </summary>
        internal sealed class MatchlineProfileInputs
        {
            public ProfileViewScanRecord ScanRecord;
            public double TileStaStart;
            public double TileStaEnd;
            public double OverlapModel;
            public int Scale;
            public string? PrevLabel;
            public string? NextLabel;
            public int TileIndex;
            public HashSet<string>? DedupStations;
            public double OverlapLeftSta, OverlapRightSta;
            public double TileCenterY;
            public double TileHeight;
            /// <summary>
            /// Two flags are declared together, one for each side.
            /// </summary>
            public bool PlanDrewLeft, PlanDrewRight;
            public string? OwnSheetId;
            public string? OwnSheetName;
            public int SeamSide;
        }

        internal readonly partial struct MatchlineSheets
        {
            /// <summary>
            /// All six fields are private and readonly, so they can only be assigned inside a
            /// constructor of this struct and never change afterwards.
            /// </summary>
            private readonly string _firstName;
            private readonly string _secondName;
            private readonly string _thirdName;
            private readonly string _fourthName;
            private readonly bool _firstFlag;
            private readonly bool _secondFlag;
        }

        /// <summary>
        /// One neighbor-label set per tile: left/right and up/down.
        /// </summary>
        internal sealed class NeighborInfo
        {
            public string? Left;
            public string? Right;
            public string? Up;
            public string? Down;
        }

        /// <summary>
        /// Every field has a default, so a new instance never holds null strings or null lists.
        /// </summary>
        private sealed class ProbeProfile
        {
            /// <summary>
            /// Name and TypeName start as empty strings, so string operations on a fresh probe do
            /// not need a null check.
            /// </summary>
            public string Name = "";
            public string TypeName = "";
            public bool IsLayout;
            /// <summary>
            /// Both lists are created when the object is, so samples and values can be added right
            /// away.
            /// </summary>
            public List<(double X, double Y)> Samples = new();
            public List<double> Pvis = new();
        }

        /// <summary>
        /// A readonly struct of paired vertical bounds and a text height; each pair is declared on
        /// one line as two fields.
        /// </summary>
        private readonly struct DatumSplitFrame
        {
            public readonly double GraphBot, GraphTop;
            public readonly double TwinBot, TwinTop;
            public readonly double SrcTop, SrcBot;
            public readonly double TextH;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DatumSplitFrame(Point3d anchor, ProfileViewScanRecord rec, DatumSplitRow row)
            { }
        }

        /// <summary>
        /// Subclasses the AutoCAD DrawJig: while the user drags, AutoCAD calls Sampler to read
        /// input and WorldDraw to draw the preview, until Sampler reports that input has ended.
        /// </summary>
        private sealed class DatumSeamJig : Autodesk.AutoCAD.EditorInput.DrawJig
        {
            private readonly DatumSplitRow _row;
            private readonly int _sheet, _k;
            private readonly ProfileViewScanRecord _rec;
            private readonly Point3d _anchor;
            private readonly DatumSplitFrame _f;
            private readonly bool _isMetric;
            /// <summary>
            /// Station and Live are public and mutable, unlike the readonly inputs, so they can be
            /// changed after construction and read from outside the jig.
            /// </summary>
            public double Station;
            public DatumSplitPlan? Live;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DatumSeamJig(DatumSplitRow row, int sheet, int k,
                                ProfileViewScanRecord rec, Point3d anchor, bool isMetric)
                : base()
            { }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override Autodesk.AutoCAD.EditorInput.SamplerStatus Sampler(
                Autodesk.AutoCAD.EditorInput.JigPrompts prompts)
            { return default!; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override bool WorldDraw(Autodesk.AutoCAD.GraphicsInterface.WorldDraw draw)
            { return true; }
        }

        internal sealed class DatumSplitSourceElev
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DatumSplitSourceElev() { }

            public bool Valid => true;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public double Y(double elev) => default;

            /// <summary>
            /// These three public fields can be set directly by callers; Valid and Y do not take
            /// them as parameters.
            /// </summary>
            public double YAtMin, MinElev, YPerElev;
        }

        /// <summary>
        /// A second DrawJig that uses the same sampler and draw callbacks, and also takes a
        /// DatumSplitSourceElev in its constructor.
        /// </summary>
        private sealed class DatumWindowJig : Autodesk.AutoCAD.EditorInput.DrawJig
        {
            private readonly DatumSplitRow _row;
            private readonly int _sheet, _seg;
            private readonly ProfileViewScanRecord _rec;
            private readonly Point3d _anchor;
            private readonly DatumSplitFrame _f;
            private readonly bool _isMetric;
            private readonly DatumSplitSourceElev _src;
            /// <summary>
            /// Three readonly doubles declared together; like the other readonly fields they can
            /// only be set in the constructor.
            /// </summary>
            private readonly double _a, _b, _datum0;
            private readonly DatumSplitInput _input;
            /// <summary>
            /// _y0 is the only private field here that is not readonly, so it can change between
            /// jig callbacks.
            /// </summary>
            private double _y0;
            public double Datum;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DatumWindowJig(DatumSplitRow row, int sheet, int seg,
                                  ProfileViewScanRecord rec, Point3d anchor,
                                  bool isMetric, DatumSplitSourceElev src) : base()
            { }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override Autodesk.AutoCAD.EditorInput.SamplerStatus Sampler(
                Autodesk.AutoCAD.EditorInput.JigPrompts prompts)
            { return default!; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override bool WorldDraw(Autodesk.AutoCAD.GraphicsInterface.WorldDraw draw)
            { return true; }
        }

        /// <summary>
        /// Implements IDisposable so it can be used in a using statement, where Dispose runs when
        /// the block exits, including when an exception leaves it.
        /// </summary>
        internal sealed class DatumSplitDrivenScope : System.IDisposable
        {
            private bool _keep;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Keep() { }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Dispose() { }
        }

        /// <summary>
        /// A mutable record that groups a datum split row with its source profile view, style facts
        /// and spacing values.
        /// </summary>
        internal sealed class DatumSplitRebuilt
        {
            public DatumSplitRow Row;
            public ProfileViewScanRecord SourcePv;
            public PvStyleFacts Facts;
            public double Edge, RowGap;
            public int Scale;
        }


        private class NaturalStringComparer : IComparer<string>
        {
            public int Compare(string? x, string? y) { return default; }
        }

        /// <summary>
        /// Derives from SheetAgentDialogBase and takes the project definition, the drawing
        /// directory and the database in its constructor.
        /// </summary>
        private sealed class ManageSubsetsDialog : SheetAgentDialogBase
        {
            private bool _changed;
            private bool _subsetsRemoved;

            /// <summary>
            /// The setter is private, so only code inside the dialog can change this value, while
            /// callers can still read it.
            /// </summary>
            public bool Changed
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return true; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private set { }
            }

            public bool SubsetsRemoved
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return true; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private set { }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ManageSubsetsDialog(ProjectDefinition def, string drawingDir, Database db)
            { }
        }
    }
}
