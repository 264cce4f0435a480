/*
 * Checks that FilterLogText drops the leading "name: " source, replaces a path, a bare drive and a
 * GUID with "(unresolved reference)", unbrackets the tag and prefixes "Reason: ".
 */
using JalraTix.Tool.Mcp;
using Xunit;

namespace JalraTix.Tool.Tests
{
    /// <summary>The outbound privacy filter on the text a reply carries back.</summary>
    public class OutboundFilterTests
    {
        [Fact]
        public void PathsDrivesGuidsAndALeadingSourceLeaveTheText()
        {
            string text = McpOutboundFilter.FilterLogText(
                @"JalraTix.Tool.Store: saved C:\Jobs\a.dwg [AS-IS] on D: as 01234567-89ab-cdef-0123-456789abcdef");
            Assert.Equal("Reason: saved (unresolved reference) AS-IS on (unresolved reference) as (unresolved reference)", text);
        }
    }
}
