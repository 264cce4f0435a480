// Stand-in for the CAD host's Autodesk.AutoCAD.Colors API: only what the plug-in calls.
namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByColor = 194, ByAci = 195 }

    public sealed class Color
    {
        private Color(System.Drawing.Color value) { ColorValue = value; }

        public System.Drawing.Color ColorValue { get; }

        /// <summary>Index colours 1-7 map to their fixed RGB values; any other index reads as black.</summary>
        public static Color FromColorIndex(ColorMethod method, short index)
        {
            System.Drawing.Color[] basic = { System.Drawing.Color.Black, System.Drawing.Color.Red, System.Drawing.Color.Yellow,
                System.Drawing.Color.Lime, System.Drawing.Color.Cyan, System.Drawing.Color.Blue, System.Drawing.Color.Magenta, System.Drawing.Color.White };
            return new Color(index >= 0 && index < basic.Length ? basic[index] : System.Drawing.Color.Black);
        }

        public static Color FromRgb(byte red, byte green, byte blue) =>
            new Color(System.Drawing.Color.FromArgb(red, green, blue));
    }
}
