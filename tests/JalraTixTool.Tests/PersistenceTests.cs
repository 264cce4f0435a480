/*
 * Checks that project state, per-alignment records, coverage and sheet lists written into a new
 * Database read back as written, and that truncated or unparsable stored text reads back as a
 * default, null or empty value instead of throwing. Each test takes its own drawing from
 * NewDrawing. The first test commits its writes and reads them in a second transaction. The other
 * tests write and read within a single uncommitted transaction.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

namespace JalraTix.Tool.Tests
{
    /// <summary>Project state and stores written to a stand-in drawing and read back from it.</summary>
    public class PersistenceTests
    {
        /// <summary>A drawing of its own for a store test: none of the stores reads the active document.</summary>
        internal static Database NewDrawing() => new Database(true, true);

        [Fact]
        public void ProjectStateRoundTripsThroughTheDrawing()
        {
            Database db = NewDrawing();
            // Committing here and reading in a separate transaction proves the values went into
            // the drawing.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var saved = new NodProjectStateRepository();
                saved.SaveViewportLimits(db, tr, new ViewportLimits(420, 297, 500, 6));
                saved.SaveMvStackedGap(db, tr, 12.5);
                saved.SaveProjectSourcePath(db, tr, @"C:\jobs\site.dwg");
                // Saving true and then false must leave ReadStandardizeApplied returning null, as
                // asserted below.
                saved.SaveStandardizeApplied(db, tr, true);
                saved.SaveStandardizeApplied(db, tr, false);
                // The hard block should come back as exactly one audit entry with action
                // HARD_BLOCK and detail "operation=publish; reason=locked".
                AuditLog.LogHardBlock(db, tr, "publish", "locked");
                tr.Commit();
            }
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var read = new NodProjectStateRepository();
                ViewportLimits limits = read.ReadViewportLimits(db, tr);
                Assert.Equal(new[] { 420, 297, 500, 6 }, new[] { limits.MaxWidthMm, limits.MaxHeightMm, limits.ScaleReference, limits.MvGridMaxSizePerSheet });
                Assert.Equal(12.5, read.ReadMvStackedGap(db, tr, 0));
                // Only the file name "site.dwg" is expected back from the saved full path.
                Assert.Equal("site.dwg", read.ReadProjectIdentity(db, tr).SourceName);
                Assert.Null(read.ReadStandardizeApplied(db, tr));
                AuditEntry logged = Assert.Single(AuditLog.ReadAll(db, tr));
                Assert.Equal(("HARD_BLOCK", "operation=publish; reason=locked"), (logged.Action, logged.Detail));
            }
        }

        [Fact]
        public void PerAlignmentRecordsRoundTripAndAnUnparsableOneFallsBack()
        {
            Database db = NewDrawing();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                PerAlignmentStore.WritePlanVpPaperH(db, tr, "g1", 180.25);
                PerAlignmentStore.StoreAlignmentGuidList(db, tr, new List<string> { "g1", "g2" });
                PerAlignmentStore.WriteProfileScale(db, tr, "g1", "1:abc");
                Assert.Equal(180.25, PerAlignmentStore.ReadPlanVpPaperH(db, tr, "g1", -1));
                // g2 is in the guid list but has no stored paper height, so the -1 default is
                // returned.
                Assert.Equal(-1, PerAlignmentStore.ReadPlanVpPaperH(db, tr, "g2", -1));
                Assert.Equal(new[] { "g1", "g2" }, PerAlignmentStore.ReadAlignmentGuidList(db, tr));
                // The stored "1:abc" has no numeric scale, so the read falls back to the 250
                // default.
                Assert.Equal(250, PerAlignmentStore.ReadProfileScale(db, tr, "g1", 250));

                AlignmentIdentityStore.Record(db, tr, "g1", AlignmentIdentityStore.HostSource, 42);
                // The record name built from 42 should resolve back to the guid g1.
                Assert.Equal("g1", AlignmentIdentityStore.ReadGuidByName(db, tr, KeymapCandidateParser.AlignRecordName(42)));
            }
        }

        [Fact]
        public void CoverageRoundTripsThroughTheHostStateFileAndAMalformedFileReadsAsEmpty()
        {
            Database db = NewDrawing();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // This is written as "{ab-cd}" and read as "AB-CD", so braces must be dropped and
                // case ignored.
                CoverageStore.WriteRaw(db, tr, "{ab-cd}", "[0,120.5]");
                CoverageStore.WriteRaw(db, tr, "ef", "[1]");
                // A whitespace-only write must clear the earlier "[1]", so the read returns null.
                CoverageStore.WriteRaw(db, tr, "ef", " ");
                Assert.Equal("[0,120.5]", CoverageStore.ReadRaw(db, tr, "AB-CD"));
                Assert.Null(CoverageStore.ReadRaw(db, tr, "ef"));

                // Overwriting the host state file record with truncated JSON must make the
                // coverage read return null.
                NodPersistence.WriteString(db, tr, Standards.StorageNamespace, HostStateFileStore.RecordName, "{\"Keymap_Cov_AB_CD\":");
                Assert.Null(CoverageStore.ReadRaw(db, tr, "AB-CD"));
            }
        }

        [Fact]
        public void SheetListRoundTripsAndAMalformedRecordReadsAsNoSheets()
        {
            Database db = NewDrawing();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                SheetDataStore.ReplaceAll(db, tr, new List<SheetData> { new SheetData { SheetNumber = "C-101", Scale = "1:50" } });
                // Scale "1:50" should yield 50.
                Assert.Equal(50, SheetDataStore.ReadAll(db, tr)[0].GetScaleNumber());

                // Truncated JSON under the sheet data record should read back as an empty sheet
                // list.
                RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_SHEET_DATA", "[{\"SheetNumber\":");
                Assert.Empty(SheetDataStore.ReadAll(db, tr));
            }
        }
    }
}
