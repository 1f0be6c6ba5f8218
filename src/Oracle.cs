/*
 * Serves the tree and data operations for Oracle over OLE DB, reading the data dictionary views.
 * Each user in all_users appears as a database node whose DataBaseName holds that owner. Table and
 * view nodes come from all_tables and all_views. Columns come from all_tab_columns, and key
 * columns from all_constraints joined with all_cons_columns. Because child NodeInfors are built
 * from their parent's, the owner reaches table and column nodes. It qualifies getAllColumn's query
 * and scopes the dictionary lookups. Most queries go through Database.Select. getPrimaryKey uses a
 * parameterized OleDbDataAdapter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace BuildSQL
{
    class Oracle:IDatabase
    {
        #region IDatabase 成员

        public void setAllDatabase(TreeNode node)
        {
            // Each row of all_users becomes a "db" node whose Text and DataBaseName are the user
            // name, which later calls treat as the owner of the tables.
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            Database database = new Database();
            DataTable Tables = database.Select("SELECT username FROM all_users ORDER BY username", ni.ConnectionString);
            // A null result leaves the node's existing children untouched instead of clearing
            // them.
            if (Tables == null)
                return;
            node.Nodes.Clear();
            foreach (DataRow r in Tables.Rows)
            {
                //确定结点的信息
                TreeNode tempNode = new TreeNode();
                tempNode.Text = r[0].ToString();
                NodeInfor childInfor = new NodeInfor(ni);
                childInfor.NodeType = "db";
                childInfor.DataBaseName = tempNode.Text;
                tempNode.Tag = childInfor;
                tempNode.ImageKey = "db";
                tempNode.SelectedImageKey = tempNode.ImageKey;
                node.Nodes.Add(tempNode);
            }
        }

        /// <summary>
        /// 设置指定数据库下面的所有表信息
        /// </summary>
        /// <param name="node"></param>
        public void setAllTables(TreeNode node)
        {
            // The node is an owner node, and its Text is the owner name.
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            Database database = new Database();
            // table和视图同时显示
            string owner = node.Text.Replace("'", "''");
            // Single quotes in the owner are doubled so the name stays inside the literal, for
            // example O'K becomes O''K. The otype column holds 'table' or 'view'. Sorting by otype
            // puts all tables before all views, each group ordered by name.
            string oracleSQL = "SELECT table_name as oname,'table' as otype FROM all_tables where owner='" + owner +
                "' UNION SELECT view_name as oname,'view' as otype FROM All_Views  where owner='" + owner + "' order by otype,oname";
            DataTable Tables = database.Select(oracleSQL, ni.ConnectionString);
            node.Nodes.Clear();
            foreach (DataRow r in Tables.Rows)
            {
                //确定结点的信息
                TreeNode tempNode = new TreeNode();
                // Column 0 is the object name and column 1 is 'table' or 'view'.
                tempNode.Text = r[0].ToString();
                //设置类型
                tempNode.ImageKey = r[1].ToString();
                NodeInfor childInfor = new NodeInfor(ni);
                // Views also get NodeType "table", so column listing, select and update handle
                // them like tables; only the icon differs.
                childInfor.NodeType = "table";
                tempNode.Tag = childInfor;
                tempNode.SelectedImageKey = tempNode.ImageKey;
                node.Nodes.Add(tempNode);
            }
        }

        /// <summary>
        /// 设置指定表下面所有的列信息
        /// </summary>
        /// <param name="node"></param>
        public void setAllColumn(TreeNode node)
        {
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            Database database = new Database();
            // Owner and table name are upper-cased to match how the dictionary stores unquoted
            // names, and their quotes are doubled as in setAllTables.
            string oracleSQL = "SELECT column_name,data_type,data_length FROM all_tab_columns" +
                " WHERE owner='" + ni.DataBaseName.ToUpper().Replace("'", "''") + "' AND " +
                "table_name='" + node.Text.ToUpper().Replace("'", "''") + "'";
            DataTable Tables = database.Select(oracleSQL, ni.ConnectionString);

            //获得主键信息
            List<string> pks = getPrimaryKey(node, node.Text);
            
            node.Nodes.Clear();
            foreach (DataRow r in Tables.Rows)
            {
                //确定结点的信息
                TreeNode tempNode = new TreeNode();
                tempNode.Text = r["column_name"].ToString()+"(";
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
                tempNode.Text = tempNode.Text +r["data_type"].ToString()+"("+r["data_length"].ToString()+"))";
                
                NodeInfor childInfor = new NodeInfor(ni);
                childInfor.NodeType = "column";
                tempNode.Tag = childInfor;
                tempNode.SelectedImageKey = tempNode.ImageKey;
                node.Nodes.Add(tempNode);
            }
        }

        /// <summary>
        /// 获得指定表下的主键，在解析Excel添加记录的时候判断是否是主键，如果是则自动生成主键值；如果是则不自动生成
        /// </summary>
        /// <param name="node"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public List<string> getPrimaryKey(TreeNode node, string tableName)
        {
            // A schema prefix is removed first. For "HR.EMP", IndexOf gives 2, which becomes 3,
            // and Substring(3, 6 - 3) leaves "EMP". Only the first dot counts.
            List<string> ps = new List<string>();
            //去掉 CAMPUS_STD.
            int index = tableName.IndexOf(".");
            if (index >= 0)
            {
                index++;
                tableName = tableName.Substring(index, tableName.Length - index);
            }
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
           
            // The keys are read for the table of the owner held in DataBaseName, which need not be
            // the connected user; constraint type 'P' marks a primary key.
            string oracleSQL = "SELECT column_name FROM all_cons_columns WHERE owner=? AND table_name=? " +
                " AND constraint_name IN (SELECT constraint_name FROM all_constraints WHERE owner=? AND table_name=?" +
                " AND constraint_type='P')";
            OleDbDataAdapter ododa = new OleDbDataAdapter(oracleSQL, ni.ConnectionString);
            // OLE DB parameters are positional "?" markers, so the values are added in the order
            // the markers appear: owner, table, owner, table. Only the table name is upper-cased.
            foreach (string value in new string[] { ni.DataBaseName, tableName.ToUpper(), ni.DataBaseName, tableName.ToUpper() })
                ododa.SelectCommand.Parameters.AddWithValue("?", value);
            DataTable pkTable = new DataTable();
            // The adapter opens and closes the connection itself. A table without a primary key
            // yields an empty list.
            ododa.Fill(pkTable);
            foreach (DataRow pkRow in pkTable.Rows)
                ps.Add(pkRow[0].ToString());
            return ps;
        }

        /// <summary>
        /// Returns an empty table that carries only the column layout of the node's table or view.
        /// </summary>
        public DataTable getAllColumn(TreeNode node)
        {
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            Database database = new Database();
            // The table is qualified with the owner held in DataBaseName, and WHERE 1 = 0 fetches
            // only the column layout. The table name is quoted as the dictionary holds it, so a
            // name with a space or a reserved word still works.
            DataTable Tables = database.Select("SELECT * From " + ni.DataBaseName + ".\"" + node.Text + "\" WHERE 1 = 0", ni.ConnectionString);
            return Tables;
        }

        /// <summary>
        /// selectSQL runs as given. When bolAll is false, at most the first 100 rows are kept. The
        /// DataSet is new, so Tables[0] is the table just filled.
        /// </summary>
        public DataTable select(TreeNode node, string selectSQL, bool bolAll)
        {
            Base b = new Base();
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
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
        /// On success errInfor is empty. On failure it holds the message and source, joined by a
        /// newline.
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
            // The command is attached to the transaction so each statement runs inside it.
            OleDbTransaction trans = conn.BeginTransaction();
            OleDbCommand command = conn.CreateCommand();
            command.Transaction = trans;
            try
            {
                // All generated statements share one transaction; any exception rolls them all
                // back, closes the connection and is rethrown.
                List<string> sqls = b.generateSQL(node, dt, dt.TableName);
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
