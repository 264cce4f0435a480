/*
 * Declares the data records, jig, frame struct and dialog that the partial SheetAgentCommands
 * class works with, each nested inside it. SupportVpShape keeps a rectangle as ordered corner
 * points and works out its side lengths from them, while SupportVpLoopJig takes such corners plus
 * an elevation to preview a drag. PathRouteContext groups a tile list with dictionaries that lead
 * from a sheet id or index to a key, and from a key to a path polyline. ApplyLayersKind bundles
 * the settings for one layer-apply mode, including a string-to-string refusal function that
 * matches the three Refuse methods. VpCheckEntry rows are the input from which VpChecklistDialog
 * is built.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Point2d = Autodesk.AutoCAD.Geometry.Point2d;
using Point3d = Autodesk.AutoCAD.Geometry.Point3d;
using Vector2d = Autodesk.AutoCAD.Geometry.Vector2d;
using Vector3d = Autodesk.AutoCAD.Geometry.Vector3d;
using Transaction = Autodesk.AutoCAD.DatabaseServices.Transaction;
using acadApp = Autodesk.AutoCAD.ApplicationServices.Application;
#pragma warning disable CS8632

namespace JalraTix.Tool
{
    public partial class SheetAgentCommands
    {
        private sealed partial class OpenDocumentPassHost : IBuildHost
        {
            private sealed partial class NoLock : IDisposable
            {
                /// <summary>
                /// Because the class is an IDisposable, an instance can be the subject of a using
                /// block wherever a disposable scope object is expected.
                /// </summary>
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public NoLock()
                {
                }
            }

            /// <summary>
            /// Supplies the IBuildCancel member IsRequested as a read-only property that has no
            /// backing field.
            /// </summary>
            private sealed class NoCancel : IBuildCancel
            {
                public bool IsRequested
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return true; }
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public NoCancel()
                {
                }
            }
        }

        /// <summary>
        /// Pairs two drawing object ids with a name and a placement box; X, Y, W and H are plain
        /// doubles, and no unit, origin or sign is enforced here.
        /// </summary>
        internal sealed class SupportVpTemplatePair
        {
            public string Name;
            public Autodesk.AutoCAD.DatabaseServices.ObjectId RectId;
            public Autodesk.AutoCAD.DatabaseServices.ObjectId LabelId;
            public double X, Y, W, H;
        }

        /// <summary>
        /// A mutable record that carries a name, a placement box, an integer scale, an array of 2D
        /// points, a string and a label rotation together; nothing here checks that Model is
        /// non-null or that W and H are positive.
        /// </summary>
        internal sealed class SupportVpCarry
        {
            public string Name;
            public double X, Y, W, H;
            public int Scale;
            public Point2d[] Model;
            public string Election;
            public double LabelTurn;
        }

        /// <summary>
        /// Describes a drawn rectangle by its ordered corner points plus its label position,
        /// rotation, height and text; W and H are recomputed from Corners on every read rather than
        /// stored.
        /// </summary>
        internal sealed class SupportVpShape
        {
            public Autodesk.AutoCAD.DatabaseServices.ObjectId RectId;
            public Autodesk.AutoCAD.DatabaseServices.ObjectId LabelId;
            /// <summary>
            /// Must hold at least three points in order around the shape, because W reads indices 0
            /// and 1 and H reads 1 and 2; a shorter array throws IndexOutOfRangeException and a
            /// null one throws NullReferenceException.
            /// </summary>
            public Point2d[] Corners;
            public double Elevation;
            public Point3d LabelAt;
            public double LabelRotation, LabelHeight;
            public string LabelText;
            /// <summary>
            /// Euclidean length of the side from corner 0 to corner 1: for (0,0) then (3,4) it
            /// gives sqrt(9 + 16) = 5, whatever the rectangle's rotation.
            /// </summary>
            public double W { get { double d1 = (Corners[1].X - Corners[0].X); double d2 = d1 * d1; double d3 = (Corners[1].Y - Corners[0].Y); double d4 = d3 * d3; return Math.Sqrt(d2 + d4); } }
            /// <summary>
            /// Length of the side from corner 1 to corner 2: with (3,4) then (-1,7) the deltas are
            /// -4 and 3, which again gives 5, so W and H measure adjacent sides of a possibly
            /// rotated box.
            /// </summary>
            public double H { get { double d1 = (Corners[2].X - Corners[1].X); double d2 = d1 * d1; double d3 = (Corners[2].Y - Corners[1].Y); double d4 = d3 * d3; return Math.Sqrt(d2 + d4); } }
        }

        /// <summary>
        /// An AutoCAD DrawJig: during Editor.Drag the editor repeatedly calls Sampler to read the
        /// input and WorldDraw to redraw the preview.
        /// </summary>
        private sealed class SupportVpLoopJig : DrawJig
        {
            /// <summary>
            /// handle defaults to -1 and from and frameTurn default to null, so a caller that
            /// passes only the corners, elevation, mode and prompt gets those defaults.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public SupportVpLoopJig(Point2d[] corners, double elevation, SupportVpJigMode mode, string prompt, int handle = -1, Point3d? from = null, double? frameTurn = null)
            {
            }

            /// <summary>
            /// These fields are public, so the caller can read them once the drag has returned.
            /// </summary>
            public int Hot;
            public Point2d[] Now;
            public bool Valid;
            public Vector2d By;
            public double Angle;
            private readonly Point2d[] _c;
            private readonly double _z;
            private readonly SupportVpJigMode _mode;
            private readonly int _handle;
            private readonly string _prompt;
            private readonly Point3d _from;
            private readonly double _minSide;
            private readonly double? _frameTurn;
            private Point3d _cur;
            private bool _has;
            private double _half;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static double HandleHalf() { return 0; }

            /// <summary>
            /// Under AutoCAD's jig contract, returning SamplerStatus.NoChange skips the redraw for
            /// this sample and SamplerStatus.Cancel ends the drag.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override SamplerStatus Sampler(JigPrompts prompts)
            {
                return default(SamplerStatus);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override bool WorldDraw(Autodesk.AutoCAD.GraphicsInterface.WorldDraw draw)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private Point3d At(Point2d p)
            {
                return default(Point3d);
            }
        }

        /// <summary>
        /// Every field is readonly, so a value cannot change after construction and is copied whole
        /// whenever it is passed or assigned.
        /// </summary>
        internal readonly struct TileFrame
        {
            public readonly double Cx, Cy, Dir, W, H;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TileFrame(double cx, double cy, double dir, double w, double h)
            {
            }

            public bool HasCentre
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return true; }
            }

            /// <summary>
            /// perpendicularFirst is false when the caller omits it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static TileFrame FromStamp(StandardTileInfo st, bool perpendicularFirst = false)
            {
                return default(TileFrame);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static TileFrame FromLive(Autodesk.AutoCAD.DatabaseServices.Polyline pl, double dir)
            {
                return default(TileFrame);
            }
        }

        /// <summary>
        /// Groups the tile list with lookup tables: an int index and a sheet id string each map to
        /// a key string, and each key maps to a Polyline and a bool. KeysInOrder holds the keys as
        /// a list, so it can keep an order that a Dictionary does not promise.
        /// </summary>
        internal sealed class PathRouteContext
        {
            public List<TileInfo> Tiles;
            public Dictionary<int, string> KeyByIndex;
            public Dictionary<string, string> KeyBySheetId;
            public Dictionary<string, Polyline> PathByKey;
            public Dictionary<string, bool> ReversedByKey;
            public List<string> KeysInOrder;
            public string StoredKey;
            public Polyline StoredPath;
            public bool DrawingReversed;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string KeyOf(string sheetId) { return default(string); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public Polyline PathOf(string sheetId) { return default(Polyline); }
            public bool MultiPath
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return true; }
            }
        }

        /// <summary>
        /// A dialog built from a title and a list of VpCheckEntry rows; it holds a CheckedListBox
        /// plus a map from int to entry.
        /// </summary>
        private sealed class VpChecklistDialog : SheetAgentDialogBase
        {
            private readonly Dictionary<int, VpCheckEntry> _indexToEntry;
            private readonly CheckedListBox _clb;

            /// <summary>
            /// Backing field for ApplyToAllResult, whose setter is private, so only the dialog
            /// itself can assign the result.
            /// </summary>
            private List<Autodesk.AutoCAD.DatabaseServices.ObjectId> _applyToAllResult;
            public List<Autodesk.AutoCAD.DatabaseServices.ObjectId> ApplyToAllResult
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return default(List<Autodesk.AutoCAD.DatabaseServices.ObjectId>);
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private set
                {
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public VpChecklistDialog(string title, List<VpCheckEntry> entries)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public List<ObjectId> CheckedVpIds()
            {
                return default(List<ObjectId>);
            }
        }

        /// <summary>
        /// Bundles the settings that tell one layer-apply mode from another, so a single routine
        /// can be driven by passing a different instance.
        /// </summary>
        private sealed class ApplyLayersKind
        {
            public string ModeName;
            public string CommandName;
            public bool ConfirmEntitlement;
            public string SourceNoun;
            /// <summary>
            /// Takes a string and returns a string; the three Refuse...LayerSource methods below
            /// have exactly this shape and can be assigned here.
            /// </summary>
            public Func<string, string> RefuseSource;
            public string CaptureName;
            public string CapturedFromPrefix;
            /// <summary>
            /// A HashSet gives constant-time membership checks and silently ignores duplicate
            /// roles.
            /// </summary>
            public HashSet<string> TargetRoles;
            public bool KeymapTargets;
            public bool TrackErrorTelemetry;
            public string ErrorLogCategory;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string RefuseViewportLayerSource(string source) => null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string RefuseProfileLayerSource(string source) => null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string RefuseKeymapLayerSource(string source) => null;

        /// <summary>
        /// One checklist row: an ObjectId, a layout name, a display label and three flags.
        /// </summary>
        private class VpCheckEntry
        {
            public ObjectId VpId;
            public string LayoutName;
            public string Label;
            public bool IsSource;
            public bool IsOverview;
            public bool DefaultChecked;
        }

        /// <summary>
        /// Five independent int counters. As a struct, a fresh value starts with every counter at
        /// zero and is copied on assignment, so a caller that changes a copy must write it back.
        /// </summary>
        internal struct XrefApplyCounts
        {
            public int Attached, Overlaid, Existing, Missing, Failed;
            public int Added { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return 0; } }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string Describe()
            {
                return null;
            }
        }
    }
}
