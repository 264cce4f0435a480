namespace JalraTix.Tool;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

/// <summary>
/// Per-project backups, named by control.
///
/// Each control's copy of a project file is written into a backup folder under a
/// name that carries a short hash of the project id. The copy also records the
/// folder it was written from, so that another computer reads it against the
/// right place.
/// Runs on the UI thread (called from CommandLine/Form).
/// </summary>
internal static partial class PcProjectBackup
{
    /// <summary>
    /// FileName spells this suffix out again as literal text, and the prune in Write finds copies
    /// by this constant, so the two must change together or older copies stop matching.
    /// </summary>
    internal const string Suffix = ".sheetagent-backup.json";

    /// <summary>Where automatic backups go when the project does not name a folder:
    /// LocalApplicationData\SheetAgent_Backups.  It has to be somewhere the user can
    /// reach, because .bak files written next to the controls file were invisible to
    /// Windows search to the extent that a reinstall looked like a loss.</summary>
    internal const string DefaultFolderName = "SheetAgent_Backups";

    /// <summary>Run-level suppression of restore prompts, set when the user answers No.
    /// Each entry lapses after <see cref="SkipFor"/>.</summary>
    private static readonly Dictionary<string, System.DateTime> _skipUntilUtc =
        new(System.StringComparer.OrdinalIgnoreCase);
    private static readonly System.TimeSpan SkipFor = System.TimeSpan.FromMinutes(10);

