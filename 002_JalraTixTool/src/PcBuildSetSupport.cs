using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    /// <summary>The file naming convention that names no file ("Naming off").</summary>
    internal static class FileNamingNaming
    {
        public const string NoneValue = "None";
    }

    /// <summary>The build's built-in values where the build-set dialog leaves a field blank.</summary>
    internal static class PcDefaults
    {
        public static string IndexSheetName { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
        public static double Vskip { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }
    }

    /// <summary>The plot margins the margin prompt settled on.</summary>
    internal static class MarginPrompt
    {
        public static double EffectiveVskip { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }
        public static double EffectivePhase { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }
    }

    internal static class PcMasterPublisher
    {
        /// <summary>Whether a control's tag carries the agent's information.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TagLooksInformed(string controlName)
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double SamplingPhaseOf(double phase)
        {
            return 0;
        }
    }

    internal static class PcSheetSet
    {
        /// <summary>Whether two groups' index sheets would get the same name.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IndexNamesCollide(List<PcBuildSetPolicy.PcBuildGroup> groups)
        {
            return false;
        }
    }
}
