// Stand-in for the rest of the CAD host's API the plug-in names: drawing-time graphics for jigs, the
// sheet set interfaces, and namespaces that are only imported (one placeholder type each).
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    /// <summary>Nothing is drawn: text drawn by a jig is dropped.</summary>
    public class WorldGeometry
    {
        public bool Text(Point3d position, Vector3d normal, Vector3d direction, double height, double width, double oblique, string message) => true;
    }

    public class WorldDraw
    {
        public WorldGeometry Geometry { get; } = new WorldGeometry();
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public enum PropertyFlags { EMPTY = 0 }

    public interface IAcSmPersist { }

    public interface IAcSmComponent : IAcSmPersist { }

    public interface IAcSmSheet : IAcSmComponent { }

    public interface IAcSmSubset : IAcSmComponent { }

    public interface IAcSmCustomPropertyBag : IAcSmPersist { }

    public interface IAcSmDatabase : IAcSmComponent { }

    public interface AcSmDatabase : IAcSmDatabase { }

    public interface IAcSmSheetSetMgr { }
}

namespace Autodesk.AutoCAD.Interop.Common
{
    internal static class NamespacePlaceholder { }
}

namespace Autodesk.AutoCAD.Internal
{
    public static class Utility { }
}

namespace Autodesk.AutoCAD.GraphicsSystem
{
    internal static class NamespacePlaceholder { }
}

namespace Autodesk.AutoCAD.PlottingServices
{
    internal static class NamespacePlaceholder { }
}

namespace Autodesk.AutoCAD.Publishing
{
    internal static class NamespacePlaceholder { }
}

namespace Autodesk.AutoCAD.DatabaseServices.Filters
{
    internal static class NamespacePlaceholder { }
}

namespace Autodesk.AutoCAD
{
    internal static class NamespacePlaceholder { }
}