    /// <summary>The file name of this control's own backup.  Named from the control,
    /// because a sheets path resolved from a control is otherwise
    /// indistinguishable from the same path spelled out.  Sanitised so it is
    /// always writable.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string FileName(string controlName, string projectId,
                                    string tag = null)
    {
        // Letters and digits are lowercased and everything else becomes '-', e.g. "Site A/North"
        // -> "site-a-north".
        var safe = Safe(controlName);

        // A name that already ends in the project id's hash is not given it again.
        var id = (projectId ?? "").Trim();
        // The empty check is needed because ShortHash("") is "" and every string ends with "".
        // Without it an empty id would count as already carried.
        bool carriesKey = !string.IsNullOrEmpty(id)
            && safe.EndsWith(ShortHash(id), System.StringComparison.Ordinal);

        // Example: control "Site A/North", id "P1", tag "1" gives "site-a-north.<6
        // hex>.1.sheetagent-backup.json". With no tag the ".1" part is left out.
        return (carriesKey ? safe : $"{safe}.{ShortHash(id)}") + $"{(tag == null ? "" : "." + tag)}.sheetagent-backup.json";
    }

    /// <summary>True when the control draws the projects file it lets the user
    /// choose.  Only then do the two describe the same file.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsControlsOwnFile(string jsonPath, ProjectDefinition def)
    {
        var src = def?.SourceProject;
        if (src == null || string.IsNullOrWhiteSpace(src.JsonPath)
            || string.IsNullOrWhiteSpace(jsonPath))
            return false;
        // GetFullPath throws on malformed paths. Any such path counts as "not the same file"
        // rather than failing the caller.
        try
        {
            return string.Equals(
                System.IO.Path.GetFullPath(src.JsonPath),
                System.IO.Path.GetFullPath(jsonPath),
                System.StringComparison.OrdinalIgnoreCase);
        }
        catch { return false; }
    }

    // ── Folders ──────────────────────────────────────────────────────────────
    // Each project backs up into its own folder, a control can say where theirs
    // goes, and the prompt lists every copy that might answer.

    /// <summary>A folder as it should be WRITTEN into the shared file: a folder under
    /// a known root is written with that root as a token (for example
    /// <c>%LocalAppData%\SheetAgent_Backups</c>), so every computer reads it against
    /// its own root.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string PortableFolder(string folder)
    {
        // A blank folder is written as "", which ResolveFolder reads back as the default folder.
        if (string.IsNullOrWhiteSpace(folder)) return "";
        try
        {
            var full = System.IO.Path.GetFullPath(folder);
            // The first root that matches wins, so the order matters. LocalAppData normally lies
            // under USERPROFILE and is listed first so that it keeps its own token.
            var roots = new[] { ("%LocalAppData%", SystemPaths.LocalAppData),
                                ("%UserProfile%", System.Environment.GetEnvironmentVariable("USERPROFILE")),
                                ("%OneDrive%", System.Environment.GetEnvironmentVariable("OneDrive")),
                                ("%Drawing%", DrawingFolder()) };
            foreach (var (token, root) in roots)
            {
                // An unset variable (no OneDrive, no cached drawing) is skipped, not matched as an
                // empty prefix.
                if (string.IsNullOrWhiteSpace(root)) continue;
                var r = System.IO.Path.GetFullPath(root).TrimEnd('\\') + "\\";
                if (full.StartsWith(r, System.StringComparison.OrdinalIgnoreCase))
                    return token + "\\" + full.Substring(r.Length);
            }
            // With no matching root the absolute path is written, and it resolves only where that
            // same path exists.
            return full;
        }
        catch { return folder; }
    }

    /// <summary>Every <paramref name="token"/> in <paramref name="s"/> replaced by <paramref name="value"/>
    /// (null as empty), ignoring case: net48's string.Replace takes no StringComparison. The token is
    /// used as a regex pattern unescaped; the %Name% tokens passed hold no regex metacharacters.</summary>
    internal static string ReplaceToken(string s, string token, string value)
        => System.Text.RegularExpressions.Regex.Replace(s, token, _ => value ?? "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

    /// <summary>The folder %Drawing% stands for: the cached drawing's folder, or "" with none
    /// cached ("." rather than "", since Path.GetDirectoryName("") throws on net48).</summary>
    internal static string DrawingFolder() => System.IO.Path.GetDirectoryName(PathTracer.GetCachedDwgPath() ?? ".");

    /// <summary>A folder as written by PortableFolder, or by a copy too old to have
    /// one. Defaults to LocalApplicationData, where every copy looks first.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string ResolveFolder(string backupFolder, string controlDir)
    {
        // Surrounding quotes are stripped so that a pasted "C:\x" still resolves.
        var f = (backupFolder ?? "").Trim().Trim('"');
        if (string.IsNullOrEmpty(f))
            return System.IO.Path.Combine(
                SystemPaths.LocalAppData, PcProjectBackup.DefaultFolderName);
        // This is the reverse of PortableFolder. Tokens are replaced ignoring case, so
        // "%localappdata%" works too.
        f = ReplaceToken(ReplaceToken(ReplaceToken(ReplaceToken(f, "%LocalAppData%", SystemPaths.LocalAppData),
                     "%UserProfile%",
                     System.Environment.GetEnvironmentVariable("USERPROFILE") ?? ""),
                     "%OneDrive%",
                     System.Environment.GetEnvironmentVariable("OneDrive") ?? ""),
                     "%Drawing%",
                     DrawingFolder());
        // A relative folder is taken against the controls folder, so the same text can name
        // different folders for different controls.
        if (!System.IO.Path.IsPathRooted(f)) f = System.IO.Path.GetFullPath(System.IO.Path.Combine(controlDir ?? "", f));
        else f = System.IO.Path.GetFullPath(f);
        return f;
    }

    /// <summary>The folder a copy recorded when it was written (v2.5.1), or the
    /// controls folder for copies that predate it. Read straight off disk because
    /// the copy itself is the source of any value it carries.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string ReadOwner(string copyPath)
    {
        try
        {
            // A malformed or unreadable copy throws here and falls through to the copy's own
            // folder.
            var p = JsonDocument.Parse(File.ReadAllText(copyPath)).RootElement;
            // The recorded "owner" wins over anything else the copy says.
            if (p.TryGetProperty("owner", out var o) && o.ValueKind == JsonValueKind.String
                && !string.IsNullOrWhiteSpace(o.GetString()))
                return o.GetString();
            // A copy with no owner falls back to the folder of the project file its data source
            // names.
            var src = DataSourceResolver.FindSource(p);
            if (src?.JsonPath != null && !string.IsNullOrWhiteSpace(System.IO.Path.GetDirectoryName(src.JsonPath)))
                return System.IO.Path.GetDirectoryName(src.JsonPath);
        }
        catch { }
        return System.IO.Path.GetDirectoryName(copyPath);
    }

    /// <summary>The name to publish under (v2.5.2): the one this computer's existing
    /// copy already wears no matter where it lives, or a name computed from this
    /// computer's folder for copies being created now.
    /// 
    /// A copy that already existed under one name is the name that has to win:
    /// lexical order cannot tell a Desktop SheetControls from a OneDrive one.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string ChooseFileName(string controlName, string projectId,
                                          string myPortableFolder,
                                          System.Func<string, string> ownerOf)
    {
        // Candidates are tried in the order CandidateNames yields them, and the first one with an
        // acceptable existing copy wins. That order, not lexical order, decides between names.
        foreach (var cand in PcProjectBackup.CandidateNames(controlName, projectId))
        {
            var candName = System.IO.Path.GetFileName(cand);
            foreach (var p in PcProjectBackup.Discover(controlName, projectId))
            {
                if (!string.Equals(System.IO.Path.GetFileName(p), candName,
                                   System.StringComparison.OrdinalIgnoreCase))
                    continue;
                // The owner is compared as text, so it must be in the same written form as
                // myPortableFolder. A directory that ReadOwner falls back to matches only when it
                // is spelled the same way.
                bool sameFolder = string.Equals(
                    ownerOf(p), myPortableFolder, System.StringComparison.OrdinalIgnoreCase);
                if (sameFolder || PcProjectBackup.UndeclaredOwners.Contains(ownerOf(p)))
                    return cand;
            }
        }
        // No copy of this control exists anywhere it is looked, so this name is the
        // first one anything says, and nothing can disagree with it.
        return PcProjectBackup.FileName(controlName, projectId);
    }

    /// <summary>This copy plus the folder it will be read as. Applied at every write,
    /// so a local build never publishes a copy that still says where it was built.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string WithOwner(string json, string myPortableFolder)
    {
        // json must parse to a JSON object, or the indexer throws. An existing "owner" is
        // replaced, not added twice.
        var root = JsonNode.Parse(json);
        root["owner"] = myPortableFolder ?? "";
        return root.ToJsonString(new JsonSerializerOptions { WriteIndented = true });
    }

    /// <summary>Write this control's own backup: into the chosen folder, under a
    /// name nothing else on disk resolves to. (v2.5.0)
    /// 
    /// i.   One copy per folder, not per control. Several controls can share that
    ///      folder and each still gets its own copy.
    /// ii.  The chosen folder is RECORDED in the copy, and everything that READS a
    ///      copy resolves the folder it was saved under. Without this, someone
    ///      else's copy is read against THIS computer's path forms: a Desktop
    ///      folder saved as a literal user path never resolves on another
    ///      computer, and an environment-variable form resolves to a different
    ///      folder on each one.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Write(string jsonPath, ProjectDefinition def, string json)
    {
        try
        {
            // The portable form is worked out first because both the file name choice and the
            // target folder depend on it.
            var myPortableFolder = PortableFolder(
                ProjectLocator.UsePortablePaths(jsonPath));
            var name = PcProjectBackup.ChooseFileName(
                def.ProjectName ?? "control", def.ProjectId ?? "",
                myPortableFolder, PcProjectBackup.ReadOwner);
            // ResolveFolder always returns a rooted path, and Path.Combine drops earlier parts
            // when a later one is rooted, so dir is the resolved folder.
            var dir = System.IO.Path.Combine(
                jsonPath,
                PcProjectBackup.ResolveFolder(myPortableFolder, jsonPath));
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(dir);
            var path = System.IO.Path.Combine(dir, name);
            var stamped = PcProjectBackup.WithOwner(json, myPortableFolder);

            // Prune copies that are no longer any different from the KEPT copy's
            // LATEST revision. Comparing against the base file alone found nothing
            // to remove once a project had a .1, so every later save of the same
            // project wrote a full duplicate. A copy that fails to read back is
            // still removed -- an unrecoverable .sheetagent-backup.json helps nothing.
            try
            {
                // When there is no kept copy, or it cannot be read, keepText stays null and
                // nothing is pruned.
                var keep = PcProjectBackup.BestCandidate(path);
                string keepText = null;
                try { keepText = keep != null ? System.IO.File.ReadAllText(keep) : null; }
                catch { }
                // The else below binds to the inner if, so every copy in the folder except keep
                // goes through the comparison.
                if (keepText != null)
                    foreach (var old in System.IO.Directory.GetFiles(dir, "*" + PcProjectBackup.Suffix))
                        if (string.Equals(old, keep, System.StringComparison.OrdinalIgnoreCase)) continue;
                else
                {
                    try
                    {
                        var oldText = System.IO.File.ReadAllText(old);
                        // A copy is deleted when it matches either the text about to be written or
                        // the kept copy. This includes another control's copy in the same folder
                        // with identical text.
                        if (oldText == stamped || oldText == keepText)
                            System.IO.File.Delete(old);
                    }
                    catch
                    {
                        try { System.IO.File.Delete(old); } catch { }
                    }
                }
            }
            catch { }

            // The write comes after the prune, so a copy at this same path that was deleted above
            // as a duplicate is written again here.
            WdText.WriteOrDiscard(path, stamped, "project backup " + path);
            try { Reminders.Instance.NoteWrite(path); } catch { }
        }
        catch(System.Exception e)
        {
            // Every failure is logged and swallowed, so a backup never aborts the command that
            // triggered it.
            Logger.Error(nameof(PcProjectBackup) + "." + nameof(Write), $"error: {e}");
        }
    }

    // Lowercased so a backup never disagrees with another about which characters
    // are alike: NTFS and OneDrive both ignore case, so "ABC" and "abc" are one
    // name on a computer but never equal elsewhere.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string Safe(string s)
        => new string((s ?? "control").Trim().Select(c => char.IsLetterOrDigit(c) ? char.ToLowerInvariant(c) : '-').ToArray());

    // Two folders with the same name in different places would otherwise give the
    // same file name; a short hash of the project id settles the difference.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string ShortHash(string s)
    {
        // An empty id gives an empty hash, which FileName relies on to leave names unchanged.
        if (string.IsNullOrEmpty(s)) return "";
        // Only the first 3 bytes are used, giving 6 hex characters. The id is lowercased first, so
        // "P1" and "p1" hash alike.
        var h = System.Security.Cryptography.SHA256.Create().ComputeHash(
            System.Text.Encoding.UTF8.GetBytes(s.ToLowerInvariant()));
        return System.BitConverter.ToString(h, 0, 3).Replace("-", "").ToLowerInvariant();
    }
}

