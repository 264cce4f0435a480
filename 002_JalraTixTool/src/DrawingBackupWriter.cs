using System;
using System.Collections.Generic;
using System.IO;

namespace JalraTix.Tool
{
    /// <summary>
    /// Pre-modification whole-drawing backup. Snapshots the CURRENT working DWG as-is,
    /// including the active (possibly unsaved) tab, saving it ONLY if needed, so the
    /// snapshot holds exactly what is on screen.
    /// Destination: [backup folder]/[run tag]/&lt;name&gt;.dwg in the dated run folder mode,
    /// otherwise [backup folder]/&lt;dated name&gt;.dwg.
    /// </summary>
    internal static class DrawingBackupWriter
    {
        // How the backup FILE is named. Only DatedRunFolder puts the copy into the run
        // folder; the other modes carry the date in the DWG name. File Saved Date/Created
        // Date stamp the source drawing's own Windows timestamp (falling back to the run
        // date if the timestamp can't be read).
        internal enum BackupNaming
        {
            DatedRunFolder,      // Backup\<run tag>\<name>.dwg — folder group
            RunDateName,         // original stem + YYMMDD: <stem>-YYMMDD.dwg
            FileSavedDateName,   // original stem + File Saved Date: <stem>-SavedYYMMDD.dwg
            NameRunDate,         // YYMMDD + original name: YYMMDD-<stem>.dwg
            FileCreatedDateName, // original stem + File Created Date: <stem>-CreatedYYMMDD.dwg
        }

        /// <summary>The naming mode a stored convention names; an unknown one gives the first mode.</summary>
        internal static BackupNaming ParseNaming(string stored) =>
            Enum.TryParse(stored?.Trim(), true, out BackupNaming naming) ? naming : default;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string BuildBackupFileName(string drawingName, string sheetNo, string controlName, List<string> controls,
            string revision, DateTime stamp, BackupNaming naming, string fileNamingConvention)
        {
            return null;
        }

