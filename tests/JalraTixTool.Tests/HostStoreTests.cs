using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

namespace JalraTix.Tool.Tests
{
    /// <summary>The plug-in's xref baseline store writing to a drawing held by the host stand-in, and reading it back.</summary>
    public class HostStoreTests
    {
        private static object Store(string method, params object[] args) =>
            Assembly.Load("JalraTixTool").GetType("JalraTix.Tool.XrefBaselineStore", true)
                .GetMethod(method, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);

        [Fact]
        public void XrefBaselineIsWrittenReadBackAndPrunedInTheDrawing()
        {
            var db = new Database(true, true);
            using (var tr = db.TransactionManager.StartTransaction())
            {
                Store("WriteMember", db, tr, "Base", "A|1");
                Store("WriteMember", db, tr, "Old", "B|2");
                Store("WriteMember", db, tr, "Base", "A|3");
                tr.Commit();
            }
            using (var tr = db.TransactionManager.StartTransaction())
            {
                Assert.Equal("A|3", Store("ReadMember", db, tr, "base"));
                Assert.Equal(1, Store("RemoveMembersNotIn", db, tr, new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "BASE" }));
                Assert.Null(Store("ReadMember", db, tr, "Old"));
                Assert.Equal(new[] { "Base" }, (HashSet<string>)Store("EnumerateNames", db, tr));
            }
        }
    }
}
