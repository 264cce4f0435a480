/*
 * Tests the command policies and records on plain values or temporary files: how a cover-viewport
 * answer maps to an action, scan-record round-trips, ledger overwrites, and backup names and
 * folders.
 */
using System.IO;
using Xunit;

namespace JalraTix.Tool.Tests
{
    /// <summary>Rules of the policies and records the commands use, on the paths mended for net48 or filled in here.</summary>
    public class RestPolicyTests
    {
        [Fact]
        public void CoverAnswerRevertsOnOneKeepsOnTwoAndCancelsOtherwise()
        {
            // An answer that names both choices resolves to revert, while null or unknown text
            // cancels.
            Assert.Equal(CoverVpAction.RevertToSheet, CoverVpKeepPolicy.FromAnswer("2 or 1"));
            // A non-Latin answer also maps to Keep.
            Assert.Equal(CoverVpAction.Keep, CoverVpKeepPolicy.FromAnswer("保持"));
            Assert.Equal(CoverVpAction.Cancel, CoverVpKeepPolicy.FromAnswer("x"));
            Assert.Equal(CoverVpAction.Cancel, CoverVpKeepPolicy.FromAnswer(null));
        }

        [Fact]
        public void ScanRecordRoundTripsAndAnAbsentOptionalNumberReadsZero()
        {
            var rec = new SheetAgentCommands.ProfileViewScanRecord { ProfileViewHandle = "2A", IsXRef = true, GraphOriginX = 12.5, ProfileViewStyle = "", DetectionMethod = "" };
            var back = SheetAgentCommands.ProfileViewScanRecord.TryParse(rec.Serialize());
            Assert.Equal((true, 12.5), (back.IsXRef, back.GraphOriginX));
            // Removing the GraphOriginX pair, whose value is serialised as a quoted string, tests
            // an absent optional number.
            string noOrigin = rec.Serialize().Replace("\"GraphOriginX\":\"12.5\",", "");
            Assert.Equal(0.0, SheetAgentCommands.ProfileViewScanRecord.TryParse(noOrigin).GraphOriginX);
            // Unparsable numbers such as Width "x" make TryParse return null instead of throwing.
            Assert.Null(SheetAgentCommands.ProfileViewScanRecord.TryParse(noOrigin.Replace("\"12.5\"", "\"x\"").Replace("\"Width\":\"0\"", "\"Width\":\"x\"")));
        }

        [Fact]
        public void RunLedgerWrittenTwiceKeepsTheLaterReceipt()
        {
            string path = Path.Combine(Path.GetTempPath(), "ledger-" + System.Guid.NewGuid().ToString("N") + ".json");
            try
            {
                Assert.True(PcRunLedgerStore.Write(new PcRunLedger { RunId = "first" }, path));
                // A second write to the same path also succeeds and replaces the first receipt.
                Assert.True(PcRunLedgerStore.Write(new PcRunLedger { RunId = "second" }, path));
                Assert.Equal("second", PcRunLedgerStore.TryRead(path).RunId);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void BackupNamesCarryAShortCaseFreeHashAndFolderTokensIgnoreCase()
        {
            // The folder label is lowercased with spaces and slashes turned into hyphens, followed
            // by six hex digits of hash, the last argument and the fixed suffix.
            string name = PcProjectBackup.FileName("Site A/North", "P1", "1");
            Assert.Matches("^site-a-north\\.[0-9a-f]{6}\\.1\\.sheetagent-backup\\.json$", name);
            // "P1" and "p1" give the same name, so the hashed part ignores case.
            Assert.Equal(name, PcProjectBackup.FileName("Site A/North", "p1", "1"));
            // The %localappdata% token matches case-insensitively and expands to
            // SystemPaths.LocalAppData.
            Assert.StartsWith(SystemPaths.LocalAppData, PcProjectBackup.ResolveFolder("%localappdata%\\Backups", null));
        }
    }
}
