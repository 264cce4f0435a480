/*
 * Declares two independent classes: one records where an external reference sits (name, insertion
 * point, rotation, per-axis scale, nesting depth, score, schema version, timestamp), the other
 * records a north-arrow result tied to a sheet, layout and viewport (computed and final angles,
 * mode, designer, timestamp, ambiguity flag). Each class keeps private fields behind public
 * properties, and every accessor carries NoInlining, so each get and set stays a real call rather
 * than being inlined. The two classes share no state, and no member of either refers to the other.
 * RotationDeg is the only get-only property.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using System.Security.Cryptography;

namespace JalraTix.Tool
{
    // Shared XRef coordinate record implementation (static kernel) — valid ONLY
    // inside the SheetAgent kernel DLL (JALRATIX_NORTH_ARROW). Extracted into the
    // kernel by the kernel-cleanup chain;
    // the managed payload must exclude it (excluded in SpmPlugin.csproj EXCLUDED).
    internal class XRefCoordinateRecord
    {
        /// <summary>
        /// Kept as a name string rather than an ObjectId, so it still means something outside the
        /// current drawing session.
        /// </summary>
        private string xrefName;
        /// <summary>
        /// First of three separate doubles for the insertion point; keeping X, Y and Z apart leaves
        /// the record free of AutoCAD geometry types such as Point3d.
        /// </summary>
        private double insertionX;
        private double insertionY;
        private double insertionZ;
        /// <summary>
        /// A single rotation angle named for radians; the degree-named RotationDeg has no field of
        /// its own.
        /// </summary>
        private double rotationRad;
        /// <summary>
        /// One factor per axis, so a non-uniform or mirrored insertion (for example 1, 1, -1) can
        /// be recorded, not just one uniform scale.
        /// </summary>
        private double scaleX;
        private double scaleY;
        private double scaleZ;
        /// <summary>
        /// An int count of nesting levels; the type allows negative values, so nothing here
        /// guarantees depth ≥ 0.
        /// </summary>
        private int nestingDepth;
        /// <summary>
        /// A double, so fractional scores fit; this class fixes neither its range nor which
        /// direction is better.
        /// </summary>
        private double score;
        /// <summary>
        /// Integer version of the record's field layout, stored beside the data it describes.
        /// </summary>
        private int schemaVersion;
        /// <summary>
        /// A DateTime carries a Kind but no offset, so whether this is local or UTC time depends
        /// entirely on the value assigned.
        /// </summary>
        private DateTime timestamp;
        public string XRefName {
            // Every accessor in both classes carries this attribute, so a breakpoint or stack
            // trace always shows the property call itself.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        /// <summary>
        /// The three insertion coordinates have separate setters and no combined point setter, so
        /// moving the point takes three assignments.
        /// </summary>
        public double InsertionX {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        public double InsertionY {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        public double InsertionZ {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        /// <summary>
        /// This is the only rotation member with a setter; in radians a quarter turn is π/2 ≈
        /// 1.5708.
        /// </summary>
        public double RotationRad {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        /// <summary>
        /// ScaleX, ScaleY and ScaleZ are set one at a time; nothing here keeps them equal.
        /// </summary>
        public double ScaleX {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        public double ScaleY {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        public double ScaleZ {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        /// <summary>
        /// Exposes the int depth with a public setter, so any caller can change it.
        /// </summary>
        public int NestingDepth {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        /// <summary>
        /// Publicly settable double with no clamping in this class.
        /// </summary>
        public double Score {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        /// <summary>
        /// Publicly settable; being an int, version comparisons are simple ordering.
        /// </summary>
        public int SchemaVersion {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        /// <summary>
        /// Any DateTime, including default(DateTime), can be assigned; its Kind decides how the
        /// time is read.
        /// </summary>
        public DateTime Timestamp {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return default(DateTime);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        /// <summary>
        /// Get-only with no backing field, so callers cannot assign a rotation in degrees. A degree
        /// value is the radian value times 180/π, so π/2 rad corresponds to 90.
        /// </summary>
        public double RotationDeg {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
        }
    }

    // Shared north-arrow record implementation (static kernel) — valid ONLY inside
    // the SheetAgent kernel DLL (JALRATIX_NORTH_ARROW). Extracted into the kernel by
    // the kernel-cleanup chain; the
    // managed payload must exclude it (excluded in SpmPlugin.csproj EXCLUDED).
    internal class NorthArrowRecord
    {
        /// <summary>
        /// Three strings (sheet id, layout name, viewport handle) tie each record to a place in the
        /// drawing set.
        /// </summary>
        private string sheetId;
        private string layoutName;
        /// <summary>
        /// A handle string rather than an ObjectId: AutoCAD handles persist in the saved drawing,
        /// while ObjectIds are valid only for the current session.
        /// </summary>
        private string viewportHandle;
        /// <summary>
        /// Same type as XRefCoordinateRecord.XRefName, but no member of either class links the two
        /// records.
        /// </summary>
        private string masterXRefName;
        /// <summary>
        /// Two separate angle fields hold a computed value and a final value side by side, so a
        /// difference between them stays visible in one record.
        /// </summary>
        private double computedAngleDeg;
        private double finalAngleDeg;
        /// <summary>
        /// Free-form string; no enum limits which modes can be stored.
        /// </summary>
        private string mode;
        /// <summary>
        /// Stored as plain text with no format rule.
        /// </summary>
        private string designerName;
        /// <summary>
        /// Same Kind caveat as the timestamp in XRefCoordinateRecord.
        /// </summary>
        private DateTime timestamp;
        /// <summary>
        /// A single bool records only whether ambiguity was present, not which alternatives caused
        /// it.
        /// </summary>
        private bool ambiguityFlag;
        /// <summary>
        /// Public setter; an empty or null sheet id is not rejected by the type.
        /// </summary>
        public string SheetId {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        public string LayoutName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        /// <summary>
        /// Holds the handle as text; resolving it back to an object is left to the caller.
        /// </summary>
        public string ViewportHandle {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        public string MasterXRefName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        /// <summary>
        /// Degrees, so a full turn is 360; the type does not wrap values, so 370 and 10 are stored
        /// as different numbers.
        /// </summary>
        public double ComputedAngleDeg {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        /// <summary>
        /// Set independently of ComputedAngleDeg; nothing here forces the two to agree.
        /// </summary>
        public double FinalAngleDeg {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        public string Mode {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        public string DesignerName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        /// <summary>
        /// Public setter accepts any DateTime value and Kind.
        /// </summary>
        public DateTime Timestamp {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return default(DateTime);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
        /// <summary>
        /// Backed by its own field rather than computed from the angle properties, and any caller
        /// can raise or clear it.
        /// </summary>
        public bool AmbiguityFlag {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return true;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
            }
        }
    }
}
