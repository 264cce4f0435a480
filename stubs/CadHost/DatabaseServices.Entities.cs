// Stand-in for the CAD host's Autodesk.AutoCAD.DatabaseServices entities, layouts and filers: only what
// the plug-in calls. Each entity files its own fields out through DwgOut; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum FilerType { FileFiler = 0, CopyFiler = 1, UndoFiler = 2, BagFiler = 3, IdXlateFiler = 4 }

    /// <summary>What DBObject.DwgOut writes the object's fields to.</summary>
    public abstract class DwgFiler : IDisposable
    {
        public abstract ErrorStatus FilerStatus { get; set; }
        public abstract FilerType FilerType { get; }
        public abstract long Position { get; }
        public abstract void ResetFilerStatus();
        public abstract void Seek(long offset, int method);
        public abstract IntPtr ReadAddress();
        public abstract byte[] ReadBinaryChunk();
        public abstract bool ReadBoolean();
        public abstract byte ReadByte();
        public abstract void ReadBytes(byte[] value);
        public abstract double ReadDouble();
        public abstract Handle ReadHandle();
        public abstract ObjectId ReadHardOwnershipId();
        public abstract ObjectId ReadHardPointerId();
        public abstract short ReadInt16();
        public abstract int ReadInt32();
        public abstract long ReadInt64();
        public abstract Point2d ReadPoint2d();
        public abstract Point3d ReadPoint3d();
        public abstract Scale3d ReadScale3d();
        public abstract ObjectId ReadSoftOwnershipId();
        public abstract ObjectId ReadSoftPointerId();
        public abstract string ReadString();
        public abstract ushort ReadUInt16();
        public abstract uint ReadUInt32();
        public abstract ulong ReadUInt64();
        public abstract Vector2d ReadVector2d();
        public abstract Vector3d ReadVector3d();
        public abstract void WriteAddress(IntPtr value);
        public abstract void WriteBinaryChunk(byte[] chunk);
        public abstract void WriteBoolean(bool value);
        public abstract void WriteByte(byte value);
        public abstract void WriteBytes(byte[] value);
        public abstract void WriteDouble(double value);
        public abstract void WriteHandle(Handle handle);
        public abstract void WriteHardOwnershipId(ObjectId value);
        public abstract void WriteHardPointerId(ObjectId value);
        public abstract void WriteInt16(short value);
        public abstract void WriteInt32(int value);
        public abstract void WriteInt64(long value);
        public abstract void WritePoint2d(Point2d value);
        public abstract void WritePoint3d(Point3d value);
        public abstract void WriteScale3d(Scale3d value);
        public abstract void WriteSoftOwnershipId(ObjectId value);
        public abstract void WriteSoftPointerId(ObjectId value);
        public abstract void WriteString(string value);
        public abstract void WriteUInt16(ushort value);
        public abstract void WriteUInt32(uint value);
        public abstract void WriteUInt64(ulong value);
        public abstract void WriteVector2d(Vector2d value);
        public abstract void WriteVector3d(Vector3d value);

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) { }
    }

    public struct Extents3d { }

    public struct Extents2d { }

    public enum LineWeight { ByLayer = -1 }

    public enum TextHorizontalMode { TextLeft = 0 }

    public enum TextVerticalMode { TextBase = 0 }

    public struct Transparency { }

    public abstract class Entity : DBObject
    {
        public string Layer { get; set; } = "0";

        /// <summary>
        /// Only the layer name is filed out for the entity part here, while the host also files the
        /// colour, linetype and other common entity properties.
        /// </summary>
        internal override void FileOut(DwgFiler filer)
        {
            filer.WriteString(Layer);
        }
    }

    public abstract class Curve : Entity
    {
        public virtual Point3d StartPoint { get; set; }
        public virtual Point3d EndPoint { get; set; }
    }

    public class Line : Curve
    {
        public Line(Point3d start, Point3d end) { StartPoint = start; EndPoint = end; }

        internal override void FileOut(DwgFiler filer)
        {
            base.FileOut(filer);
            filer.WritePoint3d(StartPoint);
            filer.WritePoint3d(EndPoint);
        }
    }

    public class Arc : Curve
    {
        public Point3d Center { get; set; }
        public double Radius { get; set; }

        internal override void FileOut(DwgFiler filer)
        {
            base.FileOut(filer);
            filer.WritePoint3d(Center);
            filer.WriteDouble(Radius);
        }
    }

    /// <summary>A lightweight polyline: its vertices in order (bulges are not kept).</summary>
    public class Polyline : Curve
    {
        private readonly List<Point2d> _vertices = new List<Point2d>();

        public int NumberOfVertices => _vertices.Count;
        public bool Closed { get; set; }

        /// <summary>
        /// The bulge and both widths are dropped, so every segment reads as straight and unwidened,
        /// unlike the host, which keeps them for each vertex.
        /// </summary>
        public void AddVertexAt(int index, Point2d point, double bulge, double startWidth, double endWidth) => _vertices.Insert(index, point);
        public Point2d GetPoint2dAt(int index) => _vertices[index];

        public override Point3d StartPoint
        {
            get => _vertices.Count == 0 ? new Point3d() : At(0);
            set => throw new Runtime.Exception(ErrorStatus.InvalidInput, "A polyline's ends are its vertices.");
        }

        public override Point3d EndPoint
        {
            get => _vertices.Count == 0 ? new Point3d() : Closed ? At(0) : At(_vertices.Count - 1);
            set => throw new Runtime.Exception(ErrorStatus.InvalidInput, "A polyline's ends are its vertices.");
        }

        /// <summary>The path's points in order, the first repeated at the end when closed.</summary>
        internal List<Point2d> Segments => Closed && _vertices.Count > 0 ? _vertices.Concat(new[] { _vertices[0] }).ToList() : _vertices;

        private Point3d At(int index) => new Point3d(_vertices[index].X, _vertices[index].Y, 0);

        internal static double Distance(Point2d a, Point2d b) => Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));

        internal override void FileOut(DwgFiler filer)
        {
            base.FileOut(filer);
            filer.WriteBoolean(Closed);
            filer.WriteInt32(_vertices.Count);
            foreach (var p in _vertices) filer.WritePoint2d(p);
        }
    }

    public class MText : Entity
    {
        public string Contents { get; set; } = "";
        public Point3d Location { get; set; }

        internal override void FileOut(DwgFiler filer)
        {
            base.FileOut(filer);
            filer.WriteString(Contents);
            filer.WritePoint3d(Location);
        }
    }

    public class AttributeReference : Entity
    {
        public string Tag { get; set; } = "";
        public string TextString { get; set; } = "";

        internal override void FileOut(DwgFiler filer)
        {
            base.FileOut(filer);
            filer.WriteString(Tag);
            filer.WriteString(TextString);
        }
    }

    public sealed class AttributeCollection : IEnumerable<ObjectId>
    {
        private readonly List<ObjectId> _ids = new List<ObjectId>();

        /// <summary>
        /// An attribute that is not yet in a database is listed under the null id and stays outside
        /// the database, unlike the host, which makes the appended attribute resident and owned by
        /// the block reference.
        /// </summary>
        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            _ids.Add(attribute.ObjectId);
            return attribute.ObjectId;
        }

        public IEnumerator<ObjectId> GetEnumerator() => _ids.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BlockReference : Entity
    {
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
        }

        public Point3d Position { get; set; }
        public ObjectId BlockTableRecord { get; set; }
        public AttributeCollection AttributeCollection { get; } = new AttributeCollection();
        /// <summary>
        /// Always false in this stub, unlike the host, which gives true for a reference to a
        /// dynamic block.
        /// </summary>
        public bool IsDynamicBlock => false;
        /// <summary>
        /// Always the reference's own block record here, while for an anonymous copy of a dynamic
        /// block the host gives the dynamic definition instead.
        /// </summary>
        public ObjectId DynamicBlockTableRecord => BlockTableRecord;
        public string Name => BlockTableRecord.IsNull ? "" : ((BlockTableRecord)BlockTableRecord.Object).Name;

        internal override void FileOut(DwgFiler filer)
        {
            base.FileOut(filer);
            filer.WriteHardPointerId(BlockTableRecord);
            filer.WritePoint3d(Position);
        }
    }

    public class Viewport : Entity
    {
        public Point3d CenterPoint { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public Point2d ViewCenter { get; set; }
        public double ViewHeight { get; set; }
        public double TwistAngle { get; set; }
        public double CustomScale { get; set; } = 1;

        internal override void FileOut(DwgFiler filer)
        {
            base.FileOut(filer);
            filer.WritePoint3d(CenterPoint);
            filer.WriteDouble(Width);
            filer.WriteDouble(Height);
            filer.WritePoint2d(ViewCenter);
            filer.WriteDouble(ViewHeight);
            filer.WriteDouble(TwistAngle);
            filer.WriteDouble(CustomScale);
        }
    }

    public class PdfReference : Entity { }

    public class View : SymbolTableRecord { }

    public class Layout : DBObject
    {
        public string LayoutName { get; set; }
        public ObjectId BlockTableRecordId { get; internal set; }

        // Layouts here are never activated, so none holds an overall paper-space viewport and the
        // list is empty, as the host gives for a layout that was never initialized.
        public ObjectIdCollection GetViewports() => new ObjectIdCollection();
    }

    public sealed class LayoutManager { }
}
