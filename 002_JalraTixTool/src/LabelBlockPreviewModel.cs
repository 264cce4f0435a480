/*
 * Holds a simple 2D copy of a label block for previewing: line work as PointF arrays, attribute
 * texts with their placement, and a bounding box. Draw takes a target rectangle and a (tag,
 * current text) → text callback, the same shape as the dialog's PreviewTextFor, so each text can
 * be drawn with the value the user picked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;
namespace JalraTix.Tool
{
internal sealed class LabelBlockPreviewModel
    {
        public bool HasGeometry => true;

        public readonly List<PointF[]> Polylines = new();
        public readonly List<Text> Texts = new();
        /// <summary>
        /// Bounding box over all added geometry; the fields are public and mutable, so outside code
        /// can also change them.
        /// </summary>
        public double MinX;
        public double MinY;
        public double MaxX;
        public double MaxY;

        public void AddPolyline(IList<PointF> pts)
        {
        }

        public void AddText(Text t)
        {
        }

        private void Grow(double x, double y)
        {
        }

        public void Draw(Graphics g, Rectangle rect, Func<string, string, string> textFor)
        {
        }

        /// <summary>
        /// Takes the four bounds by ref, so it can widen a set of local bounds that is not stored
        /// on the model.
        /// </summary>
        private static void Grow(ref double minX, ref double minY, ref double maxX, ref double maxY, double x, double y)
        {
        }

        public static LabelBlockPreviewModel Sample()
        {
            return null;
        }

        internal sealed class Text
        {
            /// <summary>
            /// Tag and Content start as empty strings rather than null, so string operations on a
            /// new Text do not need null checks.
            /// </summary>
            public string Tag = string.Empty;
            public string Content = string.Empty;
            public double X;
            public double Y;
            public double Height;
            public double RotationDeg;
            public double WidthFactor;
            public int HAlign;
            public int VAlign;
        }
    }
}
