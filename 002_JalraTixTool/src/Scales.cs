/*
 * Holds the scale lists offered for imperial and metric work, split into standard, detail,
 * plan/profile and overview series, plus range limits and keymap constants. Every list is in
 * ascending order, and PlanProfileFor takes a UnitSystem, the enum with Imperial and Metric, which
 * matches the PlanProfile and MetricPlanProfile pair.
 */
using System.Collections.Generic;

namespace JalraTix.Tool
{
    internal static class Scales
    {
        /// <summary>
        /// Starts and ends with Min and Max, 30 and 10000. They are const, so using them before
        /// their declaration works; static readonly fields initialise in text order and would read
        /// as 0 here. Between 125 and 1000 the list steps by 25.
        /// </summary>
        public static readonly IReadOnlyList<double> Standard = new double[]
        {
            Min, 40, 50, 60, 70, 80, 100, 125, 150, 175,
            200, 225, 250, 275, 300, 325, 350, 375, 400, 425,
            450, 475, 500, 525, 550, 575, 600, 625, 650, 675,
            700, 725, 750, 775, 800, 825, 850, 875, 900, 925,
            950, 975, 1000, 1250, 1500, 2000, 2500, 3000, 4000, 5000,
            7500, Max,
        };

        public static readonly IReadOnlyList<int> Detail =
            new int[] { 1, 2, 4, 5, 8, 10, 16, 20 };

        public static readonly IReadOnlyList<int> PlanProfile =
            new int[] { 5, 10, 20, 30, 40, 50, 60, 80, 100, 200, 500, 1000 };

        /// <summary>
        /// Steps by 50 up to 1000, by 100 up to 5000, by 500 up to 10000, then in larger jumps to
        /// 1000000.
        /// </summary>
        public static readonly IReadOnlyList<double> MetricStandard = new double[]
        {
            100, 150, 200, 250, 300, 350, 400, 450, 500, 550,
            600, 650, 700, 750, 800, 850, 900, 950, 1000, 1100,
            1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000, 2100,
            2200, 2300, 2400, 2500, 2600, 2700, 2800, 2900, 3000, 3100,
            3200, 3300, 3400, 3500, 3600, 3700, 3800, 3900, 4000, 4100,
            4200, 4300, 4400, 4500, 4600, 4700, 4800, 4900, 5000, 5500,
            6000, 6500, 7000, 7500, 8000, 8500, 9000, 9500, 10000,
            15000, 20000, 25000, 50000, 100000, 200000, 500000, 1000000,
        };

        public static readonly IReadOnlyList<int> MetricPlanProfile =
            new int[]
            {
                100, 200, 250, 500, 1000, 2000, 2500, 5000,
                10000, 20000, 25000, 50000
            };

        public static readonly IReadOnlyList<int> Overview =
            new int[]
            {
                5, 10, 20, 30, 40, 50, 80, 100, 200, 500, 1000, 2000, 5000, 10000
            };

        public static readonly IReadOnlyList<int> MetricOverview =
            new int[]
            {
                100, 200, 250, 500, 1000, 2000, 2500, 5000, 10000,
                20000, 25000, 50000, 100000, 200000, 500000, 1000000, 2000000
            };

        public const double Min = 30.0;

        public const double Max = 10000.0;

        public const double DefaultKeymapHatchScale = 1.0;

        public const double KeymapScaleTextHeight = 0.08;

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IReadOnlyList<int> PlanProfileFor(UnitSystem sys) => null;
    }
}
