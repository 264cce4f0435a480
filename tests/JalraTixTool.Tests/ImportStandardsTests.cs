using System;
using System.Collections.Generic;
using System.IO;
using JalraTix.Tool.Mcp;
using SheetAgent.License;
using Xunit;

namespace JalraTix.Tool.Tests
{
    /// <summary>JALRATIX_IMPORT_STANDARDS typed at the host stand-in, and the licence status the diagnostics and MCP read.</summary>
    public class ImportStandardsTests
    {
        private sealed class Rows : IProgress<DiagnosticResult>
        {
            public readonly List<DiagnosticResult> All = new List<DiagnosticResult>();
            public void Report(DiagnosticResult value) { lock (All) All.Add(value); }
        }

        private static string Data(string name) => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ImportStandardsTests).Assembly.Location), "..", "..", "..", "data", name));

        private static string RunHost(string home, params string[] typed) => HostStartTests.RunHost(string.Join("\n", typed) + "\nQUIT\n", home);

        /// <summary>Runs <paramref name="test"/> with a HOME of its own for the host, removed afterwards.</summary>
        private static void WithTempHome(Action<string> test)
        {
            string home = Path.Combine(Path.GetTempPath(), "i8-" + Guid.NewGuid().ToString("N"));
            try { test(home); }
            finally { if (Directory.Exists(home)) Directory.Delete(home, true); }
        }

        [Fact]
        public void TheWorkbookIsLoadedAndReportedAndLoadedAgainWhenTheHostStarts() => WithTempHome(home =>
        {
            string book = Data("standards.xlsx");
            Assert.Contains("Company Standards loaded from " + book + ": 2 layers, 2 variables, 1 profiles.", RunHost(home, "JALRATIX_IMPORT_STANDARDS", book));
            // Started again with nothing typed, the plug-in's start loads the recorded workbook before the first prompt.
            string again = RunHost(home);
            Assert.StartsWith("Company Standards: Active (" + book + ")", again.Substring(0, again.IndexOf("Command: ")).Trim());
        });

        [Fact]
        public void AMissingFileIsRefused() => WithTempHome(home =>
        {
            string missing = Data("missing.xlsx");
            string output = RunHost(home, "JALRATIX_IMPORT_STANDARDS", missing);
            Assert.Contains("File not found: " + missing, output);
            Assert.DoesNotContain("Company Standards loaded", output);
        });

        [Fact]
        public void AWorkbookThatFailsToReadLeavesNoProfileOfTheOneBefore()
        {
            string junk = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            File.WriteAllText(junk, "not a workbook");
            try
            {
                Assert.True(UserConfig.LoadFromXlsx(Data("standards.xlsx")));
                Assert.NotEmpty(UserConfig.ProfileNames);
                Assert.False(UserConfig.LoadFromXlsx(junk));
                Assert.Empty(UserConfig.ProfileNames);
            }
            finally { UserConfig.Clear(); File.Delete(junk); }
        }

        [Fact]
        public void AKeptLicenceAnswerSayingAuthorizedIsStillNotAuthorized()
        {
            string path = LicenseClient.CachePath;
            string before = File.Exists(path) ? File.ReadAllText(path) : null;
            string dir = Path.GetDirectoryName(path);
            bool made = !Directory.Exists(dir);
            Directory.CreateDirectory(dir);
            File.WriteAllText(path, "{\"Authorized\":true,\"Status\":\"active\"}");
            try
            {
                var facade = new McpDocumentFacade();
                Assert.False(facade.IsLicensed);
                Assert.Equal((false, "active"), (facade.License.Authorized, facade.License.Status));
                var rows = new Rows();
                SupportDiagnostics.RunAllAsync(rows).Wait();
                Assert.Equal(DiagStatus.Warn, rows.All.Find(r => r.Name == "License").Status);
            }
            finally
            {
                if (before == null) File.Delete(path); else File.WriteAllText(path, before);
                if (made && Directory.GetFileSystemEntries(dir).Length == 0) Directory.Delete(dir);
            }
        }
    }
}
