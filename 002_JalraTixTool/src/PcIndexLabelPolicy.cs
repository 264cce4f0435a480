using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// The matchline index numbers. Policy, not geometry: where the label sits, how
    /// tall it is, and the node that lets a designer drag it somewhere else.
    /// </summary>
    internal static class PcIndexLabelPolicy
    {
        // The five places the designer can put an index number.
        public const string LocationCenter      = "CENTER";
        public const string LocationTopLeft     = "TOP_LEFT";
        public const string LocationTopRight    = "TOP_RIGHT";
        public const string LocationBottomLeft  = "BOTTOM_LEFT";
        public const string LocationBottomRight = "BOTTOM_RIGHT";

        public static readonly string[] Locations =
        {
            LocationCenter, LocationTopLeft, LocationTopRight,
            LocationBottomLeft, LocationBottomRight
        };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string NormalizeLocation(string location)
        {
            return null;
        }

        // The text height on the paper. The modelspace height is that divided by the
        // overview scale and by the drawing unit factor.
        public const double DefaultTextHeightPaper = 0.185;

        // A real AttachmentPoint, because that is what persists.
        public const int AttachTopLeft      = 1;
        /// <summary>
        /// Values run row by row, top to bottom and left to right within a row, the same numbering
        /// as AutoCAD's AttachmentPoint. A stored int therefore casts straight to that enum.
        /// </summary>
        public const int AttachTopCenter    = 2;
        public const int AttachTopRight     = 3;
        public const int AttachMiddleLeft   = 4;
        public const int AttachMiddleCenter = 5;
        public const int AttachMiddleRight  = 6;
        public const int AttachBottomLeft   = 7;
        public const int AttachBottomCenter = 8;
        public const int AttachBottomRight  = 9;

        // The index text frame: measured along the twist unit and across the normal.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static (double dx, double dy) TextFrame(double indexTwist)
        {
            return default;
        }

        // Extent of a polygon in that frame: (along, across).
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryBoxInFrame(double[] vertices, double dirX, double dirY,
                                         out double minA, out double maxA, out double minC, out double maxC)
        {
            minA = maxA = minC = maxC = 0; return false;
        }

        // Where, in that frame, each of the five anchors sits.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static (double a, double c, int attachment) Anchor(string location,
                                                                  double minA, double maxA, double minC, double maxC,
                                                                  double inset)
        {
            return default;
        }

        // Point in polygon, ray casting, even odd rule.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PointInRing(double[] vertices, double x, double y)
        {
            return true;
        }

        // Take an anchor and check whether the text box around it stays inside the
        // tile ring.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static (double x, double y, int attachment, bool inside)
            AnchorInside(string location, double[] vertices, double dirX, double dirY,
                         double inset, double textW, double textH)
        {
            return default;
        }

        /// <summary>
        /// Inverse of the frame projection. Here a is measured along (dirX, dirY) and c across it,
        /// the same axes TryBoxInFrame and Anchor use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static (double x, double y) ToModel(double a, double c, double dirX, double dirY)
        {
            return default;
        }

        // A dragged point comes back and this recovers its (along, across) offset
        // from the anchor, so the next resolve puts the number back where the designer left it.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static (double along, double across) OffsetInFrame(double x, double y,
                                                                   double anchorX, double anchorY,
                                                                   double dirX, double dirY)
        {
            return default;
        }

        /// <summary>
        /// Must stay the inverse of OffsetInFrame for the same anchor and direction. If the two
        /// drift apart, a dragged number moves on the next resolve.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static (double x, double y) ApplyOffset(double anchorX, double anchorY,
                                                       double dirX, double dirY,
                                                       double along, double across)
        {
            return default;
        }

        // The height in modelspace units. The last divisor is the drawing unit factor.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ModelTextHeight(double paperHeight, double overviewScale,
                                             double unitFactor)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Stamp(PcIndexTileLabel label)
        {
            return null;
        }
    }
}