        /// <summary>Probe that the backup root is writable.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool TryProbeWrite(string backupRoot, out string error)
        {
            error = string.Empty;
            try
            {
                // Creating, writing and deleting a real file proves the root accepts all three
                // before any backup is attempted. A read-only or missing share fails here with the
                // exception message.
                Directory.CreateDirectory(backupRoot);
                string probe = Path.Combine(backupRoot, ".jalratix-backup-probe");
                File.WriteAllText(probe, "probe");
                File.Delete(probe);
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Save a fresh, non-overwriting backup copy of a DWG file already on disk.
        /// Nothing is saved or opened; the file is copied as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool TryBackup(string sourceDwgPath, string backupRoot, string runTag,
            BackupNaming naming, DateTime runTime, out string backupPath, out string error)
        {
            backupPath = string.Empty;
            error = string.Empty;
            // A missing source returns false and touches no folder. The error carries the path
            // itself, or "(empty)" when it is null.
            if (string.IsNullOrWhiteSpace(sourceDwgPath) || !File.Exists(sourceDwgPath))
            {
                error = sourceDwgPath ?? "(empty)";
                return false;
            }
            try
            {
                string runDir = GetRunDirectory(backupRoot, runTag, naming, runTime);
                Directory.CreateDirectory(runDir);
                // The suffix is picked before the copy and the overwrite flag is false. A file
                // that appears in between makes the copy throw, so an existing backup is never
                // replaced.
                string candidate = ApplyCollisionSuffix(Path.Combine(runDir, GetFileName(sourceDwgPath, naming, runTime)));
                File.Copy(sourceDwgPath, candidate, false);
                backupPath = candidate;
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Snapshot the host plus its attached referenced-drawing stack as one set.
        /// The host is saved first only if it is the active document and needs it; each
        /// stack path is copied as it is on disk. A failure is recorded without stopping
        /// the rest.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static BackupResult BackupWithStack(string hostDwgPath, IEnumerable<string> stackPaths,
            string backupRoot, string runTag, BackupNaming naming, DateTime runTime)
        {
            var r = new BackupResult();
            try
            {
                string runDir = GetRunDirectory(backupRoot, runTag, naming, runTime);
                Directory.CreateDirectory(runDir);

                // Each file succeeds or fails on its own. One bad path adds a Failures entry and
                // the loop moves on.
                void CopyOne(string? source, bool saveIfNeeded)
                {
                    if (string.IsNullOrWhiteSpace(source) || !File.Exists(source))
                    {
                        r.Failures.Add((source ?? "(empty)", "File not found"));
                        return;
                    }
                    try
                    {
                        // The name is fixed before the save below. FileSavedDateName therefore
                        // stamps the timestamp the file had before this save.
                        string candidate = ApplyCollisionSuffix(Path.Combine(runDir, GetFileName(source!, naming, runTime)));
                        if (saveIfNeeded)
                        {
                            var doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                            // Both sides are made full paths and compared case-insensitively, so a
                            // relative or differently cased name for the active drawing still
                            // matches. If a path can't be normalised, the raw string is compared.
                            if (doc != null && string.Equals(NormalizeOrSelf(doc.Database.Filename),
                                NormalizeOrSelf(source!), StringComparison.OrdinalIgnoreCase))
                            {
                                SaveBeforeMutation.SaveIfNeeded(doc);
                            }
                            // not active => already on disk; copy as-is, load nothing.
                        }
                        File.Copy(source!, candidate, false);
                        r.Manifest.Add((source!, candidate));
                    }
                    catch (Exception ex)
                    {
                        r.Failures.Add((source ?? "(empty)", ex.Message));
                    }
                }

                // A blank host means the active document. The host is always copied first and is
                // the only file that may be saved.
                CopyOne(string.IsNullOrWhiteSpace(hostDwgPath) ? MdiAccess.ActiveDocumentFilename() : hostDwgPath, true);
                // A null stack backs up the host alone.
                if (stackPaths != null)
                {
                    foreach (var s in stackPaths)
                        CopyOne(s, false);
                }
                // Success needs every copy to land. Manifest still lists the files that did copy.
                r.Success = r.Failures.Count == 0;
            }
            catch (Exception ex)
            {
                // Reached when the run folder itself can't be created, before anything is copied.
                r.Failures.Add((hostDwgPath ?? MdiAccess.ActiveDocumentFilename(), ex.Message));
                r.Success = false;
            }
            return r;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string PreviewDestination(string sourceDwgPath, string backupRoot, string runTag,
            BackupNaming naming, DateTime runTime)
        {
            string runDir = GetRunDirectory(backupRoot, runTag, naming, runTime);
            // The suffix reflects the folder at preview time. A later backup can get a different
            // suffix if files were added in between.
            return ApplyCollisionSuffix(Path.Combine(runDir, GetFileName(sourceDwgPath, naming, runTime)));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetRunDirectory(string backupRoot, string runTag, BackupNaming naming, DateTime runTime)
            => naming == BackupNaming.DatedRunFolder
                ? Path.Combine(backupRoot, runTag)
                : backupRoot;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetFileName(string sourceDwgPath, BackupNaming naming, DateTime runTime)
        {
            string stem = Path.GetFileNameWithoutExtension(sourceDwgPath);
            switch (naming)
            {
                case BackupNaming.DatedRunFolder:
                    // Only this mode keeps the source's own extension. The dated modes always end
                    // in ".dwg".
                    return Path.GetFileName(sourceDwgPath);
                case BackupNaming.RunDateName:
                    return stem + "-" + KeymapHandoff.RunDateTag(runTime) + ".dwg";
                case BackupNaming.NameRunDate:
                    return KeymapHandoff.RunDateTag(runTime) + "-" + stem + ".dwg";
                case BackupNaming.FileSavedDateName:
                case BackupNaming.FileCreatedDateName:
                    DateTime? stamp = naming == BackupNaming.FileSavedDateName
                        ? DrawingProcessPrepService.FileSavedOn(sourceDwgPath)
                        : DrawingProcessPrepService.FileCreatedOn(sourceDwgPath);
                    // An unreadable timestamp falls back to the run date and drops the
                    // Saved/Created word. Stem "Site" gives "Site-Saved<tag>.dwg", or
                    // "Site-<tag>.dwg", the same shape as RunDateName; a clash is left to
                    // ApplyCollisionSuffix.
                    string tag = KeymapHandoff.RunDateTag(stamp ?? runTime);
                    return stem + (stamp == null ? "-" : naming == BackupNaming.FileSavedDateName
                        ? "-Saved" : "-Created") + tag + ".dwg";
                default:
                    return Path.GetFileName(sourceDwgPath);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ApplyCollisionSuffix(string candidate)
        {
            if (!File.Exists(candidate))
                return candidate;
            string dir = Path.GetDirectoryName(candidate) ?? string.Empty;
            string name = Path.GetFileNameWithoutExtension(candidate);
            string ext = Path.GetExtension(candidate) ?? ".dwg";
            // "Site-<tag>.dwg" taken gives "Site-<tag>_2.dwg", then _3 up to _999. Past that, 8
            // hex characters of a new GUID are used without an existence check.
            for (int i = 2; i <= 999; i++)
            {
                string next = Path.Combine(dir, name + "_" + i + ext);
                if (!File.Exists(next))
                    return next;
            }
            return Path.Combine(dir, name + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ext);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static long runTimeTicks() => System.Diagnostics.Stopwatch.GetTimestamp() / (System.Diagnostics.Stopwatch.Frequency / 1000);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string NormalizeOrSelf(string path)
        {
            // GetFullPath throws on malformed paths. The raw string is then used so the comparison
            // can still run.
            try { return Path.GetFullPath(path); }
            catch { return path ?? string.Empty; }
        }

        internal sealed class BackupResult
        {
            /// <summary>
            /// Manifest pairs each copied source with its backup path. Failures pairs a path with
            /// its reason.
            /// </summary>
            public bool Success;
            public List<(string Source, string Backup)> Manifest = new();
            public List<(string Path, string Reason)> Failures = new();
        }
    }
}
