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

        [Fact]
        public void AKeptLicenceAnswerSayingAuthorizedIsStillNotAuthorized()
        {
            string path = LicenseClient.CachePath;
            string before = File.Exists(path) ? File.ReadAllText(path) : null;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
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
            finally { if (before == null) File.Delete(path); else File.WriteAllText(path, before); }
        }
    }
}
