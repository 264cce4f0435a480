/*
 * Static helpers built around AutoCAD Viewport objects. Two Create overloads take a Database, the
 * caller's open Transaction, a BlockTableRecord and a layer name, and the longer overload also
 * takes a centre point, width and height. As written, each Create returns null. The remaining
 * methods take an existing Viewport together with a point, a scale, a twist or sizes, and return
 * nothing, so any effect on the viewport would be made in place.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool
{
    internal static class ViewportSetup
    {
        /// <summary>
        /// Unlike the overload below, this one is passed no centre or size, only the layer name. It
        /// returns null for every input, so callers get no Viewport back from it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Viewport Create(Database db, Transaction tr, BlockTableRecord psBtr,
                                       string layer)
        {
            return null;
        }

        /// <summary>
        /// Adds a centre point and a width and height, as doubles, to the shorter overload's
        /// inputs. It too returns null for any input.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Viewport Create(Database db, Transaction tr, BlockTableRecord psBtr,
                                       string layer, Point3d center, double width, double height)
        {
            return null;
        }

        /// <summary>
        /// The scale here is an int, while ConfigureOverviewVP takes a double. A fractional value
        /// such as 0.5 can therefore be passed only to the overview form, and calling this one with
        /// a double needs an explicit cast that drops the fraction.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ConfigureDetailVP(Viewport vp, Point3d modelCenter,
                                                     int scale, double vpWidth, double vpHeight)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ConfigureOverviewVP(Viewport vp, Point3d modelCenter,
                                                       double overviewScale,
                                                       double vpWidth, double vpHeight)
        {
        }

        /// <summary>
        /// The parameter name states radians, so a caller holding degrees converts first: for
        /// example, 90 degrees is Math.PI / 2, about 1.5708.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ApplyTwist(Viewport vp, double twistAngleRadians)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RecenterVP(Viewport vp, Point3d newModelCenter)
        {
        }

        /// <summary>
        /// Uses the same int scale type as ConfigureDetailVP, not the double type of
        /// ConfigureOverviewVP.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void UpdateScale(Viewport vp, int newScale)
        {
        }

        /// <summary>
        /// The four-argument form. The overload below adds a trailing paperHeight, and
        /// AimPlanViewTwisted puts a twist before the target, so argument positions differ between
        /// these three methods.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AimPlanView(Viewport vp, Point3d target,
                                               double scale, double unitFactor)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AimPlanView(Viewport vp, Point3d target,
                                               double scale, double unitFactor, double paperHeight)
        {
        }

        /// <summary>
        /// The twist comes second, ahead of the target. Apart from that, its parameters match the
        /// five-argument AimPlanView in the same order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AimPlanViewTwisted(Viewport vp, double twist, Point3d target,
                                              double scale, double unitFactor, double paperHeight)
        {
        }

        /// <summary>
        /// Takes a customScale and a viewHeight but no unitFactor, unlike both AimPlanView
        /// overloads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AimPlanViewAt(Viewport vp, Point3d target,
                                        double customScale, double viewHeight)
        {
        }
    }
}
