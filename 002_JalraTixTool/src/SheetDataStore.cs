/*
 * Stores the whole sheet list as one JSON string, replaced in full on each write and read back in
 * full.
 */
using System.Collections.Generic;
using System.Text.Json;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

// The drawing's sheet list, kept whole in one global record.
internal static class SheetDataStore
{
    /// <summary>
    /// A null list is stored as an empty JSON array.
    /// </summary>
    public static void ReplaceAll(Database db, Transaction tr, List<SheetData> sheets)
        => RecordWrites.SetString(db, tr, Standards.StorageNamespace + "_SHEET_DATA",
            JsonSerializer.Serialize(sheets ?? new List<SheetData>()));

    public static List<SheetData> ReadAll(Database db, Transaction tr)
    {
        string raw = RecordReads.ReadString(db, tr, Standards.StorageNamespace + "_SHEET_DATA");
        if (string.IsNullOrEmpty(raw)) return new List<SheetData>();

        // Empty text, a JSON null and malformed JSON all yield an empty list; only malformed JSON
        // is logged.
        try
        {
            return JsonSerializer.Deserialize<List<SheetData>>(raw) ?? new List<SheetData>();
        }
        catch (JsonException ex)
        {
            RunDiagnostics.Error($"SheetDataStore.ReadAll: {ex.Message}");
            return new List<SheetData>();
        }
    }
}
