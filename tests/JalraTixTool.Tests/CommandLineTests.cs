using Xunit;

namespace JalraTix.Tool.Tests
{
    /// <summary>A JALRATIX_ command typed at the host's Command: prompt, found among the plug-in's commands and run.</summary>
    public class CommandLineTests
    {
        [Fact]
        public void TypedJalratixCommandIsFoundAndRuns()
        {
            string output = HostStartTests.RunHost("JALRATIX_HEALTH_CHECK\nQUIT\n");
            Assert.DoesNotContain("Unknown command", output);
            Assert.DoesNotContain("failed", output);
            Assert.Contains("Command: Command: ", output);
        }
    }
}
