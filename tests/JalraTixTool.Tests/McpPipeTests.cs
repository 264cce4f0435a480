/*
 * Exercises the plug-in's named-pipe host end to end, with each test sending one JSON request line
 * through Call and asserting on the single JSON line that comes back. Call points the
 * discovery-folder environment variable at a fresh temp folder and starts a host on a random pipe
 * name, using a new token and an inline scheduler. It then checks the discovery file the host
 * wrote before connecting as a pipe client. The "$TOKEN" placeholder in a request is replaced with
 * the real token, so a request that leaves it out tests refusal.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using JalraTix.Tool.Mcp;
using Xunit;

namespace JalraTix.Tool.Tests
{
    /// <summary>The plug-in's pipe host answering request lines as the MCP server writes them.</summary>
    public class McpPipeTests
    {
        /// <summary>
        /// Starts each posted work item at once on the calling thread and drops the returned task;
        /// isWrite is ignored, so no separate dispatch loop is needed to get a reply.
        /// </summary>
        private sealed class Inline : IMcpScheduler
        {
            public void Post(Func<Task> work, bool isWrite) => work();
        }

        private static JsonElement Call(string line)
        {
            string dir = Path.Combine(Path.GetTempPath(), "mcp-" + Guid.NewGuid().ToString("N"));
            // The old value is kept so the finally block can restore it, and this test's temp
            // folder does not leak into later tests through the process-wide variable.
            string previousDir = Environment.GetEnvironmentVariable(McpDiscoveryFile.DirectoryEnvVar);
            Environment.SetEnvironmentVariable(McpDiscoveryFile.DirectoryEnvVar, dir);
            try
            {
                // A random eight-character suffix keeps each call's pipe distinct from any other
                // host still listening.
                string pipeName = "sa-test-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                string token = McpPipeHost.NewToken();
                using (var host = new McpPipeHost(pipeName, token, new Inline(), new McpToolDispatcher(new McpDocumentFacade())))
                {
                    host.Start(dir, System.Diagnostics.Process.GetCurrentProcess().Id, "1.0.0", "test");
                    // The folder is new, so whatever JSON file is in it was written by Start.
                    var discovery = JsonDocument.Parse(File.ReadAllText(Directory.GetFiles(dir, "*.json")[0])).RootElement;
                    Assert.Equal(pipeName, discovery.GetProperty("pipeName").GetString());
                    Assert.Equal(1, discovery.GetProperty("protocol").GetInt32());
                    using (var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut))
                    {
                        // Waits up to 5000 ms for the host's end of the pipe.
                        pipe.Connect(5000);
                        // The trailing newline ends the request, since the host answers line by
                        // line.
                        var bytes = Encoding.UTF8.GetBytes(line.Replace("$TOKEN", token) + "\n");
                        pipe.Write(bytes, 0, bytes.Length);
                        pipe.Flush();
                        var answer = new StreamReader(pipe, Encoding.UTF8).ReadLine();
                        return JsonDocument.Parse(answer).RootElement;
                    }
                }
            }
            finally { Environment.SetEnvironmentVariable(McpDiscoveryFile.DirectoryEnvVar, previousDir); }
        }

        [Fact]
        public void GetCapabilitiesComesBackFromThePlugInsRecord()
        {
            var r = Call("{\"id\":\"a1\",\"token\":\"$TOKEN\",\"client\":\"test\",\"tool\":\"get_capabilities\",\"args\":{\"section\":\"commands\",\"id\":\"update_sheets\"}}");
            Assert.True(r.GetProperty("ok").GetBoolean(), r.ToString());
            Assert.Equal("a1", r.GetProperty("id").GetString());
            Assert.Equal("SheetAgent", r.GetProperty("result").GetProperty("serverName").GetString());
            Assert.True(r.GetProperty("result").TryGetProperty("projectState", out _), r.ToString());
        }

        [Fact]
        public void LaneAutoIsNoExplicitLaneSoADrawingWithoutSheetAgentSheetsIsRefused()
        {
            // Opens a drawing named Mcp.dwg so list_sheets has one to inspect; it has no
            // SheetAgent sheets, and "auto" does not count as an explicit lane.
            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Add("Mcp.dwg");
            var r = Call("{\"id\":\"c3\",\"token\":\"$TOKEN\",\"tool\":\"list_sheets\",\"args\":{\"lane\":\"auto\"}}");
            Assert.Equal("bad_request", r.GetProperty("error").GetString());
            Assert.Contains("pass an explicit lane", r.GetProperty("message").GetString());
        }

        [Fact]
        public void AWrongTokenIsRefusedAsUnauthorized()
        {
            // The literal "wrong" has no placeholder, so no substitution happens and the token
            // cannot match.
            var r = Call("{\"id\":\"b2\",\"token\":\"wrong\",\"tool\":\"get_capabilities\"}");
            Assert.False(r.GetProperty("ok").GetBoolean());
            Assert.Equal("unauthorized", r.GetProperty("error").GetString());
        }
    }
}
