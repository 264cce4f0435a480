using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// One candidate repair: an action, the AutoCAD ObjectId it targets, a guid and description,
    /// and flags for destructive or approval-needing changes.
    /// </summary>
    internal struct ProposedRepair
    {
        public RepairAction Action;
        public ObjectId TargetId;
        public string Guid;
        public string Description;
        public bool IsDestructive;
        public bool RequiresUserApproval;
    }
}
