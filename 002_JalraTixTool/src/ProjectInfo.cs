/*
 * Holds one project's metadata as a mutable struct: identity, version and checksum, source drawing
 * details, creator, clone origin and tile count.
 */
using System;

namespace JalraTix.Tool
{
    /// <summary>
    /// As a struct, a default instance has null strings, DateTime.MinValue dates, false IsClone and
    /// zero TileCount.
    /// </summary>
    internal struct ProjectInfo
    {
        public string ProjectGuid;
        public string MetadataVersion;
        public string Checksum;
        public DateTime LastModified;
        public string SourceDrawing;
        public string SourceDrawingPath;
        public string SourceDrawingFingerprint;
        public string CreatedBy;
        public DateTime CreatedAt;
        public bool IsClone;
        public string ClonedFromPath;
        public int TileCount;
    }
}
