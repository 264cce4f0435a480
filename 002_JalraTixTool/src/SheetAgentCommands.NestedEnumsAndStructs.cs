using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.PlottingServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Windows.Data;
using Autodesk.Civil.DatabaseServices;
#if Civil2025 || Civil2026 || Civil2027
    using Autodesk.AutoCAD.Interop;
    using Autodesk.AutoCAD.Interop.Common;
#endif
#if TestNETfw || Civil2020 || Civil2021 || Civil2022 || Civil2023 || Civil2024
    using Autodesk.AutoCAD.AcadSmComponents;
#endif
#if !(Civil2020 || Civil2021 || Civil2022 || Civil2023 || Civil2024 || Civil2025 || Civil2026 || Civil2027)
    using System.Net.NetworkInformation;
#endif
using static JalraTix.Tool.SheetAgentCommands;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Color = System.Drawing.Color;
using DataTable = System.Data.DataTable;
using Exception = Autodesk.AutoCAD.Runtime.Exception;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using SystemException = System.Exception;
using View = Autodesk.AutoCAD.DatabaseServices.View;
namespace JalraTix.Tool
{
    public partial class SheetAgentCommands
    {
        internal struct AddTileGapDecision
        {
            public AddTileGapMode Mode;
            public double RangeStart;
            public double RangeEnd;
            public bool IsCustomRange;
        }

        internal enum AddTileGapMode
        {
            FullNoGaps,
            Optimized,
            SimpleRange,
            Cancelled,
        }

        private enum CascadeOutcome
        {
            None,
            Applied,
            Declined,
        }

        internal enum CompanyStandardsState
        {
            NotLoaded,
            Applied,
            NeedsStandardize,
        }

        internal enum KeyedSnapshotWrite
        {
            Always,
            WhenAbsent,
            Never,
            CopyPrimaryBytes,
        }

        internal enum KeyplanDriftStage
        {
            Healthy,
            NeedsResync,
            NeedsUpdate,
        }

        internal struct KmLabelClone
        {
            public ObjectId LabelId;
            public string Key;
            public string Text;
            public Point2d Program;
            public string TileHash;
        }

        private enum LayoutAdjustmentWorkflow
        {
            PlanProfile,
            PlanPlan,
            PlanDuplicate,
        }

        private struct LayoutTileScanResult
        {
            public bool Ok;
            public string ErrorMessage;
            public string AlignmentGuidInLayout;
            public List<TileStationEntry> Tiles;
            public ProfileViewScanRecord HintedPvRecord;
            public string CoverageFingerprint;
            public double ProfTileW;
            public double ProfTileH;
            public int ProfileScale;
        }

        internal struct ManualSeam
        {
            public string PairKey;
            public double Ax;
            public double Ay;
            public double Bx;
            public double By;
            public bool Confirmed;
            public string SheetA;
            public string SheetB;
            public string HashA;
            public string HashB;
        }

        internal enum MatchlineEngine
        {
            PerTile,
            Overlap,
        }

        internal struct MatchlineTangentInfo
        {
            public double LeftDeltaAngle;
            public double RightDeltaAngle;
            public bool HasData;
        }

        internal enum MvFreePlaceStep
        {
            Place,
            Finish,
            NothingPlaced,
            Escape,
        }

        internal struct MvSlot
        {
            internal Extents2d? Rect;
            internal bool Profile;
            internal string TileSid;
            internal bool Clipped;
        }

        internal struct MvSlotLabels
        {
            internal int View;
            internal int Station;
            internal int Scale;
        }

        internal enum MvSplitSyncOutcome
        {
            Skipped,
            Accepted,
            Escaped,
        }

        private enum OversizeDecision
        {
            Yes,
            No,
            YesAll,
            NoAll,
        }

        internal enum PcAcrossClosedAs
        {
            SideDatabase,
            OfflineHost,
        }

        [Flags]
        internal enum PcLabelPushKinds
        {
            None = 0,
            VpLabels = 1,
            KeymapLabels = 2,
            All = VpLabels | KeymapLabels,
        }

        private struct PcLiveMasterTile
        {
            public string AlignmentGuid;
            public string AlignmentName;
            public double StationStart;
            public double StationEnd;
            public bool Moved;
        }

        private enum PcRunState
        {
            Idle,
            Open,
            Wait,
            Close,
            Done,
        }

        internal enum ProfileSplitSyncChoice
        {
            Manual,
            AssignToSheetAgent,
            Escaped,
            Confirm,
            NoSync,
            Cancel,
        }

        internal enum ProfileTileEnsureResult
        {
            None,
            Kept,
            Drawn,
            Moved,
        }

        private struct ProfileTileInfo
        {
            public ObjectId Id;
            public string SheetId;
            public double CurrentCenterX;
            public double CurrentCenterY;
            public double Width;
            public double Height;
        }

        private struct ResolvedSplit
        {
            public string SheetId;
            public string SheetNo;
            public string SourcePvHandle;
            public string SourceDrawingPath;
            public Point3d PvLocation;
            public double Width;
            public double Height;
            public double GraphHeight;
            public double BandsBelowGraph;
            public double OriginX;
            public double OriginY;
            public double StationStart;
            public double StationEnd;
            public string StyleName;
            public bool HasOutline;
            public double OutlineMinX;
            public double OutlineMinY;
            public double OutlineMaxX;
            public double OutlineMaxY;
            public List<string> RowHandles;
            public List<(double, double)> RowStations;
        }

        private struct RetileCandidate
        {
            public ObjectId TileId;
            public string SheetName;
            public StandardTileInfo StoredInfo;
            public int LiveVertexCount;
            public double LiveWidth;
            public double LiveHeight;
            public Point2d LiveCenter;
            public double NewTileW;
            public double NewTileH;
            public Point2d NewCenter;
            public bool IsNonUniform;
            public double KeepOrderAlong;
            public double OneOrderDirection;
        }

        internal struct SplitCreationResult
        {
            public List<SplitEntry> Splits;
            public int Success;
            public int Failed;
            public string SourcePvName;
            public bool Aborted;
            public string Error;
            public int Cleaned;
        }

        internal enum SsmTitleVerdict
        {
            InSync,
            AdoptSsm,
            PushToSsm,
            Conflict,
        }

        internal enum StandardsProfileChange
        {
            Changed,
            AlreadySet,
            NoStandard,
            UnknownProfile,
            SetOnTheControl,
            Failed,
        }

        internal enum SupportVpFollow
        {
            NotPlaced,
            Follows,
            Followed,
            NotRectangle,
            Failed,
        }

        internal enum SupportVpFrameRule
        {
            TurnedToCorner3,
            Turned,
            SquaredFromCorner3,
        }

        private enum SupportVpJigMode
        {
            PickHandle,
            DragHandle,
            Move,
            Rotate,
        }

        internal enum SupportVpLoopEnd
        {
            Accepted,
            Cancelled,
            Escaped,
        }

        internal enum SupportVpNamesFrom
        {
            TemplateBoxes,
            DefinitionRecords,
        }

        private enum SupportVpStretchStep
        {
            Done,
            Stretched,
            NotStretched,
        }

        internal enum SupportVpTemplateFail
        {
            Skip,
            Log,
            Throw,
        }

        internal enum SupportVpWhich
        {
            NotAsked,
            Picked,
            Extra,
            Cancelled,
        }

        internal struct TileStationEntry
        {
            public string SheetId;
            public string SheetNo;
            public double StaStart;
            public double StaEnd;
            public List<Point2d> Vertices;
        }
    }
}
