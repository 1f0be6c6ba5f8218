/*
 * Builds and serves a WinForms tree for an OLE DB data source: it lists tables and columns, reads
 * rows and writes changes. Every method reads the connection details from the node's Tag through
 * NodeInfor.toNodeInfor. Each child node gets a NodeInfor built from its parent's and tagged with
 * a NodeType, so later calls on that child reach the same source. setAllColumn calls getPrimaryKey
 * to mark key columns. update runs the statements produced by Base.generateSQL against the same
 * connection string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace BuildSQL
{
    class Access:IDatabase
    {
        #region IDatabase 成员

        /// <summary>
        /// For this source the given node receives the table children itself, so the tree has no
        /// separate database level under it.
        /// </summary>
        public void setAllDatabase(TreeNode node)
        {
            setAllTables(node);
        }

        /// <summary>
        /// 设置指定数据库下面的所有表信息
        /// </summary>
        /// <param name="node"></param>
        public void setAllTables(TreeNode node)
        {
            // Each call opens its own connection and closes it before returning.
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            OleDbConnection conn = new OleDbConnection(ni.ConnectionString);
            conn.Open();
            // 利用Object数据来传递四个限定的值
            DataTable Tables = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new Object[] { null, null, null, "TABLE" });
            // The restriction array is catalog, schema, table name and table type. Type "TABLE"
            // keeps views and system tables out. Clearing first stops a second expansion from
            // adding duplicate children.
            node.Nodes.Clear();
            foreach (DataRow r in Tables.Rows)
            {
                //确定结点的信息
                TreeNode tempNode = new TreeNode();
                // Column 2 of the OLE DB TABLES schema rowset is TABLE_NAME.
                tempNode.Text = r[2].ToString();
                tempNode.ImageKey = "table";
                // Built from the parent's NodeInfor so the connection string carries down;
                // NodeType "table" marks what kind of node this is for later calls.
                NodeInfor childInfor = new NodeInfor(ni);
                childInfor.NodeType = "table";
                tempNode.Tag = childInfor;
                // Using the same key keeps the icon unchanged when the node is selected.
                tempNode.SelectedImageKey = tempNode.ImageKey;
                node.Nodes.Add(tempNode);
            }
            conn.Close();
        }

        /// <summary>
        /// 设置指定表下面所有的列信息
        /// </summary>
        /// <param name="node"></param>
        public void setAllColumn(TreeNode node)
        {
            //判断当前的数据库连接方式，设定不同的连接方式
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            // The node here is a table node, and its Text, the table name, is the third
            // restriction (TABLE_NAME).
            OleDbConnection conn = new OleDbConnection(ni.ConnectionString);
            conn.Open();
            // 利用Object数据来传递四个限定的值
            DataTable Tables = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new Object[] { null, null, node.Text, null });
            //获得主键信息
            List<string> pks = getPrimaryKey(node, node.Text);
            node.Nodes.Clear();
            foreach (DataRow r in Tables.Rows)
            {
                //确定结点的信息
                TreeNode tempNode = new TreeNode();
                // Text is built up as name, "(", an optional "PK," and the type name, then ")".
                // For example a key column ID gives "ID(PK," plus the name Base.GetTypeName
                // returns for its OLE DB type code, plus ")".
                tempNode.Text = r["column_name"].ToString()+"(";
                // An exact, case-sensitive match against the names getPrimaryKey returned.
                if(pks.Contains(r["column_name"].ToString()))
                {
                    //主键列的的图标设置
                    tempNode.Text += "PK,";
                    tempNode.ImageKey = "key";
                }
                else 
                {
                    tempNode.ImageKey = "column";
                }
                //添加列的类型信息
                tempNode.Text = tempNode.Text  + Base.GetTypeName(int.Parse(r["data_type"].ToString())) +")";
                
                NodeInfor childInfor = new NodeInfor(ni);
                childInfor.NodeType = "column";
                tempNode.Tag = childInfor;
                tempNode.SelectedImageKey = tempNode.ImageKey;
                node.Nodes.Add(tempNode);
            }
            conn.Close();
        }

        /// <summary>
        /// 获得指定表下的主键，在解析Excel添加记录的时候判断是否是主键，如果是则自动生成主键值；如果是则不自动生成
        /// </summary>
        /// <param name="node"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public List<string> getPrimaryKey(TreeNode node, string tableName)
        {
            // Only three restrictions are given: catalog, schema and table. Each key column is one
            // row, so a compound key yields several names, and a table without a key yields an
            // empty list.
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            List<string> keys = new List<string>();
            OleDbConnection conn = new OleDbConnection(ni.ConnectionString);
            conn.Open();
            // 利用Object数据来传递四个限定的值
            DataTable pkTable = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Primary_Keys, new Object[] { null, null, tableName });
            foreach (DataRow pkRow in pkTable.Rows)
                keys.Add(pkRow["column_name"].ToString());
            conn.Close();
            return keys;
        }

        /// <summary>
        /// Returns an empty table that carries only the column layout of the node's table.
        /// </summary>
        public DataTable getAllColumn(TreeNode node)
        {
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            Database database = new Database();
            // WHERE 1 = 0 returns no rows, so only the column layout of the table is fetched. The
            // name is bracketed, so a name with a space or a reserved word still works.
            DataTable Tables = database.Select("SELECT * From [" + node.Text + "] WHERE 1 = 0", ni.ConnectionString);
            return Tables;
        }

        /// <summary>
        /// selectSQL runs as given. When bolAll is false, Fill starts at record 0 and keeps at most
        /// 100 rows. The DataSet is new, so Tables[0] is the table just filled, named by
        /// Base.getTableNameFromSQL.
        /// </summary>
        public DataTable select(TreeNode node, string selectSQL, bool bolAll)
        {
            Base b = new Base();
            NodeInfor ni =  NodeInfor.toNodeInfor(node.Tag);
            OleDbDataAdapter ododa = new OleDbDataAdapter(selectSQL, ni.ConnectionString);
            string tableName = b.getTableNameFromSQL(selectSQL);
            DataSet ds = new DataSet();
            if (bolAll)
                ododa.Fill(ds, tableName);
            else
                ododa.Fill(ds, 0, 100, tableName);
            return ds.Tables[0];
        }


        /// <summary>
        /// On success errInfor is empty. On failure it holds the exception message and source,
        /// separated by a newline.
        /// </summary>
        public bool isOpen(string connectionString, out string errInfor)
        {
            try
            {
                OleDbConnection conn = new OleDbConnection(connectionString);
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
            OleDbConnection conn = new OleDbConnection(ni.ConnectionString);
            conn.Open();
            // The transaction is begun before the command is created. The command is then attached
            // to it, because OLE DB rejects commands on a connection with a pending transaction
            // unless they carry that transaction.
            OleDbTransaction trans = conn.BeginTransaction();
            OleDbCommand command = conn.CreateCommand();
            command.Transaction = trans;
            try
            {
                // All generated statements run in one transaction; any exception rolls back every
                // statement and is rethrown to the caller.
                List<string> sqls = b.generateSQL(node,dt, dt.TableName);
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
