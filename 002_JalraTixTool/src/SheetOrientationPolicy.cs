using System;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    // Whether the sheets of a model follow the model view's own direction
    // (FOLLOW_MODEL_SPACE), or read in from the left (READ_LEFT_TO_RIGHT).
    internal static class SheetOrientationPolicy
    {
        public const string ReadLeftToRightNod = "READ_LEFT_TO_RIGHT";
        public const string FollowModelSpaceNod = "FOLLOW_MODEL_SPACE";

        // Unrecognised nods elect nothing.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SheetOrientation Parse(string nod)
            => string.Equals(nod, ReadLeftToRightNod, StringComparison.OrdinalIgnoreCase)
                ? SheetOrientation.ReadLeftToRight
                  : string.Equals(nod, FollowModelSpaceNod, StringComparison.OrdinalIgnoreCase)
                    ? SheetOrientation.FollowModelSpace
                    : SheetOrientation.Unset;

        /// <summary>
        /// Unset has no nod and gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToNod(SheetOrientation o)
            => o == SheetOrientation.ReadLeftToRight
                ? ReadLeftToRightNod
                : o == SheetOrientation.FollowModelSpace ? FollowModelSpaceNod : null;

        // Unit direction the sheets advance along, for a model view whose twist
        // is `modelViewTwist` (radians). A direction pointing back along -x is
        // flipped, so the sheets never read right-to-left.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static (double X, double Y) TileDirectionFor(double modelViewTwist)
        {
            // A NaN twist advances along +x.
            double x = !double.IsNaN(modelViewTwist) ? Math.Cos(modelViewTwist) : 1.0,
                   y = !double.IsNaN(modelViewTwist) ? Math.Sin(modelViewTwist) : 0.0;
            // A direction along -x, or one pointing straight down, is reversed. Twist π gives (1,
            // 0), and -π/2 gives (0, 1).
            return x < -1e-9 || (Math.Abs(x) <= 1e-9 && y < 0.0)
                ? (-x, -y)
                : (x, y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ViewportTwistFor(double modelViewTwist)
        {
            var s = TileDirectionFor(modelViewTwist);
            // Because of the flip, the result stays within a quarter turn either side of zero. For
            // example, twist 3π/4 gives -π/4.
            return Math.Atan2(s.Y, s.X);
        }

        // Twist of a FOLLOW_MODEL_SPACE viewport whose axis runs at
        // `axisRadians`, against the elected view's own twist.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double FollowTwistFromAxis(double axisRadians, double electedViewTwist)
            => WrapPi(axisRadians - (!double.IsNaN(electedViewTwist) ? electedViewTwist : 0.0));

        // Into (-π, π].
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double WrapPi(double a)
        {
            while (a <= -Math.PI) a += 2.0 * Math.PI;
            while (a > Math.PI) a -= 2.0 * Math.PI;
            // For example, 3π/2 gives -π/2, and -π gives π.
            return a;
        }
    }
}
