// Stand-in for ExcelDataReader.DataSet: AsDataSet and its configuration, written from the plug-in's calls.
using System;
using System.Collections.Generic;
using System.Data;

namespace ExcelDataReader
{
    public class ExcelDataSetConfiguration
    {
        /// <summary>Per sheet, how its table is read; null means the defaults.</summary>
        public Func<IExcelDataReader, ExcelDataTableConfiguration> ConfigureDataTable { get; set; }
    }

    public class ExcelDataTableConfiguration
    {
        /// <summary>True: the first row names the columns and is not a data row.</summary>
        public bool UseHeaderRow { get; set; }
    }

    public static class ExcelDataReaderExtensions
    {
        /// <summary>Every sheet of the workbook as a DataTable named after the sheet; empty cells are DBNull.</summary>
        public static DataSet AsDataSet(this IExcelDataReader reader, ExcelDataSetConfiguration configuration = null)
        {
            var ds = new DataSet();
            reader.Reset();
            do
            {
                var tableConfig = configuration?.ConfigureDataTable?.Invoke(reader) ?? new ExcelDataTableConfiguration();
                ds.Tables.Add(ReadSheet(reader, tableConfig.UseHeaderRow));
            }
            while (reader.NextResult());
            reader.Reset();
            return ds;
        }

        private static DataTable ReadSheet(IExcelDataReader reader, bool useHeaderRow)
        {
            var table = new DataTable(reader.Name);
            bool first = true;
            while (reader.Read())
            {
                var cells = new object[reader.FieldCount];
                for (int i = 0; i < cells.Length; i++)
                    cells[i] = reader.GetValue(i) ?? DBNull.Value;
                if (first)
                {
                    AddColumns(table, cells, useHeaderRow);
                    first = false;
                    if (useHeaderRow) continue;
                }
                table.Rows.Add(cells);
            }
            return table;
        }

        private static void AddColumns(DataTable table, object[] header, bool useHeaderRow)
        {
            var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < header.Length; i++)
            {
                string name = useHeaderRow ? Convert.ToString(header[i]) : null;
                if (string.IsNullOrEmpty(name) || used.Contains(name)) name = "Column" + i;
                used.Add(name);
                table.Columns.Add(name, typeof(object));
            }
        }
    }
}
