using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace JalraTix.Tool.Tests
{
    /// <summary>The company standards workbook read by UserConfig.LoadFromXlsx (through the ExcelDataReader.DataSet stand-in).</summary>
    public class StandardsWorkbookTests
    {
        [Fact]
        public void EveryTabIsReadAndHeaderRowsAreSkippedByTheParsers()
        {
            string path = Path.Combine(Path.GetTempPath(), "standards-" + System.Guid.NewGuid().ToString("N") + ".xlsx");
            WriteWorkbook(path, ("Layers", new[] { new[] { "Name", "Color" }, new[] { "WALL", "1" }, new[] { "DOOR", "2" }, new[] { "0", "7" } }),
                                ("Variables", new[] { new[] { "Key", "Value" }, new[] { "LTSCALE", "2" } }));
            try
            {
                Assert.True(UserConfig.LoadFromXlsx(path), UserConfig.LoadError);
                Assert.Equal((2, 1), (UserConfig.LayerCount, UserConfig.VariableCount));
            }
            finally { UserConfig.Clear(); File.Delete(path); }
        }

        private static void WriteWorkbook(string path, params (string Name, string[][] Rows)[] sheets)
        {
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                void Put(string name, string xml) { using (var w = new StreamWriter(zip.CreateEntry(name).Open())) w.Write(xml); }
                const string ns = "http://schemas.openxmlformats.org/", rel = ns + "officeDocument/2006/relationships";
                Put("[Content_Types].xml", "<Types xmlns=\"" + ns + "package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                    + string.Concat(sheets.Select((s, i) => "<Override PartName=\"/xl/worksheets/sheet" + (i + 1) + ".xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>")) + "</Types>");
                Put("_rels/.rels", "<Relationships xmlns=\"" + ns + "package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + rel + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Put("xl/workbook.xml", "<workbook xmlns=\"" + ns + "spreadsheetml/2006/main\" xmlns:r=\"" + rel + "\"><sheets>"
                    + string.Concat(sheets.Select((s, i) => "<sheet name=\"" + s.Name + "\" sheetId=\"" + (i + 1) + "\" r:id=\"rId" + (i + 1) + "\"/>")) + "</sheets></workbook>");
                Put("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"" + ns + "package/2006/relationships\">"
                    + string.Concat(sheets.Select((s, i) => "<Relationship Id=\"rId" + (i + 1) + "\" Type=\"" + rel + "/worksheet\" Target=\"worksheets/sheet" + (i + 1) + ".xml\"/>")) + "</Relationships>");
                for (int i = 0; i < sheets.Length; i++)
                    Put("xl/worksheets/sheet" + (i + 1) + ".xml", "<worksheet xmlns=\"" + ns + "spreadsheetml/2006/main\"><sheetData>"
                        + string.Concat(sheets[i].Rows.Select((r, y) => "<row r=\"" + (y + 1) + "\">" + string.Concat(r.Select((c, x) => "<c r=\"" + (char)('A' + x) + (y + 1) + "\" t=\"inlineStr\"><is><t>" + c + "</t></is></c>")) + "</row>"))
                        + "</sheetData></worksheet>");
            }
        }
    }
}
