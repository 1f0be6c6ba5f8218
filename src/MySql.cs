/*
 * Implements IDatabase for MySQL over ODBC and fills a TreeView one level at a time: connection
 * node to databases, database to tables, table to columns. Each level reads its connection string
 * and database name from the parent node's Tag through NodeInfor. It then builds a NodeInfor from
 * that parent for every child, so later levels depend on earlier ones having set these values.
 * Identifiers placed into SQL go through quoteName. Query and update first switch to the database
 * with a USE statement on the same connection.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Collections.Generic;

namespace BuildSQL
{
    class MySql : IDatabase
    {

        /// <summary>
        /// 为标识符加上反引号
        /// </summary>
        /// <param name="name">标识符</param>
        internal static string quoteName(string name)
        {
            // Doubles any backtick inside the name and wraps it in backticks, so a`b becomes
            // `a``b` and null becomes an empty quoted name.
            return "`" + (name ?? "").Replace("`", "``") + "`";
        }

        /// <summary>
        /// 根据数据库连接节点获取所有的数据库 
        /// </summary>
        /// <param name="node">数据库连接节点</param> 
        public void setAllDatabase(TreeNode node)
        {
            NodeInfor nodeInfor = NodeInfor.toNodeInfor(node.Tag);

            DataTable dt = new DataTable();
            // Each result row's first column holds one database name.
            OdbcDataAdapter oda = new OdbcDataAdapter("show databases", nodeInfor.ConnectionString);
            oda.Fill(dt);
            // Cleared only after Fill succeeds. Re-expanding a node therefore replaces its
            // children instead of duplicating them, and a failed query leaves the old children in
            // place.
            node.Nodes.Clear();
            foreach (DataRow row in dt.Rows)
            {
                TreeNode tn = new TreeNode();
                tn.Text = row[0].ToString();
                NodeInfor nodeInforTmp = new NodeInfor(nodeInfor);
                nodeInforTmp.NodeType = "db";
                nodeInforTmp.DatabaseType = "mysql";
                // Later levels take the database name from here, for the GetSchema restrictions
                // and the USE statements.
                nodeInforTmp.DataBaseName = tn.Text;
                tn.Tag = nodeInforTmp;
                tn.ImageKey = nodeInforTmp.NodeType;
                tn.SelectedImageKey = tn.ImageKey;

                node.Nodes.Add(tn);
            }
        }

        /// <summary>
        /// 根据数据库节点获取所有表的节点集合
        /// </summary>
        /// <param name="node">数据库节点</param> 
        public void setAllTables(TreeNode node)
        {
            NodeInfor nodeInfor = NodeInfor.toNodeInfor(node.Tag);
            DataTable dt = new DataTable();
            // The database node's own text is the database name, as set by setAllDatabase.
            OdbcDataAdapter oda = new OdbcDataAdapter("show tables  from " + quoteName(node.Text), nodeInfor.ConnectionString);
            oda.Fill(dt);
            node.Nodes.Clear();
            foreach (DataRow row in dt.Rows)
            {
                TreeNode tn = new TreeNode();
                tn.Text = row[0].ToString();
                tn.ImageKey = "table";

                NodeInfor nodeInforTemp = new NodeInfor(nodeInfor);
                nodeInforTemp.NodeType = "table";

                tn.Tag = nodeInforTemp;
                tn.SelectedImageKey = tn.ImageKey;
                node.Nodes.Add(tn);
            }
        }


        /// <summary>
        /// 根据数据表节点获取所有列的节点集合
        /// </summary>
        /// <param name="node">数据表节点</param> 
        public void setAllColumn(TreeNode node)
        {
            NodeInfor nodeInfor = NodeInfor.toNodeInfor(node.Tag);
            OdbcConnection conn = new OdbcConnection(nodeInfor.ConnectionString);
            conn.Open();

            // ODBC schema restrictions are ordered catalog, schema, table, column. Here the
            // catalog is the database, the table is this node's text, and schema and column are
            // left open.
            string[] restrictions = { nodeInfor.DataBaseName, null, node.Text, null };
            DataTable tblColumns = conn.GetSchema("Columns", restrictions);
            // getPrimaryKey opens a second connection while this one is still open.
            List<string> listPrimaryKey = getPrimaryKey(node, node.Text);

            node.Nodes.Clear();

            foreach (DataRow dr in tblColumns.Rows)
            {
                TreeNode tn = new TreeNode();
                tn.Text = dr["column_name"].ToString() + "(";

                if (listPrimaryKey.Contains(dr["column_name"].ToString()))
                {
                    tn.Text += "PK,";
                    tn.ImageKey = "key";
                }
                else
                {
                    tn.ImageKey = "column";
                }
                // Builds labels such as id(PK,int(10)) for a key column and name(varchar(50)) for
                // any other column.
                tn.Text += dr["type_name"].ToString() + "(" + dr["column_size"].ToString() + "))"; ;

                NodeInfor nodeInforTemp = new NodeInfor(nodeInfor);
                nodeInforTemp.NodeType = "column";

                tn.Tag = nodeInforTemp;
                tn.SelectedImageKey = tn.ImageKey;
                node.Nodes.Add(tn);
            }
            conn.Close();
        }

        public List<string> getPrimaryKey(TreeNode node, string tableName)
        {
            NodeInfor nodeInfor = NodeInfor.toNodeInfor(node.Tag);
            List<string> lstPrimaryKey = new List<string>();
            OdbcConnection conn = new OdbcConnection(nodeInfor.ConnectionString);
            conn.Open();
            string[] restrictions = { nodeInfor.DataBaseName, null, tableName, null };
            DataTable schemaIndexes = conn.GetSchema("Indexes", restrictions);
            foreach (DataRow row in schemaIndexes.Rows)
            {
                // Rows of the index named PRIMARY, compared case-insensitively after trimming,
                // give the key columns. A composite key adds one entry per column, and a table
                // without a primary key yields an empty list.
                if (row["index_name"].ToString().ToLower().Trim() == "primary") lstPrimaryKey.Add(row["column_name"].ToString());
            }
            conn.Close();
            return lstPrimaryKey;
        }


        /// <summary>
        /// 根据表节点获取一个表结构数据集  为了获得主键信息建议使用这个方法
        /// </summary>
        /// <param name="node">表节点节点</param> 
        public DataTable getAllColumn(TreeNode node)
        {
            NodeInfor nodeInfor = NodeInfor.toNodeInfor(node.Tag);

            // WHERE 1 = 0 returns no rows, so Fill creates a table that carries only the column
            // layout.
            OdbcDataAdapter oda = new OdbcDataAdapter("SELECT * From " + quoteName(nodeInfor.DataBaseName) + "." + quoteName(node.Text) + " WHERE 1 = 0", nodeInfor.ConnectionString);
            DataSet ds = new DataSet();
            oda.Fill(ds);
            return ds.Tables[0];
        }



        /// <summary>
        /// 根据SQL语句执行查询
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="selectSQL">select</param>
        /// <param name="bolAll">是否返回所有行</param> 
        public DataTable select(TreeNode node, string selectSQL, bool bolAll)
        {
            Base baseObj = new Base();

            NodeInfor nodeInfor = NodeInfor.toNodeInfor(node.Tag);

            DataSet ds = new DataSet();
            OdbcConnection conn = new OdbcConnection(nodeInfor.ConnectionString);
            conn.Open();
            try
            {
                //选择数据库
                OdbcCommand cmd = new OdbcCommand("use " + quoteName(nodeInfor.DataBaseName) + ";", conn);
                cmd.ExecuteNonQuery();
                // The result table gets the name Base.getTableNameFromSQL returns for the query
                // text.
                string tableName = baseObj.getTableNameFromSQL(selectSQL);
                OdbcDataAdapter oda = new OdbcDataAdapter(selectSQL, conn);
                if (bolAll) oda.Fill(ds, tableName);
                else oda.Fill(ds, 0, 100, tableName);
                return ds.Tables[0];
            }
            finally
            {
                // Runs on both return and exception, so the connection is closed either way.
                conn.Close();
            }
        }



        /// <summary>
        /// 判断是否能够链接到指定的数据库
        /// </summary>
        /// <param name="connectionString">数据库链接字符串</param>
        /// <param name="errInfor">异常信息</param> 
        public bool isOpen(string connectionString, out string errInfor)
        {
            try
            {
                OdbcConnection conn = new OdbcConnection(connectionString);
                conn.Open();
                conn.Close();
                errInfor = "";
                return true;
            }
            catch (Exception e)
            {
                // The exception's message and source are joined by a line break for display.
                errInfor = e.Message + "\n" + e.Source;
                return false;
            }
        }


        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="node">表节点</param>
        /// <param name="dt">数据</param>
        public bool update(TreeNode node, DataTable dt)
        {
            bool flag;

            Base baseObj = new Base();
            NodeInfor nodeInfor = NodeInfor.toNodeInfor(node.Tag);

            OdbcConnection conn = new OdbcConnection(nodeInfor.ConnectionString);
            conn.Open();
            OdbcTransaction tran = conn.BeginTransaction();
            OdbcCommand cmd = conn.CreateCommand();
            cmd.Transaction = tran;
            try
            {
                // Statements built by Base.generateSQL from node and dt run after the USE
                // statement inside one transaction, so either all of them take effect or none do.
                List<string> sqls = baseObj.generateSQL(node, dt, dt.TableName);

                cmd.CommandText = "use " + quoteName(nodeInfor.DataBaseName);
                cmd.ExecuteNonQuery();

                foreach (string sql in sqls)
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
                flag = true;
                tran.Commit();
            }
            catch (Exception e)
            {
                // Undoes every statement already run, then closes the connection and rethrows, so
                // callers see the exception rather than a false result.
                tran.Rollback();
                flag = false;
                conn.Close();
                throw e;
            }
            conn.Close();
            return flag;
        }
    }
}
