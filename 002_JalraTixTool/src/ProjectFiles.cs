using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

/// <summary>
/// Sidecar-file helpers. Every operation that touches a <c>.sheetagent.json</c> or
/// <c>.splitpv.json</c> goes through here so the <c>DO-NOT-DELETE-</c> filename prefix is
/// always respected, both directions:
/// <list type="bullet">
///   <item>Plain <c>&lt;baseName&gt;.{sheetagent.json,splitpv.json}</c> is the working tool's
///         overwrite-allowed manifest.</item>
///   <item>Prefixed <c>DO-NOT-DELETE-&lt;baseName&gt;.{...}</c> is a manually placed backup
///         that is preferred whenever it exists.</item>
/// </list>
/// </summary>
internal static class ProjectFiles
{
    /// <summary>
    /// Example: "C:\p\a.sheetagent.json" has the protected sibling
    /// "C:\p\DO-NOT-DELETE-a.sheetagent.json".
    /// </summary>
    internal const string DoNotDeletePrefix = "DO-NOT-DELETE-";
    internal const string ProjectSuffix = ".sheetagent.json";
    internal const string SplitSuffix = ".splitpv.json";

    // Superseded-mark probe cache: mark path → (length, last-write ticks, superseded).
    private static readonly Dictionary<string, (long Length, long Ticks, bool Superseded)> _markCache =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>True iff the filename starts with the case-insensitive
    /// <c>DO-NOT-DELETE-</c> prefix. Works for any candidate path (existing or to-be-written).</summary>
    internal static bool IsProtected(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) return false;
        var name = Path.GetFileName(path);
        // Only the file name is checked, so a prefixed folder name does not make a path protected.
        return name.StartsWith(DoNotDeletePrefix, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>The protected path with the prefix stripped. Symmetric inverse of
    /// <see cref="DoNotDeletePath"/> — for any <c>p</c>, <c>Logical(DoNotDeletePath(p)) == p</c>
    /// and <c>Logical(p) == p</c> when <c>p</c> is unprotected.</summary>
    internal static string Logical(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) return path;
        var dir = Path.GetDirectoryName(path) ?? "";
        var name = Path.GetFileName(path);
        // Only one prefix is stripped, so a doubly prefixed name keeps one of them.
        if (!name.StartsWith(DoNotDeletePrefix, StringComparison.OrdinalIgnoreCase)) return path;
        return Path.Combine(dir, name.Substring(DoNotDeletePrefix.Length));
    }

