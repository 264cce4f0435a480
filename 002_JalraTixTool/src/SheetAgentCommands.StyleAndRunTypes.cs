/*
 * Declares the data shapes that the sheet commands pass between their steps: small immutable
 * structs for paired values, mutable classes that collect one run's inputs and results, style
 * holders with read-write properties, and a static class of tile-binding entry points. The types
 * connect by holding one another rather than by calling one another. PcLegendRunCapture holds a
 * PcPaperElementsCapture, PaperCloneRequest holds a PaperElementSource, PcRunItem holds a list of
 * PcLabelPushSource, and PcAcrossSpec carries delegates typed over PcAcrossTarget, PcAcrossOutcome
 * and PcAcrossResult. The Autodesk usings supply Database, Transaction, Polyline, ObjectId,
 * Point3d, Color, LineWeight and Transparency, and the AdDoc alias names the AutoCAD application
 * Document type.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using System;
using System.Collections.Generic;
using AdDoc = Autodesk.AutoCAD.ApplicationServices.Document;

namespace JalraTix.Tool
{
    public partial class SheetAgentCommands
    {
        internal readonly partial struct MatchlineSheets
        {
            /// <summary>
            /// Takes the Own pair and the Nbr pair of id and name strings, plus a shared flag. The
            /// flag's default of false is a compile-time constant copied into each call site that
            /// omits it, so changing that default only reaches callers once they are recompiled.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public MatchlineSheets(string ownId, string ownName, string nbrId, string nbrName, bool shared = false)
            { }
            /// <summary>
            /// These are get-only properties on a readonly struct, so a MatchlineSheets value
            /// cannot change after construction. Every assignment or argument pass copies the whole
            /// value rather than sharing it.
            /// </summary>
            public string OwnId { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => null; }
            public string OwnName { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => null; }
            public string NbrId { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => null; }
            public string NbrName { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => null; }
            public bool Shared { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }
            /// <summary>
            /// Stamped has no matching constructor parameter, unlike Shared, which sits beside it.
            /// </summary>
            public bool Stamped { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }
        }

        /// <summary>
        /// An immutable pair of rectangles plus a flag. The public readonly fields can be read
        /// directly by any holder but can be assigned only inside the constructor.
        /// </summary>
        internal readonly struct MvPickPlacement
        {
            /// <summary>
            /// GuideSlot and Target share the type AlignmentSlot.Rect. The compiler therefore
            /// cannot catch the two being swapped, and only the constructor's argument order
            /// (guideSlot, then target) keeps them apart at call sites.
            /// </summary>
            public readonly AlignmentSlot.Rect GuideSlot;
            public readonly AlignmentSlot.Rect Target;
            public readonly bool InZone;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public MvPickPlacement(AlignmentSlot.Rect guideSlot, AlignmentSlot.Rect target, bool inZone)
            { }
        }

        /// <summary>
        /// Groups three static entry points that share the leading parameters db, tr and tile. Each
        /// one receives the caller's Transaction instead of creating its own, so the caller decides
        /// when that transaction is committed or disposed.
        /// </summary>
        internal static class TileLayoutBinding
        {
            /// <summary>
            /// Bind is the only one of the three that takes a layoutIndex as well as the layout
            /// name and sheet number.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void Bind(Database db, Transaction tr, Polyline tile,
                                      string layoutName, string sheetNumber, int layoutIndex) { }
            /// <summary>
            /// Rebind takes the same layout name and sheet number as Bind, but it has no index
            /// parameter.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void Rebind(Database db, Transaction tr, Polyline tile,
                                        string layoutName, string sheetNumber) { }
            /// <summary>
            /// Unbind needs only the tile, with no layout name or sheet number.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void Unbind(Database db, Transaction tr, Polyline tile) { }
        }

        /// <summary>
        /// A mutable holder of matchline label settings. Each public property has a private backing
        /// field of the same type beside it, and the public parameterless constructor lets a caller
        /// build one with an object initializer.
        /// </summary>
        private class MatchlineStyle
        {
            /// <summary>
            /// Text height and label gap are plain doubles, so nothing at the type level keeps them
            /// positive.
            /// </summary>
            private double _textHeight;
            private string _textStyle;
            private string _prefix;
            private string _viewWord;
            private string _sheetWord;
            private double _labelGap;
            /// <summary>
            /// The four mask fields travel together. MaskColor is held as a string rather than as
            /// the Autodesk Color type that PcLayerRow uses.
            /// </summary>
            private bool _textMask;
            private bool _maskUseBg;
            private string _maskColor;
            private double _maskBorder;
            private bool _disabled;
            /// <summary>
            /// The edge-extension setting and its Explicit companion are two separate booleans, so
            /// either one can be set without touching the other.
            /// </summary>
            private bool _extendToVpEdge;
            private bool _extendToVpEdgeExplicit;
            public double TextHeight
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => 0;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public string TextStyle
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => null;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public string Prefix
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => null;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public string ViewWord
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => null;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public string SheetWord
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => null;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public double LabelGap
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => 0;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public bool TextMask
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => true;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public bool MaskUseBg
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => true;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public string MaskColor
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => null;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public double MaskBorder
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => 0;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public bool Disabled
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => true;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public bool ExtendToVpEdge
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => true;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public bool ExtendToVpEdgeExplicit
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => true;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            /// <summary>
            /// Answers from a single boolean argument given at each call, unlike the stored
            /// properties above it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public bool ExtendFor(bool alignmentDriven) => true;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public MatchlineStyle() { }
        }

        // keymap label styling
        internal class KeymapLabelStyle
        {
            /// <summary>
            /// The three fields are reached only through the properties below them.
            /// </summary>
            private string _textStyle;
            /// <summary>
            /// Nullable doubles can hold no value at all. This lets a title or scale height be
            /// absent instead of being forced to a number such as 0.
            /// </summary>
            private System.Nullable<double> _titleHeight;
            private System.Nullable<double> _scaleHeight;
            public string TextStyle
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => null;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public System.Nullable<double> TitleHeight
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => null;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public System.Nullable<double> ScaleHeight
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => null;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public KeymapLabelStyle() { }
        }

        // keymap legend hatch style
        private class KeymapHatchStyle
        {
            /// <summary>
            /// The hatch pattern is named by a string, and the scale and angle are plain doubles.
            /// </summary>
            private string _pattern;
            private double _scale;
            /// <summary>
            /// The name marks degrees, while an AutoCAD Hatch's pattern angle works in radians. A
            /// value of 45 would therefore need converting to about 0.785 before being given to a
            /// hatch.
            /// </summary>
            private double _angleDegrees;
            public string Pattern
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => null;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public double Scale
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => 0;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            public double AngleDegrees
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => 0;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public KeymapHatchStyle() { }
        }

        /// <summary>
        /// Zero-initialization of structs means that default(OneOrderMark) has Found false, Version
        /// 0, FirstEdgeOffset 0 and VertexCount 0.
        /// </summary>
        internal readonly struct OneOrderMark
        {
            /// <summary>
            /// Found is not among the constructor's parameters, unlike the other three fields.
            /// </summary>
            public readonly bool Found;
            public readonly int Version;
            public readonly double FirstEdgeOffset;
            public readonly int VertexCount;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public OneOrderMark(int version, double firstEdgeOffset, int vertexCount)
            { }
        }

        /// <summary>
        /// Implements the Windows Forms IWin32Window interface around a raw handle. A native window
        /// can then be passed wherever WinForms expects an owner, such as
        /// Form.ShowDialog(IWin32Window) or MessageBox.Show(IWin32Window, string).
        /// </summary>
        private sealed class PcWin32Window : System.Windows.Forms.IWin32Window
        {
            /// <summary>
            /// The field is readonly, so the handle can be set only in the constructor and stays
            /// fixed for the wrapper's lifetime.
            /// </summary>
            private readonly IntPtr _handle;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcWin32Window(IntPtr h) { }
            /// <summary>
            /// Handle is the only member that IWin32Window requires.
            /// </summary>
            public IntPtr Handle
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => default;
            }
        }

        /// <summary>
        /// One entry of a run, made entirely of public mutable fields with no initializers.
        /// Reference fields start as null and numeric fields as 0 until a caller sets them. The
        /// layout reads as plan data from SubsetId to PlannedSheets, then mode flags, then the
        /// block from WasPreOpen to OfflineHeldBackReason, then outcome fields from Ok to Seconds.
        /// </summary>
        internal sealed class PcRunItem
        {
            public string SubsetId;
            public int FileIndex;
            public string Path;
            public string Label;
            public string SubsetName;
            public string Fingerprint;
            public int PlannedSheets;
            public bool IsIndex;
            public bool IsUpdate;
            public bool UpdateRanAsBuild;
            public bool IsSyncOnly;
            public bool RefreshGhosts;
            public bool ForceKeymapRefresh;
            public bool IsVpLabelApply;
            /// <summary>
            /// The four VpLabel fields sit with IsVpLabelApply. VpLabelSources holds ObjectIds, and
            /// an ObjectId identifies an object only within its own database and session, which is
            /// why VpLabelControlDb, a Database reference, travels with them.
            /// </summary>
            public Dictionary<string, string> VpLabelNod;
            public List<PcLabelPushSource> VpLabelSources;
            public Database VpLabelControlDb;
            public PcLabelPushKinds VpLabelKinds;
            public bool IsProfileSplitSync;
            public bool WasPreOpen;
            public bool IsOffline;
            public bool OfflineFellBack;
            public string OfflineHeldBackReason;
            /// <summary>
            /// Ok, Skipped and Failure are separate fields, so the type itself does not stop a
            /// combination such as Ok true with a non-null Failure.
            /// </summary>
            public bool Ok;
            public bool Skipped;
            public int SheetCount;
            public string Failure;
            public double Seconds;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcRunItem() { }
        }

        /// <summary>
        /// Implements IDisposable, so a using block calls Dispose on every exit from the block,
        /// including one caused by an exception.
        /// </summary>
        private sealed class PcPressClockPause : System.IDisposable
        {
            /// <summary>
            /// Being readonly, this flag is fixed by the constructor for the object's lifetime, so
            /// Dispose reads the same value that construction left.
            /// </summary>
            private readonly bool _resume;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal PcPressClockPause() { }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Dispose() { }
        }

        // One sheet the field sweep found outside its recorded tile.
        internal sealed class PcSweepHit
        {
            /// <summary>
            /// Each hit carries its subset and file position so that it can be traced back to a run
            /// entry of the same shape as PcRunItem.
            /// </summary>
            public string SubsetId;
            public int FileIndex;
            /// <summary>
            /// Both names are plain strings, one for each side of the mismatch that the class
            /// comment describes.
            /// </summary>
            public string RecordedName;
            public string FoundName;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcSweepHit() { }
        }

        /// <summary>
        /// One layer's settings as a row of public fields using the Autodesk Color, LineWeight and
        /// Transparency types.
        /// </summary>
        private sealed class PcLayerRow
        {
            public string Name;
            public bool IsOff;
            public bool IsFrozen;
            public bool IsLocked;
            public bool IsPlottable;
            public Color Color;
            /// <summary>
            /// The linetype is kept by name rather than as an ObjectId. A name, unlike an ObjectId,
            /// is not tied to one database.
            /// </summary>
            public string LinetypeName;
            public LineWeight LineWeight;
            public Transparency Transparency;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcLayerRow() { }
        }

        /// <summary>
        /// Gathers a control Database, record text, a stamp and a list of sources into one object.
        /// </summary>
        internal sealed class PcPaperElementsCapture
        {
            public Database ControlDb;
            public string RecordText;
            /// <summary>
            /// The list reference is readonly, but its contents are not, so entries can be added or
            /// removed while the field always points at the same list. The tuple element names
            /// exist only at compile time, and reflection or serialization sees Item1 to Item3.
            /// </summary>
            public readonly List<(string Id, ObjectId Ent, string Fp)> Sources;
            public string Stamp;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcPaperElementsCapture() { }
        }

        internal readonly struct PcLabelPushSource
        {
            /// <summary>
            /// Unlike the other members of the pair, this ObjectId is meaningful only in the
            /// database and session where it was obtained.
            /// </summary>
            public readonly ObjectId Id;
            public readonly string Role;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcLabelPushSource(ObjectId id, string role) { }
        }

        internal sealed class PcLabelPushResult
        {
            /// <summary>
            /// Stood is a plain count. The two HashSet fields hold strings, and a repeated Add of
            /// the same string leaves one entry, so each set counts distinct values only.
            /// </summary>
            public int Stood;
            public string Note;
            public HashSet<string> Brought;
            public HashSet<string> Kept;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcLabelPushResult() { }
        }

        /// <summary>
        /// Pairs a paper-elements capture with a PcSupportVpCapture, so that one reference carries
        /// both captures together.
        /// </summary>
        internal sealed class PcLegendRunCapture
        {
            public PcPaperElementsCapture Paper;
            public PcSupportVpCapture SupportVps;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcLegendRunCapture() { }
        }

        private sealed class PcPlanTileFacts
        {
            /// <summary>
            /// Id is an AutoCAD ObjectId, while SheetId is a string.
            /// </summary>
            public ObjectId Id;
            public string SheetId;
            public string Label;
            /// <summary>
            /// StationStart and StationEnd are independent doubles with no ordering kept between
            /// them by this type.
            /// </summary>
            public double StationStart;
            public double StationEnd;
            public string AlignmentGuid;
            public string AlignmentName;
            public ProfileViewScanRecord Record;
            public int InsideSamples;
            /// <summary>
            /// AlignmentResolved is a separate flag from the AlignmentGuid and AlignmentName
            /// strings, so they can be read together but are set independently.
            /// </summary>
            public bool AlignmentResolved;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcPlanTileFacts() { }
        }

        /// <summary>
        /// The three lists sit behind get-only properties over readonly fields. A caller can add to
        /// a list but cannot swap it for another list. FatalError is the only member with a setter.
        /// </summary>
        internal sealed class PcProvisionResult
        {
            private readonly List<string> _created;
            private readonly List<string> _existing;
            private readonly List<string> _failed;
            private string _fatalError;
            public List<string> Created { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => null; }
            public List<string> Existing { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => null; }
            public List<string> Failed { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => null; }
            public string FatalError
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => null;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcProvisionResult() { }
        }

        /// <summary>
        /// Describes one element by string id, entity ObjectId and fingerprint, with an optional
        /// anchor point.
        /// </summary>
        private sealed class PaperElementSource
        {
            public string Id;
            public ObjectId EntityId;
            public string Fingerprint;
            /// <summary>
            /// Point3d is a value type and cannot be null. Without HasAnchor, an unset Anchor would
            /// be indistinguishable from the origin (0,0,0).
            /// </summary>
            public bool HasAnchor;
            public Point3d Anchor;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PaperElementSource() { }
        }

        /// <summary>
        /// Bundles one source element with two ObjectIds.
        /// </summary>
        private sealed class PaperCloneRequest
        {
            public PaperElementSource Source;
            public double Dx;
            public double Dy;
            /// <summary>
            /// An ObjectId field that has not been assigned holds ObjectId.Null, whose IsNull is
            /// true.
            /// </summary>
            public ObjectId Replaces;
            public ObjectId CloneId;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PaperCloneRequest() { }
        }

        /// <summary>
        /// A copy record keyed by entity, element id and fingerprint, with an optional placement.
        /// </summary>
        private sealed class PaperElementCopy
        {
            public ObjectId EntityId;
            public string ElementId;
            public string Fingerprint;
            /// <summary>
            /// HasPlaced plays the same part for PlacedX and PlacedY that HasAnchor plays for
            /// Anchor. Two doubles at 0 cannot on their own tell an unset placement from one at the
            /// origin.
            /// </summary>
            public bool HasPlaced;
            public double PlacedX;
            public double PlacedY;
            /// <summary>
            /// Key has no setter and no backing field of its own.
            /// </summary>
            public string Key { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PaperElementCopy() { }
        }

        /// <summary>
        /// What one batch run touched, for the rollup at the end of the run.
        /// Added/Redrawn/Removed are whole-element counts; ElementsGone and
        /// SheetsFailed say where the run did not finish the job.
        /// </summary>
        internal sealed class PaperElementsRunResult
        {
            /// <summary>
            /// The SheetsTouched and SheetsFailed references are readonly, but their contents can
            /// grow during a run.
            /// </summary>
            public readonly List<string> SheetsTouched;
            public int Added;
            public int Redrawn;
            public int Removed;
            public int ElementsGone;
            public readonly List<string> SheetsFailed;
            /// <summary>
            /// Failed is a single flag kept apart from the SheetsFailed list.
            /// </summary>
            public bool Failed;
            public string Drawing;
            public bool Any { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PaperElementsRunResult() { }
        }

        /// <summary>
        /// Describes one discipline's drawings: its name, its PcSubset, a readonly list of sibling
        /// paths and an index path.
        /// </summary>
        internal sealed class PcDisciplineDrawings
        {
            public string Name;
            public PcSubset Subset;
            public readonly List<string> Siblings;
            public string IndexPath;
            /// <summary>
            /// ThisIsTheIndex and ThisIsTheRecordedIndex are independent booleans, so the type
            /// allows them to differ.
            /// </summary>
            public bool ThisIsTheIndex;
            public bool ThisIsTheRecordedIndex;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcDisciplineDrawings() { }
        }

        // One drawing, opened or on disk, for the wave walk.
        internal sealed class PcAcrossTarget
        {
            public string FullPath;
            public string FileName;
            /// <summary>
            /// A target can carry a Database, an AdDoc for an open document and an OfflineBuildHost
            /// at once. IsOpen is a computed property with no field of its own.
            /// </summary>
            public Database Db;
            public AdDoc OpenDoc;
            public OfflineBuildHost Host;
            /// <summary>
            /// Stage is a free string with no set of allowed values declared here.
            /// </summary>
            public string Stage;
            public bool IsOpen { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => true; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcAcrossTarget() { }
        }

        // One drawing's own verdict from the write pass.
        internal sealed class PcAcrossOutcome
        {
            /// <summary>
            /// Save and XrefChanged are separate flags, and the two text fields hold a normal line
            /// and a debug line.
            /// </summary>
            public bool Save;
            public bool XrefChanged;
            public string Line;
            public string DebugLine;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcAcrossOutcome() { }
        }

        /// <summary>
        /// What one across walk did.
        /// </summary>
        internal sealed class PcAcrossResult
        {
            /// <summary>
            /// Done and ClosedSaved are plain int counters. OpenUpdated is a readonly reference to
            /// a list of AdDoc whose contents can still change.
            /// </summary>
            public int Done;
            public int ClosedSaved;
            public readonly List<AdDoc> OpenUpdated;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcAcrossResult() { }
        }

        /// <summary>
        /// Configures one across walk through plain fields and delegate hooks. Delegate fields
        /// start as null until assigned, the same as any reference field.
        /// </summary>
        internal sealed class PcAcrossSpec
        {
            public string LogCategory;
            /// <summary>
            /// PcAcrossClosedAs is an enum or struct field, so its default is the zero value of
            /// that type.
            /// </summary>
            public PcAcrossClosedAs ClosedAs;
            public bool ResolveXrefs;
            public bool KeepThumbnail;
            public bool SaveClosedAlways;
            /// <summary>
            /// A nullable bool has three states: null, true and false. Null is therefore distinct
            /// from an explicit false.
            /// </summary>
            public bool? NoteSheetRebuild;
            /// <summary>
            /// MissingLine maps one string to another string.
            /// </summary>
            public Func<string, string> MissingLine;
            /// <summary>
            /// Write receives a PcAcrossTarget and returns that target's PcAcrossOutcome. Failed
            /// receives a target together with the Exception raised for it, and Summary turns the
            /// finished PcAcrossResult into a string.
            /// </summary>
            public Func<PcAcrossTarget, PcAcrossOutcome> Write;
            public Action<PcAcrossTarget, Exception> Failed;
            public AdDoc PressingDoc;
            public Func<PcAcrossResult, string> Summary;
            /// <summary>
            /// Three booleans that sit beside PressingDoc, which holds an AdDoc reference.
            /// </summary>
            public bool VisretainBox;
            public bool SaveBoxOffersPressing;
            public bool SaveBoxSaysClosedSaved;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PcAcrossSpec() { }
        }
    }
}
