/*
 * Fills a SQL Server object tree one level at a time and reads and writes table data, using the
 * NodeInfor in each node's Tag. A server node's children are databases, a database node's children
 * are user tables and views, and a table node's children are columns. Each child gets a copy of
 * its parent's NodeInfor with NodeType changed, so the connection string and database name flow
 * down the tree. Catalog queries go through Database.Select, while primary keys, data reads and
 * updates use OLE DB objects directly. update runs the statements from Base.generateSQL in one
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;

namespace BuildSQL
{
    /// <summary>
    /// Each method reads everything it needs from the node's Tag and opens its own connections, so
    /// the class keeps no state between calls.
    /// </summary>
    class SqlServer : IDatabase
    {
        #region IDatabase 成员

        public void setAllDatabase(TreeNode node)
        {

            NodeInfor nodeInfor = NodeInfor.
                toNodeInfor(node.Tag);
            Database db = new Database();
            // Lists the databases from the server's master catalog, sorted by name, so child nodes
            // appear alphabetically.
            DataTable dt = db.Select(@"SELECT Name FROM Master..SysDatabases ORDER BY Name",
                nodeInfor.ConnectionString);
            // Clearing first means expanding the same node again rebuilds its children instead of
            // adding duplicates.
            node.Nodes.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode tNode = new TreeNode();
                tNode.Text = dr[0].ToString();
                // The copy keeps server, driver and database type. If the string lacks "Initial
                // Catalog=master" in exactly that case, Replace below changes nothing, but the
                // catalog queries for tables and columns still name the database explicitly.
                NodeInfor dbNode = new NodeInfor(nodeInfor);
                // The child connection string is derived by text replacement. For example,
                // "...Initial Catalog=master" becomes "...Initial Catalog=Sales". Only the catalog
                // is replaced, so a user or password holding "master" stays as it was.
                dbNode.ConnectionString =
                    dbNode.ConnectionString.Replace("Initial Catalog=master", "Initial Catalog=" + tNode.Text);
                dbNode.NodeType = "db";
                dbNode.DataBaseName = tNode.Text;
                tNode.Tag = dbNode;
                tNode.ImageKey = "db";
                tNode.SelectedImageKey = tNode.ImageKey;
                node.Nodes.Add(tNode);
            }
        }

        public void setAllTables(TreeNode node)
        {
            NodeInfor nodeInfor = NodeInfor.toNodeInfor(node.Tag);
            Database db = new Database();
            // xtype 'u' marks user tables and 'v' marks views. Ordering by xtype puts all tables
            // before all views, each group sorted by name.
            DataTable dt = db.Select(@"SELECT name,xtype From " + nodeInfor.DataBaseName + ".dbo.sysobjects WHERE xtype = 'u' or xtype='v' ORDER BY xtype,name",
                nodeInfor.ConnectionString);
            node.Nodes.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode tNode = new TreeNode();
                tNode.Text = dr[0].ToString();
                // xtype is a fixed-width char column, so Trim strips its padding before the
                // comparison. Any value other than 'u' is shown as a view.
                tNode.ImageKey = dr["xtype"].ToString().ToLower().Trim()
                    == "u" ? "table" : "view";
                tNode.ToolTipText = dr["xtype"].ToString().ToLower().Trim()
                    == "u" ? "表" : "视图";
                // Views also get NodeType "table", so the column and data code later treats tables
                // and views alike.
                NodeInfor tableNode = new NodeInfor(nodeInfor);
                tableNode.NodeType = "table";
                tNode.Tag = tableNode;
                tNode.SelectedImageKey = tNode.ImageKey;
                node.Nodes.Add(tNode);
            }
        }

        public void setAllColumn(TreeNode node)
        {
            NodeInfor nodeInfor = NodeInfor.toNodeInfor(node.Tag);
            Database db = new Database();
            // Joins each column to its owning object, and to its type by xusertype, filtered on
            // the node's text with single quotes doubled. length is a byte count, so an
            // nvarchar(50) column shows 100.
            string sql = @"SELECT o.name AS table_name, c.name AS column_name,t.name AS data_type ,c.length AS data_length, c.isnullable AS ifisnull  FROM  "
            + nodeInfor.DataBaseName + ".dbo.syscolumns c INNER JOIN " + nodeInfor.DataBaseName + ".dbo.sysobjects o ON o.id = c.id INNER JOIN " + nodeInfor.DataBaseName + ".dbo.systypes t ON t.xusertype = c.xusertype WHERE o.name='"
            + node.Text.Replace("'", "''") + "' ";
            DataTable dt = db.Select(sql, nodeInfor.ConnectionString);
            // Fetched once before the loop, so each column name is checked against a list in
            // memory. List.Contains matches exactly, including case.
            List<string> listKey = getPrimaryKey(node, node.Text);
            node.Nodes.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode tNode = new TreeNode();
                // Builds text such as "Id(PK,int(4))" for a key column or "Name(nvarchar(100))"
                // for any other.
                tNode.Text = dr["column_name"].ToString() + "(";
                if (listKey.Contains(dr["column_name"].ToString()))
                {
                    tNode.Text += "PK,";
                    tNode.ImageKey = "key";
                }
                else
                {
                    tNode.ImageKey = "column";
                }
                tNode.Text += dr["data_type"].ToString()
                    + "(" + dr["data_length"].ToString() + "))";
                NodeInfor columnNode = new NodeInfor(nodeInfor);
                columnNode.NodeType = "column";
                tNode.Tag = columnNode;
                tNode.SelectedImageKey = tNode.ImageKey;
                node.Nodes.Add(tNode);
            }
        }

        /// <summary>
        /// Reads the Primary_Keys schema rowset restricted to the node's database and the given
        /// table, with schema left open. It returns key column names in rowset order. The tableName
        /// argument, not node.Text, decides which table is read.
        /// </summary>
        public List<string> getPrimaryKey(TreeNode node, string tableName)
        {
            NodeInfor nodeInfor = NodeInfor.toNodeInfor(node.Tag);
            List<string> pkList = new List<string>();
            OleDbConnection cn = new OleDbConnection(nodeInfor.ConnectionString);
            cn.Open();
            DataTable dt = cn.GetOleDbSchemaTable(OleDbSchemaGuid.Primary_Keys,//GUID
                                                        new object[] { nodeInfor.DataBaseName, //库名
                                                            null,   //架构名
                                                            tableName  //表名
                                                        });

            //获取所有主键列
            foreach (DataRow dr in dt.Rows)
            {
                pkList.Add(dr["column_name"].ToString());
            }
            cn.Close();
            return pkList;
        }

        /// <summary>
        /// The result has the table's column names and .NET types but no rows. As with every
        /// Database.Select call, an error gives null.
        /// </summary>
        public DataTable getAllColumn(TreeNode node)
        {
            NodeInfor nodeInfor = NodeInfor.toNodeInfor(node.Tag);
            Database db = new Database();
            // WHERE 1 = 0 returns the column layout with no rows. The table name is bracketed, so
            // a name with a space or a reserved word still works.
            DataTable dt = db.Select(@"SELECT * From " + nodeInfor.DataBaseName +
                ".dbo.[" + node.Text.Replace("]", "]]") + "] WHERE 1 = 0",
                nodeInfor.ConnectionString);
            return dt;
        }

        /// <summary>
        /// When bolAll is false, only the first 100 rows from record 0 are filled; otherwise the
        /// whole result is read. The filled table is named from the SQL by
        /// Base.getTableNameFromSQL. update later hands dt.TableName to generateSQL.
        /// </summary>
        public DataTable select(TreeNode node, string selectSQL, bool bolAll)
        {
            NodeInfor nodeInfor = NodeInfor.toNodeInfor(node.Tag);
            Base b = new Base();
            OleDbDataAdapter da = new OleDbDataAdapter(selectSQL,
                nodeInfor.ConnectionString);
            DataSet ds = new DataSet();
            string tableName = b.getTableNameFromSQL(selectSQL);
            if (bolAll)
                da.Fill(ds, tableName);
            else
                da.Fill(ds, 0, 100, tableName);
            return ds.Tables[0];
        }

        /// <summary>
        /// Unlike Database.isOpen, reports the failure through errInfor as the message and source
        /// separated by a newline. errInfor is empty on success.
        /// </summary>
        public bool isOpen(string connectionString, out string errInfor)
        {
            try
            {
                OleDbConnection cn = new OleDbConnection(connectionString);
                cn.Open();
                cn.Close();
                errInfor = "";
                return true;
            }
            catch (Exception e)
            {
                errInfor = e.Message + "\n" + e.Source;
                return false;
            }
        }

        public bool update(TreeNode node, DataTable dt)
        {
            bool isUpdateSucceed;
            Base b = new Base();

            NodeInfor nodeInfor = NodeInfor.toNodeInfor(node.Tag);
            OleDbConnection cn = new OleDbConnection(nodeInfor.ConnectionString);
            cn.Open();
            // Open and BeginTransaction run before the try, so a failure in them reaches the
            // caller with nothing to roll back.
            OleDbTransaction trans = cn.BeginTransaction();
            //得到OLEDB命令
            OleDbCommand cmd = cn.CreateCommand();
            //为命令指定事务
            cmd.Transaction = trans;
            try
            {
                List<string> listSql = b.generateSQL(node, dt, dt.TableName);
                //使用数据库
                cmd.CommandText = "use " + nodeInfor.DataBaseName;
                cmd.ExecuteNonQuery();
                //循环修改SQL并执行
                foreach (string strSql in listSql)
                {
                    cmd.CommandText = strSql;
                    cmd.ExecuteNonQuery();
                }
                // The flag is set before Commit. If Commit throws, the catch resets it and
                // rethrows, so true is returned only after a completed commit.
                isUpdateSucceed = true;
                trans.Commit();
            }
            catch (Exception e)
            {
                // Any exception rolls back every statement already run, closes the connection,
                // then is rethrown to the caller.
                trans.Rollback();
                isUpdateSucceed = false;
                cn.Close();
                throw e;
            }
            cn.Close();
            return isUpdateSucceed;
        }

        #endregion
    }
}
