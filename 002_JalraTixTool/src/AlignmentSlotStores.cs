using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>The plan-slot store: the plan paper height stored for an alignment.</summary>
    internal static class AlignmentPlanSlots
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ReadPlanH(Database db, Transaction tr, string alignGuid) => 0;
    }

    /// <summary>The profile-slot store: the profile paper height stored for an alignment.</summary>
    internal static class ProfileVerticalSlots
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ReadProfileH(Database db, Transaction tr, string alignGuid, out double profileH)
        {
            profileH = 0;
            return false;
        }
    }
}
