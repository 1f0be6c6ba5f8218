/*
 * Drives QueryTabPage through its private fields and click handlers by reflection. The page sits
 * in a TabControl on a shown form so it has a window handle. Open sets the page's Tag to a table
 * node from TestDb and sets its keyword list, then its SQL. Click answers any other open form with
 * OK while the handler runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BuildSQL.Tests
{
    /// <summary>
    /// A query tab as Main's 新建查询 opens it on a table, in a shown window, with its message boxes
    /// answered OK.
    /// </summary>
    public class QueryTabTests
    {
        private static QueryTabPage Open(Form form, string table)
        {
            QueryTabPage page = new QueryTabPage();
            page.Tag = TestDb.Open("net", "buildsql_test", table);
            page.keys = new List<string> { "select", "from", "where", "order", "by", "is", "not", "null" };
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            tabs.TabPages.Add(page);
            form.Controls.Add(tabs);
            form.Show();
            page.SQL = "SELECT * FROM " + table + " ORDER BY id";
            return page;
        }

        private static T Field<T>(QueryTabPage page, string name)
        {
            return (T)typeof(QueryTabPage).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
        }

        private static void Click(QueryTabPage page, string handler)
        {
            // A WinForms timer ticks on the UI thread, so it fires only while the invoked handler
            // pumps messages, as a modal dialog does. When no dialog opens, the handler returns
            // before any tick.
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
            answer.Interval = 200;
            answer.Tick += (s, e) =>
            {
                // Setting DialogResult on a modally shown form closes it and returns OK to the
                // handler; the test's own form is skipped.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != page.FindForm()).ToList())
                    f.DialogResult = DialogResult.OK;
            };
            answer.Start();
            typeof(QueryTabPage).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, EventArgs.Empty });
            answer.Stop();
        }

        [Fact]
        public void RetypingAQueryKeepsTheEditorPainting()
        {
            List<Exception> errors = new List<Exception>();
            // With a handler attached, exceptions thrown during message handling go to
            // Application.ThreadException. Recording them catches failures while painting that
            // would not otherwise reach the test.
            ThreadExceptionEventHandler record = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += record;
            using (Form form = new Form())
            {
                QueryTabPage page = Open(form, "users");
                RichTextBox editor = Field<RichTextBox>(page, "rtbSQL");
                MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
                // The key-down and character messages that typing sends, each followed by a repaint.
                Action<int, int> send = (msg, key) =>
                {
                    // WndProc delivers the message to the editor at once, and DoEvents lets the
                    // repaint and any posted work run before the next key.
                    wndProc.Invoke(editor, new object[] { Message.Create(editor.Handle, msg, (IntPtr)key, IntPtr.Zero) });
                    Application.DoEvents();
                };
                foreach (string sql in new[] { "select name,id from users where name is not null order by id", "select name from users where id > 0", "select * from users" })
                {
                    editor.SelectAll();
                    // 0x0102 is WM_CHAR and 0x0100 is WM_KEYDOWN. A backspace character over the
                    // whole selection clears the previous query.
                    send(0x0102, '\b');
                    foreach (char c in sql)
                    {
                        if (c == ' ')
                            send(0x0100, (int)Keys.Space);
                        send(0x0102, c);
                    }
                    send(0x0100, (int)Keys.F5);
                }
                // The last query was typed in lower case, so this expects the editor to have
                // turned select and from into upper case.
                Assert.Equal("SELECT * FROM users", editor.Text);
            }
            Application.ThreadException -= record;
            Assert.Empty(errors);
        }

        [Fact]
        public void DeletedAndAddedRowsAreSavedByEachUpdate()
        {
            TestDb.Execute("DROP TABLE IF EXISTS buildsql_test.letters",
                "CREATE TABLE buildsql_test.letters (id INT PRIMARY KEY, name VARCHAR(20))",
                "INSERT INTO buildsql_test.letters VALUES (1, 'a'), (2, 'b'), (3, 'c')");
            // 添加 and 导出至SQL on a tab where no query has run, as 新建查询 on a database opens it.
            QueryTabPage empty = new QueryTabPage();
            Click(empty, "tsbInsert_Click");
            Click(empty, "tsmExpSQL_Click");
            using (Form form = new Form())
            {
                QueryTabPage page = Open(form, "letters");
                DataGridView grid = Field<DataGridView>(page, "dataGridView");
                grid.ClearSelection();
                // After ORDER BY id, row 1 holds id 2, so delete then update should leave ids 1
                // and 3.
                grid.Rows[1].Selected = true;
                Click(page, "tsbDelete_Click");
                Click(page, "tsbUpdate_Click");
                Assert.Equal("1 a,3 c", TestDb.Scalar("SELECT GROUP_CONCAT(id, ' ', name ORDER BY id) FROM buildsql_test.letters"));

                Click(page, "tsbInsert_Click");
                DataTable dt = (DataTable)grid.DataSource;
                // Insert appended a blank row, index 2 after the deletion, which is filled here.
                // The next two updates check that the insert, and then a later edit, are each
                // saved once.
                dt.Rows[2].ItemArray = new object[] { 9, "nine" };
                Click(page, "tsbUpdate_Click");
                dt.Rows[0]["name"] = "a2";
                Click(page, "tsbUpdate_Click");
                Assert.Equal("1 a2,3 c,9 nine", TestDb.Scalar("SELECT GROUP_CONCAT(id, ' ', name ORDER BY id) FROM buildsql_test.letters"));
            }
        }
    }
}
