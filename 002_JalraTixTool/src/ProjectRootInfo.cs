/*
 * Holds a project's root identity as a struct: its guid, source drawing path, name and
 * fingerprint, creation details and clone origin.
 */
using System;

namespace JalraTix.Tool
{
    internal struct ProjectRootInfo
    {
        public string ProjectGuid;
        public string SourceDrawingPath;
        public string SourceDrawingName;
        public string SourceDrawingFingerprint;
        public DateTime CreatedAt;
        public string CreatedBy;
        public bool IsClone;
        public string ClonedFromPath;
    }
}
