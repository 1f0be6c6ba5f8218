/*
 * Checks Base's connection strings and table-name parsing without a server, then PublicCall's
 * select-and-update round trip against the MariaDB database buildsql_test. Each database test
 * drops and recreates its own table through TestDb and opens its tree node with the net driver. It
 * then selects with the flag set to true, edits the returned DataTable and calls update. Finally
 * it reads the table back with TestDb.Scalar to see what reached the server.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace BuildSQL.Tests
{
    public class BaseTests
    {
        [Fact]
        public void ConnectionStringsForEveryTypeAndDriver()
        {
            Base b = new Base();
            // The Access case expects the file path as Data Source and the decoded password
            // appended as given, quote included. The password must therefore come back from the
            // Des round trip unchanged.
            Assert.Equal("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\\db\\shop.mdb;Jet OLEDB:Database Password=p'w;",
                b.getConnectionString(TestDb.Connection("access", "", "", "C:\\db\\shop.mdb", "p'w")));
            Assert.Equal("Provider=SQLOLEDB;Data Source=sql1;Initial Catalog=master;User ID=" + TestDb.User + ";Password=pw;",
                b.getConnectionString(TestDb.Connection("sqlserver", "", "sql1", "", "pw")));
            Assert.Equal("Provider=MSDAORA;Data Source=orcl;User ID=" + TestDb.User + ";Password=pw;",
                b.getConnectionString(TestDb.Connection("oracle", "", "orcl", "", "pw")));
            // For mysql the driver field picks the form: odbc gives an ODBC driver string and net
            // a plain server string. The database field is empty here and appears in neither.
            Assert.Equal("Driver={MySQL ODBC 5.1 Driver};Server=db1;User=" + TestDb.User + ";Password=pw;Option=3;",
                b.getConnectionString(TestDb.Connection("mysql", "odbc", "db1", "", "pw")));
            Assert.Equal("Server=db1;User Id=" + TestDb.User + ";Password=pw;",
                b.getConnectionString(TestDb.Connection("mysql", "net", "db1", "", "pw")));
        }

        [Fact]
        public void TableNameIsTheWordAfterFrom()
        {
            Base b = new Base();
            // The name is the word after FROM in any case, with a trailing semicolon or
            // parenthesis dropped and a schema prefix kept. With no FROM the result falls back to
            // table.
            Assert.Equal("shop.users", b.getTableNameFromSQL("select * From shop.users;"));
            Assert.Equal("users", b.getTableNameFromSQL("(SELECT name FROM users)"));
            Assert.Equal("table", b.getTableNameFromSQL("SELECT 1"));
        }

        [Fact]
        public void UpdateWritesAddedModifiedAndDeletedRows()
        {
            TestDb.Execute("DROP TABLE IF EXISTS buildsql_test.items",
                "CREATE TABLE buildsql_test.items (id INT PRIMARY KEY, name VARCHAR(50), made DATETIME)",
                "INSERT INTO buildsql_test.items VALUES (1, 'a', NULL), (2, 'b', NULL), (3, 'c', NULL)");
            TreeNode table = TestDb.Open("net", "buildsql_test", "items");
            PublicCall call = new PublicCall();
            DataTable dt = call.select(table, "SELECT * FROM items ORDER BY id", true);

            // The apostrophe checks that values written by update are quoted or escaped. The
            // DateTime row checks that a date reaches a DATETIME column intact.
            dt.Rows[0]["name"] = "O'Neil";
            dt.Rows[1].Delete();
            dt.Rows.Add(4, "d", new DateTime(2020, 1, 2, 3, 4, 5));
            Assert.True(call.update(table, dt));

            Assert.Equal("O'Neil", TestDb.Scalar("SELECT name FROM buildsql_test.items WHERE id = 1"));
            // MySQL returns COUNT(*) as a long, hence 0L.
            Assert.Equal(0L, TestDb.Scalar("SELECT COUNT(*) FROM buildsql_test.items WHERE id = 2"));
            Assert.Equal("c", TestDb.Scalar("SELECT name FROM buildsql_test.items WHERE id = 3"));
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), TestDb.Scalar("SELECT made FROM buildsql_test.items WHERE id = 4"));
        }

        [Fact]
        public void WithoutPrimaryKeyEveryOriginalValueFindsTheRow()
        {
            TestDb.Execute("DROP TABLE IF EXISTS buildsql_test.notes",
                "CREATE TABLE buildsql_test.notes (title VARCHAR(20), body VARCHAR(20))",
                "INSERT INTO buildsql_test.notes VALUES ('x', NULL), ('x', 'kept')");
            TreeNode table = TestDb.Open("net", "buildsql_test", "notes");
            PublicCall call = new PublicCall();
            DataTable dt = call.select(table, "SELECT * FROM notes ORDER BY body", true);

            // Both rows share title x, so only the NULL body tells them apart. The second check
            // shows the other row kept its title.
            dt.Rows[0]["title"] = "y";
            Assert.True(call.update(table, dt));

            Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM buildsql_test.notes WHERE title = 'y' AND body IS NULL"));
            Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM buildsql_test.notes WHERE title = 'x' AND body = 'kept'"));
        }

        [Fact]
        public void AFailingStatementRollsBackTheWholeUpdate()
        {
            TestDb.Execute("DROP TABLE IF EXISTS buildsql_test.pairs",
                "CREATE TABLE buildsql_test.pairs (id INT PRIMARY KEY, name VARCHAR(50))");
            TreeNode table = TestDb.Open("net", "buildsql_test", "pairs");
            PublicCall call = new PublicCall();
            DataTable dt = call.select(table, "SELECT * FROM pairs", true);

            dt.Rows.Add(1, "first");
            // The second row repeats key 1, so its insert fails. The empty table afterwards shows
            // that the first insert was undone as well.
            dt.Rows.Add(1, "same key");
            Assert.ThrowsAny<Exception>(() => call.update(table, dt));

            Assert.Equal(0L, TestDb.Scalar("SELECT COUNT(*) FROM buildsql_test.pairs"));
        }
    }
}
