namespace JalraTix.Tool
{
    /// <summary>
    /// The pure geometry behind floor-plan viewport coverage.
    ///
    /// Nothing here talks to AutoCAD. It exists so the arithmetic can be asserted without a
    /// drawing open and a dialog in the way.
    /// </summary>
    internal static class ViewportCoverageCalculator
    {
        /// <summary>How much of the model a viewport shows.</summary>
        public static double ModelFromPaper(double paper, double scale)
            => 0;

        /// <summary>The paper a viewport needs to stand that much model on.</summary>
        public static double PaperFromModel(double model, double scale)
            => 0;

        public static double CustomScale(double scale)
            => 0;

        /// <summary>
        /// The model width a viewport shows when a model height is asked for.
        /// </summary>
        public static double ModelWidthFromAspect(double viewHeight, double paperWidth,
            double paperHeight) => 0;

        /// <summary>
        /// One cell's model size along an axis.
        /// </summary>
        public static double DistributeCellSize(double available, int count, double perCellMargin,
            double gap, double extraMargin = 0) => 0;
    }
}
