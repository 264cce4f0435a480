/*
 * Carries four side extents (Left, Right, Below, Above) with StyleName, Source, FrameRef and
 * AnnoFactor, plus Serialize and a static TryParse taking a raw string.
 */
using Arc = Autodesk.AutoCAD.DatabaseServices.Arc;
namespace JalraTix.Tool
{
    internal sealed class PvStyleFacts
    {
        public double Left;
        public double Right;
        public double Below;
        public double Above;
        public string StyleName;
        public string Source;
        public string FrameRef;
        public double AnnoFactor;

        public string Serialize()
        {
            return null;
        }

        public static PvStyleFacts TryParse(string raw)
        {
            return null;
        }
    }
}
