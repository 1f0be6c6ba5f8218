/*
 * Serves the same tree and data operations for MySQL through the MySql.Data client. Database nodes
 * come from SHOW DATABASES and table nodes from SHOW TABLES. Columns come from the "Columns"
 * schema collection, and key columns from "IndexColumns". Each database node stores its name in
 * DataBaseName. Children are built from their parent's NodeInfor, so table and column nodes keep
 * that name for later schema calls and queries. select and update issue USE for that database
 * before running SQL, because the connection string may name a different default database.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using MySql.Data.MySqlClient;

namespace BuildSQL
{
    class MySqlNet:IDatabase
    {
        #region IDatabase 成员

        /// <summary>
        /// The given node is a server node. SHOW DATABASES returns one row per database, with its
        /// name in column 0.
        /// </summary>
        public void setAllDatabase(TreeNode node)
        {

            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            DataTable Tables = new DataTable();
            // The adapter opens and closes the connection itself.
            MySqlDataAdapter mda = new MySqlDataAdapter("show databases", ni.ConnectionString);
            mda.Fill(Tables);
            node.Nodes.Clear();
            foreach (DataRow r in Tables.Rows)
            {
                //确定结点的信息
                TreeNode tempNode = new TreeNode();
                tempNode.Text = r[0].ToString();
                NodeInfor childInfor = new NodeInfor(ni);
                childInfor.NodeType = "db";
                // DatabaseType "mysql" keeps later calls on this node routed to a MySQL class by
                // PublicCall.getDatabase.
                childInfor.DatabaseType = "mysql";
                // Descendants read this name in setAllColumn, getPrimaryKey, getAllColumn, select
                // and update.
                childInfor.DataBaseName = tempNode.Text;
                tempNode.Tag = childInfor;
                // NodeType doubles as the image key, so database nodes show the "db" icon.
                tempNode.ImageKey = childInfor.NodeType;
                tempNode.SelectedImageKey = tempNode.ImageKey;
                node.Nodes.Add(tempNode);
            }
        }

        /// <summary>
        /// The node is a database node, and its Text is the database name put into SHOW TABLES
        /// FROM.
        /// </summary>
        public void setAllTables(TreeNode node)
        {
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            DataTable Tables = new DataTable();
            MySqlDataAdapter mda = new MySqlDataAdapter("show tables  from "+node.Text, ni.ConnectionString);
            mda.Fill(Tables);
            node.Nodes.Clear();
            foreach (DataRow r in Tables.Rows)
            {
                //确定结点的信息
                TreeNode tempNode = new TreeNode();
                // SHOW TABLES returns the table name in column 0.
                tempNode.Text = r[0].ToString();
                tempNode.ImageKey = "table";
                NodeInfor childInfor = new NodeInfor(ni);
                childInfor.NodeType = "table";
                tempNode.Tag = childInfor;
                tempNode.SelectedImageKey = tempNode.ImageKey;
                node.Nodes.Add(tempNode);
            }
        }

        public void setAllColumn(TreeNode node)
        {
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            MySqlConnection conn = new MySqlConnection(ni.ConnectionString);
            conn.Open();
            // 利用字符串来传递限定的值
            DataTable Tables = conn.GetSchema("Columns", new String[] {null, ni.DataBaseName, node.Text, null });
            // getPrimaryKey opens a second connection of its own while this one is still open.
            List<string> pks=  getPrimaryKey(node, node.Text);
            node.Nodes.Clear();
            foreach (DataRow r in Tables.Rows)
            {
                //确定结点的信息
                TreeNode tempNode = new TreeNode();
                tempNode.Text = r["column_name"].ToString()+"(";
                if (pks.Contains(r["column_name"].ToString()))
                {
                    //主键列的的图标设置
                    tempNode.Text += "PK,";
                    tempNode.ImageKey = "key";
                }
                else
                {
                    tempNode.ImageKey = "column";
                }
                // Text ends as "name(PK,type(size))": column_type already holds the size, as in
                // "int(11)", and the extra parenthesis closes the one opened after the name.
                tempNode.Text = tempNode.Text + r["column_type"]+")";
                NodeInfor childInfor = new NodeInfor(ni);
                childInfor.NodeType = "column";
                tempNode.Tag = childInfor;
                tempNode.SelectedImageKey = tempNode.ImageKey;
                node.Nodes.Add(tempNode);
            }
            conn.Close();
        }

        /// <summary>
        /// The fourth restriction is null, so columns of every index are returned. They are then
        /// filtered to the index MySQL names PRIMARY, compared without regard to case or
        /// surrounding spaces. A table without a primary key yields an empty list.
        /// </summary>
        public List<string> getPrimaryKey(TreeNode node, string tableName)
        {
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            List<string> pks = new List<string>();
            MySqlConnection conn = new MySqlConnection(ni.ConnectionString);
            conn.Open();
            DataTable Tables = conn.GetSchema("IndexColumns", new String[] { null, ni.DataBaseName, tableName, null });
            foreach (DataRow r in Tables.Rows)
            {
                if (r["index_name"].ToString().ToLower().Trim()=="primary")
                    pks.Add(r["column_name"].ToString());
            }
            conn.Close();
            return pks;
        }

        /// <summary>
        /// Returns an empty table that carries only the column layout.
        /// </summary>
        public DataTable getAllColumn(TreeNode node)
        {
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            // The table is qualified with the database name because the connection string may name
            // another default database. Both are quoted, so a name with a space or a reserved word
            // still works.
            MySqlDataAdapter mda = new MySqlDataAdapter("SELECT * From "+MySql.quoteName(ni.DataBaseName)+"."+MySql.quoteName(node.Text) + " WHERE 1 = 0", ni.ConnectionString);
            DataSet ds = new DataSet();
            mda.Fill(ds);
            return ds.Tables[0];
        }

        /// <summary>
        /// The USE command and the adapter share one open connection, so the database chosen by USE
        /// still applies when the query runs.
        /// </summary>
        public DataTable select(TreeNode node, string selectSQL, bool bolAll)
        {
            Base b = new Base();
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            DataSet ds = new DataSet();
            MySqlConnection conn = new MySqlConnection(ni.ConnectionString);
            conn.Open();
            try
            {
                //确定自动使用的数据库
                MySqlCommand cmd = new MySqlCommand("use "+ni.DataBaseName+";",conn);
                cmd.ExecuteNonQuery();
                string tableName = b.getTableNameFromSQL(selectSQL);
                MySqlDataAdapter mda = new MySqlDataAdapter(selectSQL, conn);
                // When bolAll is false, at most 100 rows are kept, starting from record 0.
                if (bolAll)
                    mda.Fill(ds, tableName);
                else
                    mda.Fill(ds, 0, 100, tableName);
                return ds.Tables[0];
            }
            finally
            {
                // A query that fails hands its connection back too.
                conn.Close();
            }
        }


        /// <summary>
        /// On success errInfor is empty. On failure it holds the message and source, joined by a
        /// newline.
        /// </summary>
        public bool isOpen(string connectionString, out string errInfor)
        {
            try
            {
                MySqlConnection conn = new MySqlConnection(connectionString);
                conn.Open();
                conn.Close();
                errInfor = "";
                return true;
            }
            catch (Exception er)
            {
                errInfor = er.Message + "\n" + er.Source;
                return false;
            }
        }


        /// <summary>
        /// Either returns true after the commit or throws. The catch block never lets false reach
        /// the caller.
        /// </summary>
        public bool update(TreeNode node, DataTable dt)
        {
            bool bol;
            Base b = new Base();
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            MySqlConnection conn = new MySqlConnection(ni.ConnectionString);
            conn.Open();
            MySqlTransaction trans = conn.BeginTransaction();
            MySqlCommand command = conn.CreateCommand();
            command.Transaction = trans;
            try
            {
                // The statements are generated before USE runs, so an error there also goes
                // through the rollback path.
                List<string> sqls = b.generateSQL(node, dt, dt.TableName);
                // USE runs inside the transaction before the generated statements so they target
                // this node's database; any exception rolls back all of them, closes the connection
                // and is rethrown.
                command.CommandText = "use " + ni.DataBaseName;
                command.ExecuteNonQuery();
                foreach (string sql in sqls)
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
                bol = true;
                trans.Commit();
            }
            catch (Exception e)
            {
                trans.Rollback();
                bol = false;
                conn.Close();
                throw e;
            }
            conn.Close();
            return bol;
        }

        #endregion
    }
}
