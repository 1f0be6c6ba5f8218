/*
 * Runs SQL through OLE DB against a connection string passed in on each call, and reads column
 * schema. No connection is kept between calls: each method opens its own connection or lets an
 * OleDbDataAdapter open one. Select and GetColumnInfor turn any failure into null, so callers must
 * test for null. Execute rethrows an OleDbException to its caller. isOpen only opens and closes a
 * connection to test the string.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
namespace BuildSQL
{
    class Database
    {
        /// <summary>
        /// Fills a new DataSet and returns its first table. The adapter opens and closes the
        /// connection itself. A bad connection string, bad SQL, or a statement that yields no
        /// result set (so Tables[0] has nothing to index) all end in the catch and give null.
        /// </summary>
        public DataTable Select(string sql, string connectionString)
        {
            DataSet FromDataSet = new DataSet();
            try
            {
                OleDbDataAdapter FromData = new OleDbDataAdapter(sql, connectionString);
                FromData.Fill(FromDataSet);
                return FromDataSet.Tables[0];
            }
            catch
            {
                return null;
            }
        }

        public DataTable Select(string sql, int startIndex, int pageSize, string connectionString)
        {
            DataSet FromDataSet = new DataSet();
            try
            {
                OleDbDataAdapter FromData = new OleDbDataAdapter(sql, connectionString);
                // Skips startIndex records and keeps at most pageSize, in a table named "table".
                // For example, startIndex 20 and pageSize 10 return rows 21 to 30 of the result.
                FromData.Fill(FromDataSet, startIndex, pageSize, "table");
                return FromDataSet.Tables[0];
            }
            catch
            {
                return null;
            }
        }

        public int GetRowCount(string sql, string connectionString)
        {
            // Passes the SQL straight to Execute, so the result is whatever ExecuteNonQuery
            // reports for that statement.
            return this.Execute(sql, connectionString);
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <returns></returns>
        public int Execute(string sql, string connectionString)
        {
            // Stays 0 unless the statement completes. On success it holds the affected-row count
            // from ExecuteNonQuery.
            int i = 0;
            OleDbConnection cn = new OleDbConnection(connectionString);
            try
            {
                cn.Open();
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = cn;
                cmd.CommandText = sql;
                i = cmd.ExecuteNonQuery();

                cn.Close();
                cn.Dispose();
            }
            catch (OleDbException e)
            {
                //错误处理
                i = 0;               
                // OleDbException goes back to the caller after the connection is closed. Other
                // exceptions propagate unchanged.
                cn.Close();
                throw e;
            }
            return i;
        }

        public DataTable GetColumnInfor(string tableName, string conStr)
        {
            DataTable dt = new DataTable("column");
            try
            {
                OleDbConnection cn = new OleDbConnection(conStr);
                cn.Open();
                // The restriction array filters by catalog, schema, table and column, in that
                // order. Only the table is set, so a table name found in several schemas returns
                // the columns of all of them.
                dt = cn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Columns,
                    new object[] { null, null, tableName, null });
                cn.Close();
            }
            catch
            {
                // Any failure, including a connection that cannot open, yields null rather than an
                // empty table.
                dt = null;
            }
            return dt;
        }

        private void WriteLog(Exception e)
        {
            // The log goes to error.log in the current working directory, which need not be the
            // executable's folder.
            StreamWriter sw = File.AppendText(Directory.GetCurrentDirectory() + "\\error.log");
            sw.WriteLine("Message:" + e.Message + " Source:" + e.Source);
        }

        /// <summary>
        /// 判断是否已连接
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public bool isOpen(string connectionString)
        {
            // Opens and closes a throwaway connection. Any exception, whatever its cause, gives
            // false.
            try
            {
                OleDbConnection cn = new OleDbConnection(connectionString);
                cn.Open();
                cn.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
