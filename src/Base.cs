/*
 * Shared helpers for the database classes: taking a table name out of a SELECT, turning a
 * DataTable's pending row changes into INSERT, UPDATE and DELETE text, naming OLE DB type codes,
 * lowering a first letter, and building a connection string from a saved connection element.
 * generateSQL reads each row's RowState and Original values, so it only produces statements while
 * those changes are still pending in the DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace BuildSQL
{
    /// <summary>
    /// 各数据库类共用的方法
    /// </summary>
    class Base
    {
        /// <summary>
        /// 取得查询语句中FROM后面的表名，没有FROM时返回"table"
        /// </summary>
        /// <param name="selectSQL">select</param>
        public string getTableNameFromSQL(string selectSQL)
        {
            // Takes the token after the first FROM in the text, stopping at whitespace, a
            // semicolon or a closing parenthesis, so "select * from dbo.Users;" gives "dbo.Users".
            Match m = Regex.Match(selectSQL, @"\bfrom\s+([^\s;)]+)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : "table";
        }

        /// <summary>
        /// 根据数据表中变动的行生成INSERT、UPDATE、DELETE语句
        /// </summary>
        /// <param name="node">表节点</param>
        /// <param name="dt">数据</param>
        /// <param name="tableName">表名</param>
        public List<string> generateSQL(TreeNode node, DataTable dt, string tableName)
        {
            // 把值写成SQL中的常量
            string toValue(object value)
            {
                // DBNull becomes the bare keyword NULL, without quotes.
                if (value == DBNull.Value)
                    return "NULL";
                // Every DateTime is written with the same fixed year-month-day hour:minute:second
                // pattern.
                if (value is DateTime)
                    return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                // All other values are quoted, numbers too (5 becomes '5'), and single quotes are
                // doubled, so it's becomes 'it''s'.
                return "'" + value.ToString().Replace("'", "''") + "'";
            }
            List<string> sqls = new List<string>();
            // An empty key list means the WHERE clause matches on every column.
            List<string> keys = new PublicCall().getPrimaryKey(node, tableName);
            // Only Added, Modified and Deleted rows add a statement; Unchanged rows are skipped.
            foreach (DataRow row in dt.Rows)
            {
                string columns = "", values = "", sets = "", where = "";
                foreach (DataColumn column in dt.Columns)
                {
                    string name = column.ColumnName;
                    // A deleted row's current values cannot be read, so it builds no column, value
                    // or SET lists.
                    if (row.RowState != DataRowState.Deleted)
                    {
                        columns += (columns == "" ? "" : ",") + name;
                        values += (values == "" ? "" : ",") + toValue(row[column]);
                        sets += (sets == "" ? "" : ",") + name + "=" + toValue(row[column]);
                    }
                    // 没有主键时用所有列的原值定位行
                    if (row.RowState != DataRowState.Added && (keys.Count == 0 || keys.Contains(name)))
                    {
                        // The Original version locates the row as it was before editing, which
                        // Added rows lack. A null original is written as IS NULL because = NULL
                        // never matches; key id with original 7 gives "id='7'".
                        object original = row[column, DataRowVersion.Original];
                        where += (where == "" ? "" : " AND ") + name
                            + (original == DBNull.Value ? " IS NULL" : "=" + toValue(original));
                    }
                }
                // With key id, a Modified row (id 7, name x) gives UPDATE t SET id='7',name='x'
                // WHERE id='7'; the SET list includes the key columns too.
                if (row.RowState == DataRowState.Added)
                    sqls.Add("INSERT INTO " + tableName + "(" + columns + ") VALUES(" + values + ")");
                else if (row.RowState == DataRowState.Modified)
                    sqls.Add("UPDATE " + tableName + " SET " + sets + " WHERE " + where);
                else if (row.RowState == DataRowState.Deleted)
                    sqls.Add("DELETE FROM " + tableName + " WHERE " + where);
            }
            return sqls;
        }

        /// <summary>
        /// 取得OLE DB数据类型代码的名称，如3为Integer
        /// </summary>
        /// <param name="dataType">DATA_TYPE</param>
        public static string GetTypeName(int dataType)
        {
            // A code with no OleDbType member comes back as its number in text.
            return ((OleDbType)dataType).ToString();
        }

        /// <summary>
        /// 首字母小写
        /// </summary>
        public static string FirstCharLower(string s)
        {
            // s needs at least one character, since Substring(0, 1) throws on an empty string.
            return s.Substring(0, 1).ToLower() + s.Substring(1);
        }

        /// <summary>
        /// 根据保存的连接信息生成数据库连接字符串
        /// </summary>
        /// <param name="xmlNode">connection节点</param>
        public string getConnectionString(XmlNode xmlNode)
        {
            // server, user and password are read before the switch, so these elements must exist
            // even for access connections.
            string server = xmlNode.SelectSingleNode("server").InnerText;
            string user = xmlNode.SelectSingleNode("user").InnerText;
            // The stored password text goes through Des.Decode before it is placed in the string.
            string password = Des.Decode(xmlNode.SelectSingleNode("password").InnerText);
            switch (xmlNode.SelectSingleNode("dbtype").InnerText)
            {
                case "access":
                    // Access uses the database element as the file path; server and user are not
                    // used.
                    return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + xmlNode.SelectSingleNode("database").InnerText
                        + ";Jet OLEDB:Database Password=" + password + ";";
                case "sqlserver":
                    // SQL Server always opens master as the initial catalog.
                    return "Provider=SQLOLEDB;Data Source=" + server + ";Initial Catalog=master;User ID=" + user
                        + ";Password=" + password + ";";
                case "oracle":
                    return "Provider=MSDAORA;Data Source=" + server + ";User ID=" + user + ";Password=" + password + ";";
                case "mysql":
                    // The driver element decides the form: "odbc" gives an ODBC Driver string, any
                    // other value a plain Server/User Id string.
                    if (xmlNode.SelectSingleNode("driver").InnerText == "odbc")
                        return "Driver={MySQL ODBC 5.1 Driver};Server=" + server + ";User=" + user
                            + ";Password=" + password + ";Option=3;";
                    return "Server=" + server + ";User Id=" + user + ";Password=" + password + ";";
            }
            // An unrecognised dbtype yields an empty string.
            return "";
        }
    }
}
