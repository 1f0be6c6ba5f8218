using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MiniExcelLibs;
using Xunit;

namespace BuildSQL.Tests
{
    /// <summary>
    /// The export dialog as QueryTabPage opens it, with its message boxes closed as they appear.
    /// Needs a display (test.sh runs the tests under xvfb-run).
    /// </summary>
    public class ExportTests
    {
        private static DataTable Result()
        {
            DataTable dt = new DataTable("users");
            dt.Columns.Add("id", typeof(int));
            dt.Columns.Add("name", typeof(string));
            dt.Rows.Add(1, "O'Neil");
            dt.Rows.Add(2, DBNull.Value);
            return dt;
        }

        /// <summary>
        /// True when the dialog went all the way and closed itself, which it does only on success.
        /// </summary>
        private static bool Export(string expType, string path)
        {
            File.Delete(path);
            Export frm = new Export();
            frm.dt = Result();
            frm.expType = expType;
            frm.Show();
            ((TextBox)typeof(Export).GetField("txtFilePath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm)).Text = path;
            Timer closer = new Timer();
            closer.Interval = 200;
            closer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != frm).ToList())
                    f.Close();
            };
            closer.Start();
            typeof(Export).GetMethod("btnExp_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, EventArgs.Empty });
            closer.Stop();
            return frm.IsDisposed;
        }

        [Fact]
        public void ExcelExportWritesTheHeaderAndTheRows()
        {
            string path = Path.Combine(Path.GetTempPath(), "buildsql-export.xlsx");
            Assert.True(Export("excel", path));
            List<object[]> rows = MiniExcel.Query(path).Cast<IDictionary<string, object>>().Select(r => r.Values.ToArray()).ToList();
            Assert.Equal(new object[] { "id", "name" }, rows[0]);
            Assert.Equal(new object[] { "1", "O'Neil" }, rows[1]);
            Assert.Equal(new object[] { "2", null }, rows[2]);

            // A save that fails ends the hidden Excel as a successful one does.
            int[] running = Process.GetProcessesByName("cat").Select(p => p.Id).ToArray();
            Assert.False(Export("excel", Path.Combine(Path.GetTempPath(), "no-such-folder", "buildsql-export.xlsx")));
            Assert.DoesNotContain(Process.GetProcessesByName("cat"), p => !running.Contains(p.Id));
        }

        [Fact]
        public void SqlExportWritesAnInsertPerRowAndDropsEmptyValues()
        {
            string path = Path.Combine(Path.GetTempPath(), "buildsql-export.txt");
            Assert.True(Export("sql", path));
            Assert.Equal(new[] { "INSERT INTO users(id,name) VALUES ( '1','O''Neil');", "INSERT INTO users(id) VALUES ( '2');" },
                File.ReadAllLines(path));
        }
    }
}
