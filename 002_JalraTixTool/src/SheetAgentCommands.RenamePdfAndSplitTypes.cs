/*
 * Nested helper types for the sheet commands. Most are plain records passed between rename,
 * rebuild, split and PATCH steps. A few carry real logic: a point jig for placing a detail tile,
 * the sheet-label formula, a flat JSON round-trip for the profile-view scan cache, two modal
 * dialogs, a matcher that finds add-on blocks in paper space, and an adapter that exposes an open
 * document as a build host. None of them share static state; each instance only holds what its
 * caller fills in.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Publishing;
using ExcelDataReader;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    public partial class SheetAgentCommands
    {
        /// <summary>
        /// One rename step: a full old path, a full new path, and the subset and file index it
        /// belongs to. The bare-name properties are computed on every read from the full paths, so
        /// they always follow any later change to OldFull or NewFull.
        /// </summary>
        internal sealed class PcRenamePlan
        {
            public string OldFull;
            public string NewFull;
            /// <summary>
            /// Bare file name of OldFull, without folder or extension, e.g. "C:\out\A-101.pdf"
            /// gives "A-101".
            /// </summary>
            public string OldBare
            {
                get { return SafeName(OldFull); }
            }
            public string NewBare
            {
                get { return SafeName(NewFull); }
            }
            public string SubsetId;
            public int FileIndex;
            /// <summary>
            /// GetFileNameWithoutExtension returns null for null input. If it throws, for example
            /// on characters the path API rejects, the raw string is returned unchanged, so reading
            /// a name never throws.
            /// </summary>
            static string SafeName(string p)
            {
                try { return Path.GetFileNameWithoutExtension(p); }
                catch { return p; }
            }
        }

        /// <summary>
        /// Result of a rename pass. Lines starts as an empty list, so callers can append report
        /// text without a null check. Error is left null unless a caller sets it.
        /// </summary>
        internal sealed class PcRenameOutcome
        {
            /// <summary>
            /// Set by the caller to record whether the pass executed at all, as opposed to a zero
            /// count from a pass that did run.
            /// </summary>
            public bool Ran;
            public int Renamed;
            public int SheetsRepointed;
            public string Error;
            public List<string> Lines = new List<string>();
        }

        // A preserved viewport slot, reduced to what the replace direction restores.
        private sealed class PcTileSlot
        {
            public ObjectId TileId;
            public ObjectId LabelId; // kept textual SHE_VIEWKEY annotation label, if any
            public string SheetId;
            public string Role;
            public int Scale;
            public int Stamped;
            public int Baseline;
            public int Typed;
            public int Region;
            public string StampText;
        }

        // A sheet's support-view carry set (its PCG plan + 8 section fence
        // sheets) and fingerprints, captured from the open drawing before a
        // from-scratch rebuild deletes it and restored after that sheet
        // commits.
        internal sealed class PcSupportVpCapture
        {
            /// <summary>
            /// Carry records taken from the drawing before the rebuild deletes them, filled and
            /// consumed by code outside these types.
            /// </summary>
            public readonly List<SupportVpCarry> Carries = new List<SupportVpCarry>();
            // csId -> fingerprint, for cross sections only; an empty target is
            // deliberately absent so it still adopts the project axis.
            public readonly Dictionary<string, string> Fingerprints =
                new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            /// <summary>
            /// Free-text stamp stored with the capture; it is not interpreted here.
            /// </summary>
            public string Stamp;
        }

        /// <summary>
        /// Drag jig that asks for one placement point, measured from the world origin as base
        /// point. The caller reads Placement, NullInput and LastAcquireStatus after each Drag to
        /// decide whether to accept, resize or re-prompt. SizeDirty and NullInput are volatile so
        /// values set by the caller's loop are seen here without locking.
        /// </summary>
        private sealed class PdfDetailTileJig : DrawJig
        {
            /// <summary>
            /// Tile size used only for the on-screen size message. Values below 1.0 are drawn as
            /// 1.0.
            /// </summary>
            public double TileW;
            public double TileH;
            public double Direction;
            public string PromptMsg;
            public volatile bool SizeDirty;
            public volatile bool NullInput;
            /// <summary>
            /// Status of the most recent AcquirePoint. The caller uses it to tell Enter on an empty
            /// pick apart from a real point or a cancel.
            /// </summary>
            public PromptStatus LastAcquireStatus;

            private Point3d _cur;
            private bool _hasPoint;

            public Point3d Placement
            {
                get { return _cur; }
            }

            /// <summary>
            /// Each sample maps one AcquirePoint result to a jig status. Cancel ends the drag. None
            /// (empty Enter or Space) keeps the last point, sets NullInput and returns OK. Any
            /// other non-OK status returns NoChange. A point within 1e-9 of the current one also
            /// returns NoChange, to avoid redraws. Only a new point updates _cur. Every branch
            /// except Cancel clears SizeDirty, so the size text shows only until the next sample.
            /// </summary>
            protected override SamplerStatus Sampler(JigPrompts prompts)
            {
                JigPromptPointOptions o = new JigPromptPointOptions(
                    "\n" + (PromptMsg ?? "Prompt to create a detail viewport.") +
                    " Press Enter to accept/retry, Esc to cancel:");
                // With UseBasePoint on, the cursor rubber-bands from the origin, so the point is
                // absolute in the current coordinate system.
                o.BasePoint = new Point3d(0, 0, 0);
                o.UseBasePoint = true;

                PromptPointResult r = prompts.AcquirePoint(o);
                LastAcquireStatus = r.Status;
                if (r.Status == PromptStatus.Cancel)
                {
                    return SamplerStatus.Cancel;
                }

                if (r.Status == PromptStatus.None)
                {
                    // Enter/Space on an empty pick. Keep the last point so
                    // WorldDraw can roll the tile size, then Accept so the
                    // caller loop re-prompts instead of falling into the
                    // old NoChange-as-ENTER path (which let the size scalar
                    // keystroke commit the tile as a literal coordinate pair).
                    SizeDirty = false;
                    NullInput = true;
                    return SamplerStatus.OK;
                }
                if (r.Status != PromptStatus.OK)
                {
                    NullInput = false;
                    SizeDirty = false;
                    return SamplerStatus.NoChange;
                }

                // Without _hasPoint, the very first pick at exactly the default (0,0,0) would be
                // discarded as "unchanged".
                if (_hasPoint &&
                    Math.Abs(r.Value.X - _cur.X) < 1e-9 &&
                    Math.Abs(r.Value.Y - _cur.Y) < 1e-9)
                {
                    NullInput = false;
                    SizeDirty = false;
                    return SamplerStatus.NoChange;
                }
                NullInput = false;
                SizeDirty = false;
                _hasPoint = true;
                _cur = r.Value;
                return SamplerStatus.OK;
            }

            /// <summary>
            /// Draws nothing until a point exists. When SizeDirty is set, it writes "Tile WxH" at
            /// the cursor with both values rounded to six places, e.g. TileW 0.4 and TileH 250 show
            /// "Tile 1x250" after the 1.0 floor. Returning true tells the jig the drawing is
            /// complete without viewport-specific drawing.
            /// </summary>
            protected override bool WorldDraw(Autodesk.AutoCAD.GraphicsInterface.WorldDraw draw)
            {
                if (!_hasPoint)
                {
                    return true;
                }
                double tw = TileW < 1.0 ? 1.0 : TileW;
                double th = TileH < 1.0 ? 1.0 : TileH;
                if (draw == null || draw.Geometry == null)
                {
                    return true;
                }
                if (SizeDirty)
                {
                    string szMsg = string.Format(CultureInfo.InvariantCulture, "Tile {0}x{1}",
                        Math.Round(tw, 6),
                        Math.Round(th, 6));
                    // Text is drawn in the XY plane (normal +Z, direction +X), with height 200,
                    // width factor 100 and no oblique angle.
                    draw.Geometry.Text(
                        _cur,
                        new Vector3d(0, 0, 1),
                        new Vector3d(1, 0, 0),
                        200.0,
                        100.0,
                        0.0,
                        szMsg);
                }
                return true;
            }
        }

        // ---- SHEET NAMING (shared with PATCH numbering) ----
        // Single source of truth for the dialog's resolved naming inputs,
        // consumed by the numbering engine's ResolveBaseScheme and read
        // back from SHEETNUMBERING_SCHEME.csv by PATCH after every drawing
        // reopen. The name suffix is the sheet's index (incrementing or
        // decrementing with the reading direction); 0 = flat numbering.
        private struct SheetNamingInfo
        {
            public string SheetName;
            public string Prefix;
            public string Separator;
            public int StartNumber;
            public string StartNumberText;
            public bool HasCsvData;
            public int Scale;
            public double Overlap;
            public bool DirectionReverse;
            public bool UseCustomStationRange;
            public double StationStart;
            public double StationEnd;
            public bool IncludeStations;
            public bool StationReplace;
            public bool SheetNameCounter;
            public bool ArrayTopFirst;
            public bool ArrayLeftFirst;
            public bool ArraySnake;
            public bool SheetOrientationElected;
            public bool FollowModelSpace;

            /// <summary>
            /// Builds the label for the zero-based index of a sheet. With the counter off, every
            /// sheet gets SheetName unchanged. Otherwise the number is StartNumber plus or minus
            /// index, zero-padded to the width of StartNumberText when that text parses as an
            /// integer longer than one character. Example: StartNumberText "001", StartNumber 1,
            /// index 4, forward direction gives "005". Prefix and separator are then added
            /// according to the station flags.
            /// </summary>
            public string GetLabel(int index)
            {
                if (!SheetNameCounter) return SheetName;

                // digits stays 0 for blank or non-numeric start text, and also for a one-character
                // start like "7". In those cases the number is written without padding.
                int digits = 0;
                if ((StartNumberText ?? string.Empty).Length > 0 &&
                    int.TryParse(StartNumberText.Trim(), out int d))
                {
                    digits = StartNumberText.Trim().Length;
                }

                // Descending numbering applies only to a plain reverse run. Any array ordering
                // flag (top-first, left-first, snake) forces ascending numbers even when
                // DirectionReverse is set.
                bool reverse = DirectionReverse && !ArrayTopFirst && !ArrayLeftFirst && !ArraySnake;
                int number = reverse ? StartNumber - index : StartNumber + index;

                // The unpadded path uses Math.Abs, so it never emits a minus sign. The padded path
                // pads the signed text, so a minus can remain: for example -3 with width 2 stays
                // "-3", while -3 with width 3 becomes "0-3".
                string numStr = digits > 1
                    ? number.ToString().PadLeft(digits, '0')
                    : Math.Abs(number).ToString();

                string prefixOut = string.Empty;
                string separatorOut = string.Empty;

                // Text that starts with '-' takes the prefix and separator only when stations are
                // included. StationReplace always takes both. The default case always keeps the
                // separator and adds the prefix only with stations.
                if (numStr.Length > 0 && numStr[0] == '-')
                {
                    if (IncludeStations)
                    {
                        prefixOut = Prefix ?? string.Empty;
                        separatorOut = Separator ?? string.Empty;
                    }
                }
                else if (StationReplace)
                {
                    prefixOut = Prefix ?? string.Empty;
                    separatorOut = Separator ?? string.Empty;
                }
                else
                {
                    separatorOut = Separator ?? string.Empty;
                    if (IncludeStations)
                    {
                        prefixOut = Prefix ?? string.Empty;
                    }
                }

                // Four-digit numbers under a prefix that HasLetter accepts collapse to SheetName
                // plus the first and last digit. Example: SheetName "C" with "0125" gives "C05".
                // The long prefix form is kept only when it equals that short form, ignoring case.
                if (numStr.Length == 4 && E2Sheet.csv.SheetNumbering.HasLetter(prefixOut))
                {
                    string withStation = prefixOut + E2Sheet.csv.SheetNumbering.SeparatorForLabel(separatorOut);
                    string short2 = SheetName + numStr[0] + numStr.Substring(3);
                    if (!string.Equals(withStation, short2, StringComparison.OrdinalIgnoreCase))
                        return short2;
                }

                // General result, e.g. prefix "STA", separator "-" and "005" give "STA-005". With
                // both empty it is just the number.
                return prefixOut + separatorOut + numStr;
            }
        }

        // One per-view profile-group record written to PROFILEVIEWSCAN.csv
        // during PATCH evaluation. Dynamic blocks don't transfer between drawings,
        // so this is the full evaluation cache SheetCommands reads back from disk.
        internal class ProfileViewScanRecord
        {
            /// <summary>
            /// Handle text of the profile view in its source drawing. It is kept as given and not
            /// validated here.
            /// </summary>
            public string ProfileViewHandle;
            public string SourceDrawingPath;
            public bool IsXRef;
            public double OriginX;
            public double OriginY;
            public double OriginZ;
            public double Width;
            public double Height;
            public double GraphHeight; // exact graph height from ProfileView.Height
            public double GraphWidth;  // exact graph width
            public double GraphOriginX = 0.0; // exact graph panel X
            public double BandsBelowGraph; // exact ProfileView.BandSetBelow.Height
            public double StartStation;
            public double EndStation;
            public double MinElevation;
            public double MaxElevation;
            public double ElevationExaggeration;
            public string ProfileViewStyle;
            public string DetectionMethod;
            // "|"-joined AcDbHandle (hex) of every exact graph-row dynamic block
            // sharing this profile view's VOBJECTS member-index — the entity
            // SetDynamicBlockReferencePropertyValue actually writes.
            public List<string> RowHandles = new List<string>();
            // Each member row's station range, aligned 1:1 with RowHandles —
            // the exact per-viewport crop used for 3.0/4.0/4.5 partial sheets.
            public List<(double Start, double End)> RowStations =
                new List<(double, double)>();
            // When MATCHLINE SPLIT attributed this scan record to a particular
            // split layout instead of a sibling source view, that layout's GUID
            // is recorded here so SHEETAGENT CREATE BASIC Profile can build from
            // it with plain OR-departure sheet overlaps.
            public string SplitSheetId;
            /// <summary>
            /// SplitSheetId and both label pads are not written by Serialize, so a record read back
            /// by TryParse has them at their defaults (null and 0).
            /// </summary>
            public double LabelsLeftPad, LabelsRightPad;
            public bool IsRow => true; // back-compat: every cached record is a profile-view row

            /// <summary>
            /// Writes one flat JSON object whose values are all strings. Doubles use the "R"
            /// round-trip format with the invariant culture, so TryParse restores them bit-for-bit
            /// whatever the locale. RowHandles become "h1|h2". RowStations become
            /// "start,end|start,end", with commas safe because the invariant culture uses '.' for
            /// decimals. Null strings and lists are written as empty text.
            /// </summary>
            public string Serialize()
            {
                var d = new Dictionary<string, string>
                {
                    { "ProfileViewHandle", ProfileViewHandle ?? "" },
                    { "SourceDrawingPath", SourceDrawingPath ?? "" },
                    { "IsXRef", IsXRef ? "True" : "False" },
                    { "OriginX", OriginX.ToString("R", System.Globalization.CultureInfo.InvariantCulture) },
                    { "OriginY", OriginY.ToString("R", System.Globalization.CultureInfo.InvariantCulture) },
                    { "OriginZ", OriginZ.ToString("R", System.Globalization.CultureInfo.InvariantCulture) },
                    { "Width", Width.ToString("R", System.Globalization.CultureInfo.InvariantCulture) },
                    { "Height", Height.ToString("R", System.Globalization.CultureInfo.InvariantCulture) },
                    {
                        "GraphHeight",
                        GraphHeight.ToString(
                            "R",
                            System.Globalization.CultureInfo.InvariantCulture)
                    },
                    {
                        "GraphWidth",
                        GraphWidth.ToString(
                            "R",
                            System.Globalization.CultureInfo.InvariantCulture)
                    },
                    {
                        "GraphOriginX",
                        GraphOriginX.ToString(
                            "R",
                            System.Globalization.CultureInfo.InvariantCulture)
                    },
                    {
                        "BandsBelowGraph",
                        BandsBelowGraph.ToString(
                            "R",
                            System.Globalization.CultureInfo.InvariantCulture)
                    },
                    { "StartStation", StartStation.ToString("R", System.Globalization.CultureInfo.InvariantCulture) },
                    { "EndStation", EndStation.ToString("R", System.Globalization.CultureInfo.InvariantCulture) },
                    { "MinElevation", MinElevation.ToString("R", System.Globalization.CultureInfo.InvariantCulture) },
                    { "MaxElevation", MaxElevation.ToString("R", System.Globalization.CultureInfo.InvariantCulture) },
                    { "ElevationExaggeration", ElevationExaggeration.ToString("R", System.Globalization.CultureInfo.InvariantCulture) },
                    { "ProfileViewStyle", ProfileViewStyle ?? "" },
                    { "DetectionMethod", DetectionMethod ?? "" },
                    { "RowHandles", string.Join("|", RowHandles ?? new List<string>()) },
                    {
                        "RowStations",
                        string.Join(
                            "|",
                            (RowStations ?? new List<(double, double)>())
                                .Select(rs =>
                                    rs.Start.ToString("R", System.Globalization.CultureInfo.InvariantCulture) +
                                    "," +
                                    rs.End.ToString("R", System.Globalization.CultureInfo.InvariantCulture)))
                    }
                };
                return JsonSerializer.Serialize(d);
            }

            /// <summary>
            /// Returns null, never throws, for text that is blank, does not start with '{', or
            /// fails anywhere in parsing. The same happens for a missing required key (the indexer
            /// throws KeyNotFoundException) and for an unparsable number. GraphOriginX,
            /// BandsBelowGraph, RowHandles and RowStations may be absent, so records written
            /// without those keys still load.
            /// </summary>
            public static ProfileViewScanRecord TryParse(string s)
            {
                if (string.IsNullOrWhiteSpace(s) || s[0] != '{')
                {
                    return null;
                }

                try
                {
                    var d = JsonSerializer.Deserialize<Dictionary<string, string>>(s);
                    var r = new ProfileViewScanRecord
                    {
                        ProfileViewHandle = d["ProfileViewHandle"],
                        SourceDrawingPath = d["SourceDrawingPath"],
                        IsXRef = TextUtilitiesService.TryParseBoolValue(d["IsXRef"], out bool isXRef) && isXRef,
                        OriginX = double.Parse(d["OriginX"], System.Globalization.CultureInfo.InvariantCulture),
                        OriginY = double.Parse(d["OriginY"], System.Globalization.CultureInfo.InvariantCulture),
                        OriginZ = double.Parse(d["OriginZ"], System.Globalization.CultureInfo.InvariantCulture),
                        Width = double.Parse(d["Width"], System.Globalization.CultureInfo.InvariantCulture),
                        Height = double.Parse(d["Height"], System.Globalization.CultureInfo.InvariantCulture),
                        GraphHeight = double.Parse(d["GraphHeight"], System.Globalization.CultureInfo.InvariantCulture),
                        GraphWidth = double.Parse(d["GraphWidth"], System.Globalization.CultureInfo.InvariantCulture),
                        GraphOriginX = GetOptionalDouble(
                            d,
                            "GraphOriginX"),
                        BandsBelowGraph = GetOptionalDouble(d, "BandsBelowGraph"),
                        StartStation = double.Parse(d["StartStation"], System.Globalization.CultureInfo.InvariantCulture),
                        EndStation = double.Parse(d["EndStation"], System.Globalization.CultureInfo.InvariantCulture),
                        MinElevation = double.Parse(d["MinElevation"], System.Globalization.CultureInfo.InvariantCulture),
                        MaxElevation = double.Parse(d["MaxElevation"], System.Globalization.CultureInfo.InvariantCulture),
                        ElevationExaggeration = double.Parse(d["ElevationExaggeration"], System.Globalization.CultureInfo.InvariantCulture),
                        ProfileViewStyle = d["ProfileViewStyle"],
                        DetectionMethod = d["DetectionMethod"],
                        RowHandles = (d.TryGetValue("RowHandles", out string rh) &&
                                      !string.IsNullOrWhiteSpace(rh))
                            ? rh.Split('|')
                                .Where(x => !string.IsNullOrWhiteSpace(x))
                                .ToList()
                            : new List<string>()
                    };
                    // When the key is missing or blank, the field keeps its initializer, an empty
                    // list, so RowStations is never null after parsing.
                    if (d.TryGetValue("RowStations", out string rsraw) &&
                        !string.IsNullOrWhiteSpace(rsraw))
                    {
                        r.RowStations = rsraw
                            .Split('|')
                            .Where(x => !string.IsNullOrWhiteSpace(x))
                            .Select(x =>
                            {
                                var pr = x.Split(',');
                                // One malformed pair such as "1.5" or "1,2,3" throws. The outer
                                // catch then rejects the whole record, not just that row.
                                if (pr.Length != 2)
                                {
                                    throw new FormatException("bad RowStations pair");
                                }
                                return (
                                    double.Parse(
                                        pr[0],
                                        System.Globalization.CultureInfo.InvariantCulture),
                                    double.Parse(
                                        pr[1],
                                        System.Globalization.CultureInfo.InvariantCulture));
                            })
                            .ToList();
                    }
                    return r;
                }
                catch
                {
                    return null;
                }
            }

            // An absent optional key reads as 0; a present one must parse, like the required ones.
            private static double GetOptionalDouble(Dictionary<string, string> d, string key)
                => d.TryGetValue(key, out string v) ? double.Parse(v, CultureInfo.InvariantCulture) : 0.0;
        }

        /// <summary>
        /// Immutable identity of one sheet owned by a split. Handle, SheetId and SheetNo are turned
        /// from null into empty strings so they can be compared and joined safely. AlignGuid and
        /// Source are stored exactly as passed and may be null.
        /// </summary>
        internal readonly struct SplitOwnedSheet
        {
            public readonly string AlignGuid;
            public readonly string Handle;
            public readonly string Source;
            public readonly string SheetId;
            public readonly string SheetNo;

            public SplitOwnedSheet(
                string alignGuid,
                string handle,
                string source,
                string sheetId,
                string sheetNo)
            {
                AlignGuid = alignGuid;
                Handle = handle ?? string.Empty;
                Source = source;
                SheetId = sheetId ?? string.Empty;
                SheetNo = sheetNo ?? string.Empty;
            }
        }

        // The label set one (PV, split-layout) pair mounted, for reporting.
        private sealed class SplitLabelRun
        {
            public HashSet<string> Ours;
            public List<string> NewHandles;
            public List<string> Notes;
            public bool PairFailed;
        }

        // One kind of textual per-view label. All four share the INSERTION
        // framing: find the source's cluster inside the view's box, take its
        // direction and relative placement, reproduce both around the split
        // slice's INSERTION when its own view box proves it wanted one (its
        // surviving part overlaps it), otherwise leave it alone.
        private sealed class SplitLabelKind
        {
            public string Name;
            /// <summary>
            /// Delegates supplied per label kind by the code that builds the kinds. Copy receives
            /// the transaction, three object ids and the run to record into, and returns an integer
            /// result.
            /// </summary>
            public Func<ObjectId, ObjectId, List<ObjectId>> GetAllIds;
            public Func<Transaction, ObjectId, ObjectId, List<string>> Describe;
            public Func<
                Transaction,
                ObjectId,
                ObjectId,
                ObjectId,
                SplitLabelRun,
                int> Copy;
        }

        /// <summary>
        /// One labelling unit: a source profile view and the split views made from it on one
        /// alignment. SplitIds may hold several views.
        /// </summary>
        internal sealed class SplitLabelJob
        {
            public ObjectId AlignmentId;
            public string AlignGuid;
            public ObjectId SourcePvId;
            public List<ObjectId> SplitIds;
        }

        // One occupancy cluster (a title that never touches its own bar) seen
        // across the older split operations of one split, for the final vote.
        // Position is taken relative to each operation's OWN view box at the
        // moment compared, so the frame change of later splits cancels out.
        private sealed class SplitLabelOlderGroup
        {
            public SplitLabelJob Job;
            public List<ObjectId> Views;
            public double MinX, MinY, MaxX, MaxY;
            public string Label;
            public ObjectId BoxId;
            public double Pad;
            public bool Chosen;

            /// <summary>
            /// Inclusive test against the box grown by Pad on all sides. Example: X range 0..10
            /// with Pad 2 accepts x from -2 to 12.
            /// </summary>
            public bool BoxContains(double x, double y)
            {
                return x >= MinX - Pad && x <= MaxX + Pad
                    && y >= MinY - Pad && y <= MaxY + Pad;
            }

            /// <summary>
            /// Uses the unpadded box. It is zero for a degenerate box and negative when Max is
            /// below Min.
            /// </summary>
            public double BoxArea
            {
                get { return (MaxX - MinX) * (MaxY - MinY); }
            }
        }

        /// <summary>
        /// Read-only view of one orphan entry. The handles list is stored by reference, so later
        /// changes made through the original list are visible through Handles.
        /// </summary>
        internal readonly struct SplitOrphanEntry
        {
            private readonly string _layoutPath;
            private readonly string _sourcePv;
            private readonly IReadOnlyList<string> _handles;

            public SplitOrphanEntry(
                string layoutPath,
                string sourcePv,
                IReadOnlyList<string> handles)
            {
                _layoutPath = layoutPath;
                _sourcePv = sourcePv;
                _handles = handles;
            }

            public string LayoutPath
            {
                get { return _layoutPath; }
            }

            public string SourcePv
            {
                get { return _sourcePv; }
            }

            public IReadOnlyList<string> Handles
            {
                get { return _handles; }
            }
        }

        private sealed class SplitOrphanGroup
        {
            public List<ObjectId> Views;
            public List<string> Sheets;
            public string AlignName;
            public bool Superseded;

            /// <summary>
            /// Bounds of the group in the same frame the caller uses for comparison. Pad widens
            /// them only inside BoxContains.
            /// </summary>
            public double MinX, MinY, MaxX, MaxY;

            public string Label;

            public ObjectId BoxId;

            public double Pad;

            public bool Chosen;

            /// <summary>
            /// Same padded, inclusive containment rule as the older-group test above.
            /// </summary>
            public bool BoxContains(double x, double y)
            {
                return x >= MinX - Pad && x <= MaxX + Pad
                    && y >= MinY - Pad && y <= MaxY + Pad;
            }

            public double BoxArea
            {
                get { return (MaxX - MinX) * (MaxY - MinY); }
            }
        }

        // MATCHLINE SPLIT's prompt. Same chrome as the PATCH confirm
        // dialogs: Segoe UI 10 pt, 12px/10px padding, form padding
        // 18/18/18/14, buttons at 100x30 and Height-14. Default
        // (Enter) = Confirm; Cancel = NoSync (no KCM write); Esc or
        // close button = Cancel (decline the whole split). No matching
        // X button — SheetAgentDialogBase hides the title bar's X box
        // (file header).
        private sealed class ProfileSplitSyncDialog : SheetAgentDialogBase
        {
            /// <summary>
            /// Starts as Cancel, so any close that never records an answer reads as declining the
            /// split.
            /// </summary>
            internal ProfileSplitSyncChoice Choice { get; private set; } =
                ProfileSplitSyncChoice.Cancel;

            /// <summary>
            /// Guards against a second answer. Once a button has set Choice, neither a repeated
            /// click nor the closing handler can overwrite it.
            /// </summary>
            private bool _answered;
            private Button _btnDefault;

            internal ProfileSplitSyncDialog(string alignPart, string sourcePath)
            {
                Text = "Matchline Split";
                StartPosition = FormStartPosition.CenterParent;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                ShowInTaskbar = false;
                TopMost = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                AutoScaleMode = AutoScaleMode.None;
                Font = StageUiFont;
                Padding = new Padding(18, 18, 18, 14);

                var lblMsg = new Label
                {
                    Text =
                        "Keep matchline children synchronized with the KCM file pairs?\r\n\r\n" +
                        $"Alignment: {alignPart}\r\n" +
                        $"Source drawing: {sourcePath}\r\n\r\n" +
                        "Confirm: each created matchline's children become a linked KCM file " +
                        "pair, named with that alignment and its stations, then the sheet " +
                        "list refreshes.\r\n" +
                        "Cancel: create matchlines and sheets only; no KCM files are written.\r\n" +
                        "Esc: cancel the split; nothing is modified.",
                    Location = new Point(18, 18),
                    AutoSize = true,
                    MaximumSize = new Size(560, 0),
                    UseMnemonic = false,
                };
                Controls.Add(lblMsg);

                _btnDefault = Btn("Confirm");
                // Placed from the client width at construction time, before AutoSize grows the
                // form. The fixed y of 260 sits below the message label.
                _btnDefault.Location = new Point(ClientSize.Width / 2 - 104, 260);
                _btnDefault.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                _btnDefault.Click += (s, e) =>
                {
                    if (_answered) return;
                    _answered = true;
                    Choice = ProfileSplitSyncChoice.Confirm;
                    DialogResult = DialogResult.OK;
                    Close();
                };
                Controls.Add(_btnDefault);

                var btnCancel = Btn("Cancel");
                btnCancel.Location = new Point(_btnDefault.Right + 8, 260);
                btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                btnCancel.Click += (s, e) =>
                {
                    if (_answered) return;
                    _answered = true;
                    Choice = ProfileSplitSyncChoice.NoSync;
                    DialogResult = DialogResult.OK;
                    Close();
                };
                Controls.Add(btnCancel);

                // CancelButton is mapped to the NoSync button, but ProcessCmdKey below handles
                // Escape first, so Esc closes without answering and Choice stays Cancel.
                CancelButton = btnCancel;
            }

            /// <summary>
            /// Focus is set after the form is shown, because focus set in the constructor does not
            /// survive activation.
            /// </summary>
            protected override void OnShown(EventArgs e)
            {
                base.OnShown(e);
                ActiveControl = _btnDefault;
                _btnDefault.Focus();
            }

            /// <summary>
            /// Enter always clicks Confirm, even when the Cancel button has focus. Escape closes
            /// without choosing. All other keys go to normal processing.
            /// </summary>
            protected override bool ProcessCmdKey(
                ref System.Windows.Forms.Message msg,
                Keys keyData)
            {
                if (keyData == Keys.Enter)
                {
                    _btnDefault.PerformClick();
                    return true;
                }
                if (keyData == Keys.Escape)
                {
                    Close();
                    return true;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }

            /// <summary>
            /// Any close without a recorded answer, including the title-bar close and Escape,
            /// becomes Cancel. Button answers are kept because _answered is already set.
            /// </summary>
            protected override void OnFormClosing(FormClosingEventArgs e)
            {
                if (!_answered)
                {
                    Choice = ProfileSplitSyncChoice.Cancel;
                    _answered = true;
                }
                base.OnFormClosing(e);
            }

            /// <summary>
            /// DialogResult None stops a click from closing the form by itself; each click handler
            /// sets the result and closes explicitly. RoundTripMessageDialog reuses this helper so
            /// both dialogs share the same button look.
            /// </summary>
            internal static Button Btn(string caption)
            {
                return new Button
                {
                    Text = caption,
                    Size = new Size(100, 30),
                    DialogResult = DialogResult.None,
                    UseVisualStyleBackColor = true,
                    UseMnemonic = false,
                };
            }
        }

        // Free-text message sheet for the label round-trip outcomes. Same
        // chrome as ProfileSplitSyncDialog (its dialog activation made the
        // original label MessageBox invisible behind the editor — the user
        // saw a bare prompt, no picks, and assumed a cancel). Enter, Esc, and
        // the close button all answer and dismiss; no selection is touched.
        private sealed class RoundTripMessageDialog : SheetAgentDialogBase
        {
            internal RoundTripMessageDialog(string title, string body)
            {
                Text = title;
                StartPosition = FormStartPosition.CenterParent;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                ShowInTaskbar = false;
                TopMost = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                AutoScaleMode = AutoScaleMode.None;
                Font = StageUiFont;
                Padding = new Padding(18, 18, 18, 14);

                var lblMsg = new Label
                {
                    Text = body,
                    Location = new Point(18, 18),
                    AutoSize = true,
                    MaximumSize = new Size(560, 0),
                    UseMnemonic = false,
                };
                Controls.Add(lblMsg);

                var btnOk = ProfileSplitSyncDialog.Btn("OK");
                // The button is centred against the client width before AutoSize resizes the form,
                // at the same fixed y as the split prompt.
                btnOk.Location = new Point(ClientSize.Width / 2 - 50, 260);
                btnOk.Click += (s, e) =>
                {
                    DialogResult = DialogResult.OK;
                    Close();
                };
                btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                Controls.Add(btnOk);

                // Enter and Esc both trigger the OK button, so every way out ends with
                // DialogResult.OK.
                AcceptButton = btnOk;
                CancelButton = btnOk;
            }
        }

        // Learned margins of a profile view style around its graph.
        private sealed class PvStyleCacheEntry
        {
            public double Left { get; set; }
            public double Right { get; set; }
            public double Below { get; set; }
            public double Above { get; set; }
            public string StyleName { get; set; }
            public string BandSet { get; set; }
            public string LearnedUtc { get; set; }
            public string FrameRef { get; set; }
        }

        /// <summary>
        /// Vertices stored as given. Hash and IsRectangle are filled by whoever builds the shape
        /// and are not derived here.
        /// </summary>
        internal sealed class SecondaryAreaShape
        {
            public List<Point2d> Vertices;
            public string Hash;
            public bool IsRectangle;
        }

        // The optional sheet add-on blocks (north arrow, scale bar, attribute block).
        internal sealed class SheetAddOnSet
        {
            internal string NaName;
            internal string SbName;
            internal string AttName;
            internal SheetBlockMatcher Matcher;

            internal bool Na
            {
                get { return !string.IsNullOrWhiteSpace(NaName); }
            }

            internal bool Sb
            {
                get { return !string.IsNullOrWhiteSpace(SbName); }
            }

            internal bool Att
            {
                get { return !string.IsNullOrWhiteSpace(AttName); }
            }

            internal bool Any
            {
                get { return Na || Sb || Att; }
            }
        }

        /// <summary>
        /// Resolves the configured add-on block names to block-definition ids once, in the
        /// constructor. Presence then checks a paper-space block against those id sets without
        /// looking up names again. Both methods need a live transaction on the same database.
        /// </summary>
        internal sealed class SheetBlockMatcher
        {
            private readonly bool _na;
            private readonly bool _sb;
            private readonly bool _att;
            private readonly string _attName;
            private readonly HashSet<ObjectId> _naBtrIds;
            private readonly HashSet<ObjectId> _sbBtrIds;
            private readonly HashSet<ObjectId> _attBtrIds;

            internal SheetBlockMatcher(
                Database db,
                Transaction tr,
                string naName,
                string sbName,
                string attName)
            {
                // A blank name turns that add-on off completely. Its set stays empty and Presence
                // never reports it.
                _na = !string.IsNullOrWhiteSpace(naName);
                _sb = !string.IsNullOrWhiteSpace(sbName);
                _att = !string.IsNullOrWhiteSpace(attName);
                _attName = attName ?? string.Empty;
                _naBtrIds = new HashSet<ObjectId>();
                _sbBtrIds = new HashSet<ObjectId>();
                _attBtrIds = new HashSet<ObjectId>();

                // Without a database or transaction, every set stays empty. The attribute block
                // can then still be found by Presence through its name.
                if (db != null && tr != null)
                {
                    var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);

                    // A definition plus its anonymous (dynamic) copies.
                    void Collect(string blockName, HashSet<ObjectId> idSet)
                    {
                        if (string.IsNullOrWhiteSpace(blockName) || !bt.Has(blockName))
                        {
                            return;
                        }
                        ObjectId defId = bt[blockName];
                        idSet.Add(defId);
                        var def = (BlockTableRecord)tr.GetObject(defId, OpenMode.ForRead);
                        foreach (ObjectId anonId in def.GetAnonymousBlockIds())
                        {
                            idSet.Add(anonId);
                        }
                    }

                    if (_na) Collect(naName, _naBtrIds);
                    if (_sb) Collect(sbName, _sbBtrIds);
                    if (_att) Collect(attName, _attBtrIds);

                    // Fallback only when north arrows are requested and the configured name
                    // matched nothing: any non-layout block whose upper-cased name contains
                    // "NORTH" is collected, with its anonymous copies.
                    if (_na && _naBtrIds.Count == 0)
                    {
                        foreach (ObjectId btrId in bt)
                        {
                            var def = (BlockTableRecord)tr.GetObject(btrId, OpenMode.ForRead);
                            if (!def.IsLayout && LooksLikeNorthArrowName((def.Name ?? string.Empty).ToUpperInvariant()))
                            {
                                Collect(def.Name, _naBtrIds);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Returns (north arrow, scale bar, attribute block) as found among the block
            /// references in the given paper-space record. Requested add-ons that are absent, and
            /// all unrequested ones, come back false. Null arguments return all false.
            /// </summary>
            internal (bool, bool, bool) Presence(Transaction tr, BlockTableRecord psBtr)
            {
                bool na = false, sb = false, att = false;
                if (tr == null || psBtr == null)
                {
                    return (na, sb, att);
                }

                foreach (ObjectId id in psBtr)
                {
                    var br = tr.GetObject(id, OpenMode.ForRead) as BlockReference;
                    if (br == null)
                    {
                        continue;
                    }
                    // For a dynamic block this is the base definition. Both it and the reference's
                    // own record are checked below, so either id in a set counts as a match.
                    ObjectId defId = br.IsDynamicBlock ? br.DynamicBlockTableRecord : br.BlockTableRecord;

                    if (_na && !na &&
                        (_naBtrIds.Contains(defId) || _naBtrIds.Contains(br.BlockTableRecord)))
                    {
                        na = true;
                    }
                    if (_sb && !sb &&
                        (_sbBtrIds.Contains(defId) || _sbBtrIds.Contains(br.BlockTableRecord)))
                    {
                        sb = true;
                    }
                    // The attribute block also matches by reference name, ignoring case, even when
                    // its definition was not collected.
                    if (_att && !att &&
                        (_attBtrIds.Contains(defId) || _attBtrIds.Contains(br.BlockTableRecord) ||
                         string.Equals(br.Name, _attName, StringComparison.OrdinalIgnoreCase)))
                    {
                        att = true;
                    }

                    // Stops scanning once every requested add-on has been seen. Unrequested flags
                    // stay false and so already equal their target. Example: only the scale bar is
                    // requested, so the loop ends at the first scale-bar reference.
                    if (na == _na && sb == _sb && att == _att)
                    {
                        break;
                    }
                }
                return (na, sb, att);
            }

            private static bool LooksLikeNorthArrowName(string upperName)
            {
                if (string.IsNullOrEmpty(upperName))
                {
                    return false;
                }
                return upperName.Contains("NORTH");
            }
        }

        internal sealed class SupportVpPress
        {
            public string Name;
            public bool NameExists;
            public bool Complete;
            public bool IsPcControl;
            public bool IsKeyPlan;
            public bool IsManaged;
            public List<SheetIndexEntry> BuiltSheets;
            public SheetElection Stored;
            public PcDisciplineDrawings Discipline;
            public SheetElection Election;
            public bool Across;
            public bool SendNow;
            public List<string> AcrossTargets;

            /// <summary>
            /// A support viewport can be chosen only when its name exists and it is complete.
            /// </summary>
            public bool Electable
            {
                get { return NameExists && Complete; }
            }

            /// <summary>
            /// Cross-sheet sending is offered only for an electable entry with at least one target.
            /// A null target list counts as none.
            /// </summary>
            public bool OffersAcross
            {
                get { return Electable && AcrossTargets != null && AcrossTargets.Count > 0; }
            }
        }

        private sealed partial class OpenDocumentPassHost : IBuildHost
        {
            private readonly Document _doc;
            private readonly IBuildLog _log;
            private readonly IBuildCancel _cancel;

            /// <summary>
            /// The document may be null. The properties below then give a host without database,
            /// path or editor, instead of throwing.
            /// </summary>
            public OpenDocumentPassHost(Document doc)
            {
                _doc = doc;
            }

            public Database Db
            {
                get { return _doc != null ? _doc.Database : null; }
            }

            public string TargetPath
            {
                get { return _doc != null ? _doc.Name : null; }
            }

            public IBuildLog Log
            {
                get { return _log; }
            }

            public bool HasEditor
            {
                get { return _doc != null; }
            }

            /// <summary>
            /// Always returns something to dispose, so callers can wrap work in a using block
            /// whether or not a document is attached. With a document, this takes the document
            /// lock.
            /// </summary>
            public IDisposable Lock()
            {
                if (_doc == null)
                {
                    return new NoLock();
                }
                return _doc.LockDocument();
            }

            public IBuildCancel Cancel
            {
                get { return _cancel; }
            }

            private sealed partial class NoLock : IDisposable
            {
                /// <summary>
                /// Intentionally empty: there is no lock to release when no document exists.
                /// </summary>
                public void Dispose()
                {
                }
            }
        }
    }
}
