/*
 * Gives the tests one MariaDB server, read from BUILDSQL_DB_* environment variables with local
 * defaults. The first time the class is used, it rebuilds buildsql_test with a two-row users
 * table. Helpers run statements or read one value over a fresh MySqlConnection, build connection
 * nodes in the connections.xml shape, and open tree nodes through Main's own loaders. Parallel
 * tests are turned off because all of them share this database.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using MySql.Data.MySqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BuildSQL.Tests
{
    /// <summary>
    /// The MariaDB that test.sh starts, and the database buildsql_test that the tests fill.
    /// </summary>
    static class TestDb
    {
        public static readonly string Host = Environment.GetEnvironmentVariable("BUILDSQL_DB_HOST") ?? "127.0.0.1";
        public static readonly string User = Environment.GetEnvironmentVariable("BUILDSQL_DB_USER") ?? "buildsql";
        public static readonly string Password = Environment.GetEnvironmentVariable("BUILDSQL_DB_PASSWORD") ?? "buildsql";
        /// <summary>
        /// The string has no Database part, so every statement names buildsql_test itself.
        /// </summary>
        private static readonly string ConnectionString = "Server=" + Host + ";User Id=" + User + ";Password=" + Password + ";";

        /// <summary>
        /// The static constructor runs once, before the first member is used, so each run starts
        /// from a fresh buildsql_test.
        /// </summary>
        static TestDb()
        {
            Execute("DROP DATABASE IF EXISTS buildsql_test",
                "CREATE DATABASE buildsql_test",
                "CREATE TABLE buildsql_test.users (id INT PRIMARY KEY, name VARCHAR(50))",
                "INSERT INTO buildsql_test.users VALUES (1, 'ann'), (2, 'bob')");
        }

        public static void Execute(params string[] sqls)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                // Statements run in order on one connection; one that fails throws, and the rest
                // are skipped.
                foreach (string sql in sqls)
                    new MySqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                return new MySqlCommand(sql, conn).ExecuteScalar();
            }
        }

        /// <summary>
        /// The test user's connections to the server, once the pools have closed their idle ones.
        /// </summary>
        public static long Connections()
        {
            // Clearing the pools closes idle pooled connections, so only connections still held
            // open are counted. The sleep gives the server time to drop them.
            global::MySql.Data.MySqlClient.MySqlConnection.ClearAllPools();
            Thread.Sleep(200);
            // USER() returns user@host, so the part before @ matches the PROCESSLIST USER column.
            return (long)Scalar("SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE USER = SUBSTRING_INDEX(USER(), '@', 1)");
        }

        /// <summary>
        /// A saved connection in the form that connections.xml holds.
        /// </summary>
        public static XmlNode Connection(string dbtype, string driver, string server, string database, string password)
        {
            XmlDocument doc = new XmlDocument();
            // The children follow the order dbtype, driver, server, database, user, password that
            // NewConnection writes, with the password Des-encoded.
            doc.LoadXml("<connections><connection><dbtype>" + dbtype + "</dbtype><driver>" + driver + "</driver><server>"
                + server + "</server><database>" + database + "</database><user>" + User + "</user><password>"
                + Des.Encode(password) + "</password></connection></connections>");
            return doc.DocumentElement.FirstChild;
        }

        public static XmlNode MySqlConnection(string driver, string password = null)
        {
            return Connection("mysql", driver, Host, "", password ?? Password);
        }

        /// <summary>
        /// Opens the tree as Main does, from the root down to the named child at each level.
        /// </summary>
        public static TreeNode Open(string driver, params string[] path)
        {
            TreeNode node = Main.newServerNode(MySqlConnection(driver));
            foreach (string name in path)
            {
                Main.loadChildren(node);
                // Single throws if no child or more than one has the name, so the test fails at
                // the first level that does not match.
                node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == name);
            }
            return node;
        }
    }
}