/// <summary>The build settings a control carries once it is built off a project
/// published by the Publish tool: one sidecar file per project, read and
/// written only under the drawing lock. Schema version 1.</summary>
internal sealed class PcSharedBuildSettings
{
    /// <summary>
    /// Save forces this to 1 whatever the caller set.
    /// </summary>
    public int SchemaVersion { get; set; } = 1;
    public string IndexNamePattern { get; set; }
    public string IndexSheetName { get; set; }
    public string IndexSheetSuffix { get; set; }
    public string FileNamingConvention { get; set; }
    public string FileNamePattern { get; set; }
    /// <summary>
    /// A new instance starts true. Differs compares this field directly, so any mismatch with a
    /// control counts.
    /// </summary>
    public bool CapitalizeFileNames { get; set; } = true;
    public string BackupFolder { get; set; }
    public string BackupConvention { get; set; }
    public string PublishFolder { get; set; }
    /// <summary>
    /// This may be null. Remember, Siblings and CaptureFrom all treat null as empty.
    /// </summary>
    public List<string> Controls { get; set; }
    public bool PlotVpBorders { get; set; }
    public bool PlotKeymapBorders { get; set; }
    public bool PublishInBackground { get; set; }

    /// <summary>The settings the project definition's control carries; empty settings without a control.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static PcSharedBuildSettings FromDefinition(ProjectDefinition def)
    {
        var pc = def?.ProjectControl;
        if (pc == null) return new PcSharedBuildSettings();
        var s = PcProjectSettings.CaptureFrom(pc);
        s.PlotVpBorders = pc.PlotVpBorders;
        s.PlotKeymapBorders = pc.PlotKeymapBorders;
        s.PublishInBackground = pc.PublishInBackground;
        return s;
    }
}

