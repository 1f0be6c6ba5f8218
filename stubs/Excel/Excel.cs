// Stand-in for Excel (Microsoft.Office.Interop.Excel), which this machine lacks: only the members
// that export.cs calls. Values set through Range.Value2 land in the sheet, and Worksheet.SaveAs
// writes them as a real .xlsx through MiniExcel. A child process stands for Excel's own, and Hwnd
// carries its id, which the User32 stand-in hands back to Export.Kill.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using MiniExcelLibs;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private readonly Process process;

        public Application()
        {
            // cat waits on its standard input, so it lives until it is killed or this program ends.
            ProcessStartInfo info = new ProcessStartInfo("cat");
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            process = Process.Start(info);
            Workbooks = new Workbooks();
        }

        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public bool AlertBeforeOverwriting { get; set; }
        public Workbooks Workbooks { get; private set; }
        public int Hwnd { get { return process.Id; } }

        /// <summary>
        /// The body is empty here, unlike Excel, whose Quit closes the application, so the process
        /// started in the constructor keeps running until it is killed.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        /// <summary>
        /// The template argument is ignored and a workbook with one empty sheet is returned.
        /// </summary>
        public Workbook Add(object template)
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        private readonly Worksheet sheet = new Worksheet();

        public Worksheet[] Worksheets
        {
            // Excel counts sheets from 1.
            get { return new Worksheet[] { null, sheet }; }
        }
    }

    public class Worksheet
    {
        internal readonly Dictionary<int, Dictionary<int, object>> rows = new Dictionary<int, Dictionary<int, object>>();

        public Worksheet()
        {
            Name = "Sheet1";
            Cells = new Range(this, 1, 1, 1, 1);
        }

        public string Name { get; set; }
        public Range Cells { get; private set; }

        public Range get_Range(object cell1, object cell2)
        {
            Range first = (Range)cell1, last = (Range)cell2;
            return new Range(this, first.row, first.column, last.row, last.column);
        }

        /// <summary>
        /// Only filename is used. MiniExcel always writes .xlsx whatever fileFormat says, and the
        /// other arguments, such as password, have no effect, unlike Excel.
        /// </summary>
        public void SaveAs(object filename, object fileFormat, object password, object writeResPassword,
            object readOnlyRecommended, object createBackup, object addToMru, object textCodepage,
            object textVisualLayout, object local)
        {
            int lastRow = 0, lastColumn = 0;
            foreach (KeyValuePair<int, Dictionary<int, object>> row in rows)
            {
                lastRow = Math.Max(lastRow, row.Key);
                foreach (int column in row.Value.Keys)
                    lastColumn = Math.Max(lastColumn, column);
            }
            List<Dictionary<string, object>> table = new List<Dictionary<string, object>>();
            for (int r = 1; r <= lastRow; r++)
            {
                Dictionary<string, object> line = new Dictionary<string, object>();
                Dictionary<int, object> cells;
                rows.TryGetValue(r, out cells);
                for (int c = 1; c <= lastColumn; c++)
                {
                    object value = null;
                    if (cells != null)
                        cells.TryGetValue(c, out value);
                    line["C" + c] = value;
                }
                table.Add(line);
            }
            MiniExcel.SaveAs((string)filename, table, false, Name);
        }
    }

    public class Range
    {
        private readonly Worksheet sheet;
        internal readonly int row, column, lastRow, lastColumn;

        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
            this.lastRow = lastRow;
            this.lastColumn = lastColumn;
        }

        public object this[object rowIndex, object columnIndex]
        {
            get
            {
                int r = row + (int)rowIndex - 1, c = column + (int)columnIndex - 1;
                return new Range(sheet, r, c, r, c);
            }
        }

        public object Value2
        {
            set
            {
                // The two-dimensional array fills the range from its top-left cell.
                Array values = (Array)value;
                for (int r = row; r <= lastRow; r++)
                {
                    Dictionary<int, object> cells;
                    if (!sheet.rows.TryGetValue(r, out cells))
                        sheet.rows[r] = cells = new Dictionary<int, object>();
                    for (int c = column; c <= lastColumn; c++)
                        cells[c] = values.GetValue(r - row, c - column);
                }
            }
        }
    }
}
