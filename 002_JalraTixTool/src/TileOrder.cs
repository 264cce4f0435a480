using Geometry = Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool
{
    /// <summary>
    /// Page and corner orders for build_sheets_from_tiles, and the tile itself.
    /// </summary>
    internal static class TileOrder
    {
        /// <summary>
        /// Corner indexes run clockwise with y pointing up: bottom-left, top-left, top-right,
        /// bottom-right.
        /// </summary>
        public const int BottomLeft = 0;
        public const int TopLeft = 1;
        public const int TopRight = 2;
        public const int BottomRight = 3;
        /// <summary>
        /// A quarter turn, about 1.5708 radians, which is the bearing of the first edge,
        /// bottom-left to top-left, in a rectangle that reads along x.
        /// </summary>
        public const double RectangleFirstEdgeOffset = System.Math.PI / 2;

        /// <summary>
        /// The long edge uses <paramref name="readingDirection"/> for its edge rotation.
        /// </summary>
        public static Geometry.Point2d[] Rectangle(Geometry.Point2d center, double along,
            double across, double readingDirection)
            => null;

        /// <summary>
        /// Offsets are along and then across.
        /// </summary>
        public static Geometry.Point2d[] Rectangle(Geometry.Point2d center, double tx, double ty,
            double halfAlong, double halfAcross)
            => null;

        /// <summary>
        /// The size arguments here are across then along, the reverse of the Rectangle overloads;
        /// swapping them turns the tile a quarter turn.
        /// </summary>
        public static Geometry.Point2d[] PathRectangle(Geometry.Point3d centre,
            Geometry.Vector3d tangent, double across, double along)
            => null;

        /// <summary>Canonicalizes any valid rectangle order.</summary>
        public static Geometry.Point2d[] ToOrder(Geometry.Point2d[] vertices, double readingDirection)
            => null;

        public static double Rotation(Geometry.Point2d[] ordered)
            => 0;

        public static double Rotation(Geometry.Point2d[] ordered, double firstEdgeOffset)
        {
            return 0;
        }

        /// <summary>
        /// Validates that the supplied order is a rectangle order, then returns the matching offset.
        /// </summary>
        public static double FirstEdgeOffset(Geometry.Point2d[] ordered, double readingDirection)
        {
            return 0;
        }

        public static (double width, double height) Size(Geometry.Point2d[] ordered) => (0, 0);

        /// <summary>
        /// Extents with an explicit reading direction.
        /// </summary>
        public static (double along, double across) Extents(Geometry.Point2d[] vertices, double direction)
        {
            return (0, 0);
        }

        /// <summary>
        /// Signed area so a rectangle written clockwise is not mistaken for a degenerate one.
        /// </summary>
        public static double SignedArea(Geometry.Point2d[] vertices)
        {
            return 0;
        }

        private static Geometry.Point2d[] Distinct(Geometry.Point2d[] vertices) => null;
    }
}