/// <summary>Read/write of the shared build settings sidecar, plus the remember/diff
/// logic the build path uses. Main-thread only.</summary>
internal static class PcProjectSettings
{
    /// <summary>
    /// The camel-case policy writes names such as "indexNamePattern" into the sidecar.
    /// </summary>
    private static readonly JsonSerializerOptions _opts = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase
    };

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string SidecarPathFor(string dstPath)
        => Common.COM.PreWdUtils.SidecarPathFor(dstPath);

    /// <summary>One locked read -- the call sites that follow an adopt in the same
    /// build pass were each locking the drawing twice for the same file.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static PcSharedBuildSettings Load(string dstPath)
        => Common.COM.PreWdUtils.ReadLocked<PcSharedBuildSettings>(SidecarPathFor(dstPath));

    /// <summary>Returns false when the drawing lock times out; callers treat the
    /// sidecar as best-effort and never fail a build over it.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool Save(string dstPath, PcSharedBuildSettings s)
    {
        // This sets the field on the caller's object, not on a copy.
        s.SchemaVersion = 1;
        return Common.COM.PreWdUtils.WriteLocked(SidecarPathFor(dstPath), s, _opts);
    }

    /// <summary>Captures the control's current (effective) build settings into the
    /// sidecar shape; the Controls list keeps any existing entries this control has
    /// never been built under and always includes this control.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static PcSharedBuildSettings CaptureFrom(ProjectControlDefinition pc)
    {
        // ToList copies the list, so adding this control below never alters pc's own list.
        var controls = pc.SharedBuildSettings?.Controls?.ToList()
                       ?? new List<string>();
        // The check ignores case, so "Ctl" and "ctl" are one control.
        if (!controls.Any(c => string.Equals(c, pc.Name, StringComparison.OrdinalIgnoreCase)))
            controls.Add(pc.Name);
        return new PcSharedBuildSettings
        {
            SchemaVersion = 1,
            IndexNamePattern = pc.IndexNamePattern,
            IndexSheetName = pc.IndexSheetName,
            IndexSheetSuffix = pc.IndexSheetSuffix,
            FileNamingConvention = string.IsNullOrWhiteSpace(pc.FileNamingConvention)
                ? pc.FileNaming.ToString() : pc.FileNamingConvention,
            FileNamePattern = pc.FileNamePattern,
            CapitalizeFileNames = pc.CapitalizeFileNames,
            BackupFolder = pc.BackupFolder,
            BackupConvention = pc.BackupConvention,
            PublishFolder = pc.PublishFolder,
            Controls = controls
        };
    }

    /// <summary>Adds controlName to the sidecar's Controls list; returns false when it
    /// is already present.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool Remember(PcSharedBuildSettings s, string controlName)
    {
        var controls = s.Controls?.ToList() ?? new List<string>();
        // The check ignores case. A new list is assigned rather than the old one being added to.
        if (controls.Any(c => controlName.Equals(c, StringComparison.OrdinalIgnoreCase))) return false;
        controls.Add(controlName);
        s.Controls = controls;
        return true;
    }

    /// <summary>Every control this project is published under, with the one that
    /// opened it before any others.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static List<string> Siblings(PcSharedBuildSettings s, string ownControlName)
    {
        // Blank entries are dropped before ordering.
        var controls = s.Controls?.Where(c => !string.IsNullOrWhiteSpace(c)).ToList()
                       ?? new List<string>();
        var hasOwn = controls.Any(c => string.Equals(c, ownControlName,
            StringComparison.OrdinalIgnoreCase));
        if (!hasOwn && !string.IsNullOrWhiteSpace(ownControlName))
            controls.Add(ownControlName);
        // OrderByDescending on a bool puts the matching name first and is stable. Example:
        // ["B","A","C"] with own "a" gives ["A","B","C"].
        return controls.OrderByDescending(c => string.Equals(c, ownControlName,
            StringComparison.OrdinalIgnoreCase)).ToList();
    }

    // A string field a sibling left blank keeps this control's own value (v2.5.7):
    // blank is how the publisher saves "no change to this", so a sibling publishing
    // blank must not blank off a value this control has.
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string AdoptString(string shared, string own)
    {
        // Example: shared "" and own " x " gives "x". A non-blank shared value is returned
        // untrimmed.
        if (string.IsNullOrWhiteSpace(shared) && !string.IsNullOrWhiteSpace(own))
            return own.Trim();
        return shared;
    }

    /// <summary>True when any shared build setting differs from this control's own --
    /// the condition for offering to adopt. Folder settings compare by the
    /// folder they name; sheet-name/pattern strings compare verbatim.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool Differs(PcSharedBuildSettings s, PcSharedBuildSettings own)
    {
        // A null on either side means there is nothing to compare, so there is no difference.
        if (own == null || s == null) return false;

        // A sibling's backup folder that is only this control's folder moved off this
        // computer is not a difference (v2.6.1): this computer keeps the folder next
        // to its own copy of the project file. A blank sibling folder says nothing.
        string Folder(string shared, string mine)
            => Moved(shared, mine) ? (mine ?? "").Trim() : (shared ?? "").Trim();
        var ownBackup = (own.BackupFolder ?? "").Trim();
        // Unlike the other strings, only the sibling's backup folder must be non-blank. A set
        // sibling folder against a blank own folder counts as a difference.
        var sibBackup = Folder(s.BackupFolder, own.BackupFolder);

        // A string left blank on either side is not a disagreement (v2.5.7 --
        // saying a difference needs something to say about it on both sides).
        var m = !string.IsNullOrWhiteSpace(s.IndexNamePattern)
                    && !string.IsNullOrWhiteSpace(own.IndexNamePattern)
                    && !Same(s.IndexNamePattern, own.IndexNamePattern)
             || !string.IsNullOrWhiteSpace(s.IndexSheetName)
                    && !string.IsNullOrWhiteSpace(own.IndexSheetName)
                    && !Same(s.IndexSheetName, own.IndexSheetName)
             || !string.IsNullOrWhiteSpace(s.IndexSheetSuffix)
                    && !string.IsNullOrWhiteSpace(own.IndexSheetSuffix)
                    && !Same(s.IndexSheetSuffix, own.IndexSheetSuffix)
             || !string.IsNullOrWhiteSpace(s.FileNamingConvention)
                    && !string.IsNullOrWhiteSpace(own.FileNamingConvention)
                    && !Same(s.FileNamingConvention, own.FileNamingConvention)
             || !string.IsNullOrWhiteSpace(s.FileNamePattern)
                    && !string.IsNullOrWhiteSpace(own.FileNamePattern)
                    && !Same(s.FileNamePattern, own.FileNamePattern)
             || !string.IsNullOrWhiteSpace(sibBackup)
                    && !Same(sibBackup, ownBackup)
             || !string.IsNullOrWhiteSpace(s.BackupConvention)
                    && !string.IsNullOrWhiteSpace(own.BackupConvention)
                    && !Same(s.BackupConvention, own.BackupConvention)
             || !string.IsNullOrWhiteSpace(s.PublishFolder)
                    && !string.IsNullOrWhiteSpace(own.PublishFolder)
                    && !Same(s.PublishFolder, own.PublishFolder)
             || (s.CapitalizeFileNames != own.CapitalizeFileNames)
        ;
        // CapitalizeFileNames has no blank state, so it always takes part in the comparison.
        return m;
    }

    // A folder that exists on this computer for this control but not for the
    // sibling -- the same folder moved here.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool Moved(string shared, string own)
        => !Same(shared, own) && SheetAgent.Common.AB.PdfUtils.FolderIsOnThisComputer(own)
           && !SheetAgent.Common.AB.PdfUtils.FolderIsOnThisComputer(shared);

    // Compares what the strings NAME, not how they are spelled -- a controls folder
    // can be named several ways and none of them is "spelled wrong" (v2.5.3).
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool Same(string a, string b) => SheetAgent.Common.AB.PdfUtils.SameFolder(a, b);

    /// <summary>Concrete disagreements between the sidecar and this control's own
    /// settings -- what a dialog about a shared-settings difference says to the
    /// user, in their terms.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string DescribeShared(PcSharedBuildSettings s, ProjectControlDefinition ownControl)
    {
        var own = CaptureFrom(ownControl);
        var parts = new List<string>();
        // These use plain ==, so unlike Differs every spelling difference, blanks included, is
        // listed.
        if (s.IndexNamePattern != own.IndexNamePattern)
            parts.Add($"index sheet name pattern (\"{own.IndexNamePattern}\" -> \"{s.IndexNamePattern}\")");
        if (s.IndexSheetName != own.IndexSheetName)
            parts.Add($"index sheet name (\"{own.IndexSheetName}\" -> \"{s.IndexSheetName}\")");
        if (s.IndexSheetSuffix != own.IndexSheetSuffix)
            parts.Add($"index sheet suffix (\"{own.IndexSheetSuffix}\" -> \"{s.IndexSheetSuffix}\")");
        if (s.FileNamingConvention != own.FileNamingConvention)
            parts.Add($"drawing sheet filename convention (\"{own.FileNamingConvention}\" -> \"{s.FileNamingConvention}\")");
        if (s.FileNamePattern != own.FileNamePattern)
            parts.Add($"drawing sheet filename pattern (\"{own.FileNamePattern}\" -> \"{s.FileNamePattern}\")");
        if (s.CapitalizeFileNames != own.CapitalizeFileNames)
            parts.Add($"capitalize filenames (\"{own.CapitalizeFileNames}\" -> \"{s.CapitalizeFileNames}\")");
        // The backup folder is named without its values.
        if (s.BackupFolder != own.BackupFolder)
            parts.Add("backup folder");
        if (s.BackupConvention != own.BackupConvention)
            parts.Add($"backup convention (\"{own.BackupConvention}\" -> \"{s.BackupConvention}\")");
        // The publish folder uses the same folder and moved-folder rules as Differs.
        if (!SheetAgent.Common.AB.PdfUtils.SameFolder(s.PublishFolder, own.PublishFolder)
            && !Moved(s.PublishFolder, own.PublishFolder))
            parts.Add($"publish folder (\"{own.PublishFolder}\" -> \"{s.PublishFolder}\")");
        // This is "" when nothing differs.
        return string.Join(", ", parts);
    }
}
