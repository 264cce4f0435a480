/*
 * Saves one sheet election per name as text in a keyed collection, parsing on read and serializing
 * on write.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

// Per-name Support VP sheet elections.
internal static class SupportVpElectionStore
{
    private static readonly NodKeyedCollection Elections =
        new NodKeyedCollection("JALRATIX", "SUP_VP_SHEETS_", Array.Empty<string>());

    internal static SheetElection Read(Database db, Transaction tr, string name)
        => SheetElection.Parse(Elections.Read(db, tr, name));

    /// <summary>
    /// A null election writes an empty string; Remove deletes the name's entry instead.
    /// </summary>
    internal static void Write(Database db, Transaction tr, string name, SheetElection election)
        => Elections.Write(db, tr, name, election?.Serialize() ?? string.Empty);

    internal static void Remove(Database db, Transaction tr, string name)
        => Elections.Remove(db, tr, name);
}
