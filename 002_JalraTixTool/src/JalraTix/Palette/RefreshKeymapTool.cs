using JalraTix.Tool;

namespace JalraTix.Palette
{
    internal static class RefreshKeymapTool
    {
        /// <summary>A set twist below this is no twist: the rebuild's own tolerance, in degrees.</summary>
        public const double TwistMinimumMagnitudeDegrees = KeymapTwistPolicy.TwistToleranceRadians * 180.0 / System.Math.PI;
    }
}
