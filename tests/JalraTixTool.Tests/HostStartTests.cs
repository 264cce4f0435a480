using System.Diagnostics;
using System.IO;
using Xunit;

namespace JalraTix.Tool.Tests
{
    /// <summary>The plug-in started as the README says: loaded by the host stand-in, driven at its Command: prompt.</summary>
    public class HostStartTests
    {
        internal static string RunHost(string typed, string home = null)
        {
            string dir = Path.GetDirectoryName(typeof(HostStartTests).Assembly.Location);
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "CadHost.exe") + "\" \"" + Path.Combine(dir, "JalraTixTool.dll") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // A HOME of its own keeps what the host records (the registry and settings under HOME) to one test.
            if (home != null) psi.EnvironmentVariables["HOME"] = home;
            using (var p = Process.Start(psi))
            {
                p.StandardInput.Write(typed);
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                Assert.True(p.WaitForExit(60000), output);
                Assert.True(p.ExitCode == 0, output);
                return output;
            }
        }

        [Fact]
        public void HostLoadsThePlugInAndAnswersATypedCommand()
        {
            string output = RunHost("NO_SUCH_COMMAND\nQUIT\n");
            Assert.Contains("Command: Unknown command \"NO_SUCH_COMMAND\".", output);
        }
    }
}
