using System;
using System.Collections.Generic;
using Xunit;

namespace JalraTix.Tool.Tests
{
    /// <summary>The plug-in's xref baseline store writing to a drawing held by the host stand-in, and reading it back.</summary>
    public class HostStoreTests
    {
        [Fact]
        public void XrefBaselineIsWrittenReadBackAndPrunedInTheDrawing()
        {
            var db = PersistenceTests.NewDrawing();
            using (var tr = db.TransactionManager.StartTransaction())
            {
                XrefBaselineStore.WriteMember(db, tr, "Base", "A|1");
                XrefBaselineStore.WriteMember(db, tr, "Old", "B|2");
                XrefBaselineStore.WriteMember(db, tr, "Base", "A|3");
                tr.Commit();
            }
            using (var tr = db.TransactionManager.StartTransaction())
            {
                Assert.Equal("A|3", XrefBaselineStore.ReadMember(db, tr, "base"));
                Assert.Equal(1, XrefBaselineStore.RemoveMembersNotIn(db, tr, new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "BASE" }));
                Assert.Null(XrefBaselineStore.ReadMember(db, tr, "Old"));
                Assert.Equal(new[] { "Base" }, XrefBaselineStore.EnumerateNames(db, tr));
            }
        }
    }
}
