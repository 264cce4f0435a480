using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace JalraTix.Tool;

/// <summary>Types of GUID collisions that can occur.</summary>
internal enum GuidCollisionType
{
    /// <summary>
    /// None is 0, so a default CollisionInfo reports no collision.
    /// </summary>
    None,                           // No collision
    DuplicateTileGuid,              // Two tiles have same GUID
    TileGuidHandleMismatch,         // Tile GUID handle doesn't match actual tile position
    TileGuidFingerprintMismatch,    // GUID matches but signal fingerprint differs (station/label/elev changed)
    DuplicateLayoutGuid,            // Two layouts have same GUID
    OrphanedTileGuid,               // Tile GUID handle is dead (entity deleted)
    OrphanedLayoutGuid,             // Layout GUID points to deleted tiles
}

/// <summary>Details about a detected collision.</summary>
internal struct CollisionInfo
{
    public GuidCollisionType Type;
    public string Guid;             // The GUID in question
    public ObjectId FirstObjectId;  // First tile/layout with this GUID
    /// <summary>
    /// Left at its default, ObjectId.Null, when only one object is involved, as in the orphan
    /// cases.
    /// </summary>
    public ObjectId SecondObjectId; // Second tile with same GUID (optional)
    public string Description;      // Human-readable description
}

/// <summary>How to resolve a collision.</summary>
internal enum CollisionResolution
{
    /// <summary>
    /// MintNewGuids is 0, so a resolution that is never set means minting new GUIDs.
    /// </summary>
    MintNewGuids,       // "Patch" mode - mint new GUIDs to break collision
    KeepFirst,          // Keep the first, invalidate the second
    MarkCorrupted,      // Log and mark as corrupted, don't attempt resolution
    Rebind,             // Attempt to rebind via heuristics
}

/// <summary>Result of alignment GUID health check.</summary>
internal struct HealthCheckResult
{
    /// <summary>
    /// Errors and Warnings are null in a default instance and must be created before anything is
    /// added.
    /// </summary>
    public bool Healthy;
    public List<string> Errors;
    public List<string> Warnings;
    public int OrphanedTilesInDwg;
    public int OrphanedLayoutsWithTiles;
    public int MismatchedFields;
    public int CollisionsDetected;
    public int RebindsNeeded;
    /// <summary>
    /// Only the exact strings "strict" and "recover" are named here, so compare the text exactly.
    /// </summary>
    public string Mode;             // "strict" or "recover"

    // Drift-aware status fields (for new build output format)
    public int ViewportDriftCount;              // Viewports with STATUS=DRIFT
    public int MissingPaperSpaceElements;       // Layouts missing required PS elements
    public int TwistOverrides;                  // User-modified twist (BLOCK_ATTRIBUTE_MODIFIED)
    public int CustomScales;                    // Non-standard viewport scales
    public int ManualExtents;                   // Manual viewport extents (SetView modifications)
}