    /// <summary>The protected sibling of a logical path. Callers should pass the
    /// <em>logical</em> path here.</summary>
    internal static string DoNotDeletePath(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) return path;
        var dir = Path.GetDirectoryName(path) ?? "";
        var name = Path.GetFileName(path);
        // The prefix is always added, so a path that already has it gains a second one.
        return Path.Combine(dir, DoNotDeletePrefix + name);
    }

    /// <summary>Returns the protected copy of <paramref name="path"/> when it exists, otherwise
    /// the path itself. Used by readers (Check, Open, Prepare hash compute) so the protected
    /// copy is preferred if both exist.</summary>
    internal static string Resolve(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) return path;
        // A path that already carries the prefix is returned as it is, whether or not that file
        // exists.
        var dp = IsProtected(path) ? path : DoNotDeletePath(path);
        if (File.Exists(dp)) return dp;
        return path;
    }

    /// <summary>The single canonical UI-text path string for a sidecar. If the path is
    /// protected, returns the logical sibling plus the <c> (DO-NOT-DELETE)</c> marker; if
    /// unprotected, returned unchanged.</summary>
    internal static string DisplayName(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) return path;
        var logical = Logical(path);
        // Example: "C:\p\DO-NOT-DELETE-a.splitpv.json" is shown as "C:\p\a.splitpv.json
        // (DO-NOT-DELETE)".
        return IsProtected(path) ? logical + " (DO-NOT-DELETE)" : logical;
    }

    /// <summary>Protected-aware existence check. Returns true if either the prefixed or plain
    /// copy exists.</summary>
    internal static bool Exists(string path) => File.Exists(Resolve(path));

    /// <summary>True if EITHER the bare working sidecar OR the prefixed
    /// <c>DO-NOT-DELETE-</c> backup exists. Caller passes the <em>logical</em> path; the
    /// prefixed companion is computed internally.</summary>
    internal static bool AnyFormExists(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) return false;
        // Path helpers raise ArgumentException for malformed paths; treat those as missing.
        try { return File.Exists(path) || File.Exists(DoNotDeletePath(path)); }
        catch (ArgumentException) { return false; }
    }

    /// <summary>Most recent LastWriteTimeUtc across the working and protected sidecars.</summary>
    internal static DateTime GetLastWriteTimeUtc(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) return DateTime.MinValue;
        // DateTime.MinValue means neither form exists or neither could be read. A failure on one
        // form does not stop the other from being checked.
        DateTime ts = DateTime.MinValue;
        void Bump(string candidate)
        {
            if (!File.Exists(candidate)) return;
            try
            {
                var info = new FileInfo(candidate);
                if (info.LastWriteTimeUtc > ts) ts = info.LastWriteTimeUtc;
            }
            catch { }
        }
        Bump(path);
        Bump(DoNotDeletePath(path));
        return ts;
    }

    /// <summary>Reads the sidecar through the canonical resolution path, or null when neither
    /// form exists.</summary>
    internal static string? ReadAllText(string path)
    {
        var resolved = Resolve(path);
        // A blank path also yields null instead of throwing.
        if (string.IsNullOrWhiteSpace(resolved) || !File.Exists(resolved)) return null;
        return File.ReadAllText(resolved);
    }

    /// <summary>Write through the canonical sidecar-resolution path. Callers pass the
    /// <em>logical</em> path; this helper writes to the protected companion when it exists,
    /// otherwise writes to the bare path. Never deletes the sibling. Returns the path
    /// written.</summary>
    internal static string WriteAllText(string path, string content)
    {
        var resolved = Resolve(path);
        var dedicated = Path.GetDirectoryName(resolved) ?? "";
        // Missing folders are created first so that a new sidecar can be written into a fresh
        // project folder.
        if (dedicated.Length > 0 && !Directory.Exists(dedicated)) Directory.CreateDirectory(dedicated);
        ClearHidden(resolved);
        File.WriteAllText(resolved, content);
        return resolved;
    }

    /// <summary>Deletes both forms. Catches everything — the caller is already past the
    /// safety predicates and treats deletion as best-effort.</summary>
    internal static void DeleteBoth(string path)
    {
        // Either form may be passed, because both siblings are derived from the logical path.
        var logical = Logical(path);
        // Prefixed companion is dropped FIRST, then the working copy.
        foreach (var candidate in new[] { DoNotDeletePath(logical), logical })
        {
            try
            {
                if (!File.Exists(candidate)) continue;
                // Resetting the attributes clears read-only, which would otherwise make
                // File.Delete fail.
                File.SetAttributes(candidate, FileAttributes.Normal);
                File.Delete(candidate);
            }
            catch { }
        }
    }

    internal static bool MoveBoth(string oldPath, string newPath)
    {
        var oldLogical = Logical(oldPath);
        var newLogical = Logical(newPath);
        var oldProtected = DoNotDeletePath(oldLogical);
        var newProtected = DoNotDeletePath(newLogical);
        var protectedMoved = false;
        try
        {
            var newDir = Path.GetDirectoryName(newLogical) ?? "";
            // The destination folder is created even when the move is then refused.
            if (newDir.Length > 0 && !Directory.Exists(newDir)) Directory.CreateDirectory(newDir);
            // Never overwrite an existing destination.
            if (File.Exists(newProtected) || File.Exists(newLogical)) return false;
            // The protected copy moves first. If the working move then fails, only the protected
            // move has to be undone.
            if (File.Exists(oldProtected))
            {
                File.Move(oldProtected, newProtected);
                protectedMoved = true;
            }
            // If neither old file exists, nothing moves, yet the call still succeeds and writes
            // the mark.
            if (File.Exists(oldLogical)) File.Move(oldLogical, newLogical);
        }
        catch
        {
            // Put the protected copy back so the old pair stays whole.
            if (protectedMoved)
                try { File.Move(newProtected, oldProtected); } catch { }
            return false;
        }
        // Example: moving "a.sheetagent.json" to "b.sheetagent.json" writes
        // "DO-NOT-DELETE-a.sheetagent.json.superseded" holding "SUPERSEDED -> b.sheetagent.json".
        MarkSuperseded(oldPath, Path.GetFileName(newLogical));
        return true;
    }

    internal static bool IsSuperseded(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) return false;
        // The mark always sits beside the protected name, whichever form was passed in.
        var mark = DoNotDeletePath(Logical(path)) + ".superseded";
        try
        {
            var info = new FileInfo(mark);
            if (!info.Exists) return false;
            lock (_markCache)
            {
                // A cached answer is reused only while the length and write time still match, so
                // an edited mark is read again.
                if (_markCache.TryGetValue(mark, out var cached)
                    && cached.Length == info.Length && cached.Ticks == info.LastWriteTimeUtc.Ticks)
                    return cached.Superseded;
            }
            // The check is case-sensitive, so a mark starting with "superseded" does not count.
            var superseded = File.ReadAllText(mark).StartsWith("SUPERSEDED", StringComparison.Ordinal);
            lock (_markCache) _markCache[mark] = (info.Length, info.LastWriteTimeUtc.Ticks, superseded);
            return superseded;
        }
        catch
        {
            // Any I/O failure reads as not superseded.
            return false;
        }
    }

    private static void MarkSuperseded(string oldPath, string newName)
    {
        // Best-effort: the pair has already moved, so a failed mark must not fail the move.
        try
        {
            var tag = "SUPERSEDED -> " + newName;
            var mark = DoNotDeletePath(Logical(oldPath)) + ".superseded";
            // A mark left hidden by an earlier move must lose that flag before it can be
            // rewritten.
            ClearHidden(mark);
            File.WriteAllText(mark, tag);
            File.SetAttributes(mark, File.GetAttributes(mark) | FileAttributes.Hidden);
            // Dropping the cache entry makes the next IsSuperseded call read the new text.
            lock (_markCache) _markCache.Remove(mark);
        }
        catch { }
    }

    private static void ClearHidden(string path)
    {
        // Hidden files cannot be overwritten, so the attribute is dropped before a write.
        try
        {
            if (string.IsNullOrWhiteSpace(path) || !File.Exists(path)) return;
            var attributes = File.GetAttributes(path);
            if ((attributes & FileAttributes.Hidden) != 0)
                File.SetAttributes(path, attributes & ~FileAttributes.Hidden);
        }
        catch { }
    }
}
