/*
 * Checks the server tree and the code generators against buildsql_test, most tests running once
 * with the net driver and once with odbc. Nodes come from Main.newServerNode and
 * Main.loadChildren, directly or through TestDb.Open. The generated SQL and entity classes are
 * matched against fragments. Connection counts from TestDb.Connections, taken before and after,
 * show whether selects and column loading hand their connections back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BuildSQL.Tests
{
    public class TreeTests
    {
        [Theory]
        [InlineData("net")]
        [InlineData("odbc")]
        public void RootOpensToDatabasesThenTables(string driver)
        {
            TreeNode root = Main.newServerNode(TestDb.MySqlConnection(driver));
            // The root node is labelled with the server from the saved connection.
            Assert.Equal(TestDb.Host, root.Text);

            Main.loadChildren(root);
            TreeNode db = root.Nodes.Cast<TreeNode>().Single(n => n.Text == "buildsql_test");
            Assert.Equal("db", db.ImageKey);

            Main.loadChildren(db);
            TreeNode users = db.Nodes.Cast<TreeNode>().Single(n => n.Text == "users");
            Assert.Equal("table", NodeInfor.toNodeInfor(users.Tag).NodeType);
        }

        [Theory]
        [InlineData("net")]
        [InlineData("odbc")]
        public void StatementsAndClassesForATable(string driver)
        {
            TreeNode users = TestDb.Open(driver, "buildsql_test", "users");
            OutSQLString sql = new OutSQLString();
            // The generators emit C# string-concatenation source, one clause per line with each
            // column value quoted, here for the users columns id and name.
            Assert.Contains("\"SELECT id,name FROM users WHERE \" +\n\" id='\" + id + \"'\" +\n\" AND name='\" + name + \"'\"", sql.OutSelectSQL(users));
            Assert.Contains("\"INSERT INTO users(\" +\n\" id\" +\n\",name\" +", sql.OutInsertSQL(users));
            Assert.Contains("\"UPDATE users SET \" +\n\" id='\" + id + \"'\" +", sql.OutUpdateSQL(users));
            Assert.Contains("\"DELETE FROM users WHERE \" +\n\" id='\" + id + \"'\"", sql.OutDeleteSQL(users));

            ArrayList columns = new ArrayList();
            foreach (DataColumn column in new PublicCall().getAllColumn(users).Columns)
                columns.Add(column.ColumnName);
            OutClass classes = new OutClass();
            // The class generators receive only the table name and the column names, no types, so
            // both columns come out as String.
            Assert.Contains("public String name\r\n", classes.OutEntityCClass(users.Text, columns));
            string vb = classes.OutEntityVBClass(users.Text, columns);
            Assert.Contains("Public Property name As String", vb);
            Assert.Contains("Public Sub New()\r\n        m_id=\"\"", vb);
            Assert.Contains("public String getname()", classes.OutEntityJavaClass(users.Text, columns));

            // A table name containing a space checks that column loading still works when the name
            // must be quoted in MySQL.
            TestDb.Execute("CREATE TABLE IF NOT EXISTS buildsql_test.`order lines` (id INT PRIMARY KEY)");
            Assert.Equal("id", new PublicCall().getAllColumn(TestDb.Open(driver, "buildsql_test", "order lines")).Columns[0].ColumnName);
        }

        [Theory]
        [InlineData("net")]
        [InlineData("odbc")]
        public void IsOpenTellsAGoodPasswordFromAWrongOne(string driver)
        {
            string errInfor;
            Assert.True(new PublicCall().isOpen(TestDb.MySqlConnection(driver), out errInfor));
            // On success errInfor is empty, not null. With a wrong password it carries the
            // server's Access denied message.
            Assert.Equal("", errInfor);
            Assert.False(new PublicCall().isOpen(TestDb.MySqlConnection(driver, "wrong"), out errInfor));
            Assert.Contains("Access denied", errInfor);
        }

        [Theory]
        [InlineData("net")]
        [InlineData("odbc")]
        public void QueriesHandTheirConnectionsBack(string driver)
        {
            TreeNode users = TestDb.Open(driver, "buildsql_test", "users");
            PublicCall call = new PublicCall();
            long before = TestDb.Connections();
            Assert.Equal(2, call.select(users, "SELECT * FROM users", false).Rows.Count);
            // The failing select must still hand its connection back, which the equal counts
            // before and after check.
            Assert.ThrowsAny<Exception>(() => call.select(users, "SELECT * FROM no_such_table", false));
            Assert.Equal(before, TestDb.Connections());
        }

        [Fact]
        public void ColumnsShowTheirTypeAndMarkThePrimaryKey()
        {
            TreeNode users = TestDb.Open("net", "buildsql_test", "users");
            long before = TestDb.Connections();
            Main.loadChildren(users);
            // Column nodes read name(type), with PK added first for a primary key column, which
            // also gets the key image.
            Assert.Equal(new[] { "id(PK,int(11))", "name(varchar(50))" }, users.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "key", "column" }, users.Nodes.Cast<TreeNode>().Select(n => n.ImageKey));
            Assert.Equal(new List<string> { "id" }, new PublicCall().getPrimaryKey(users, "users"));
            Assert.Equal(before, TestDb.Connections());
        }
    }
}
