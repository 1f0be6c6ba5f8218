/*
 * Builds text for SELECT, INSERT, UPDATE and DELETE statements that cover every column of the
 * table named by a tree node. Each public method gets the columns from PublicCall.getAllColumn and
 * lower-cases the table and column names. It writes the statement as a chain of string literals
 * joined with '+', and each column value is spliced in from a variable named after the column.
 * FormatSQLToVB then turns that text into a second form joined with '&' with VB line
 * continuations. Both forms are returned, each under a banner line.
 */
using System;
using System.Data;
using System.Windows.Forms;
/// <summary>
/// 产生select，update，delete，insert语句
/// </summary>
namespace BuildSQL
{
    class OutSQLString
    {
        /// <summary>
        /// 查询语句
        /// </summary>
        /// <param name="treeNode"></param>
        /// <returns></returns>
        public string OutSelectSQL(TreeNode treeNode)
        {
            string SQL, SQL1;
            string condition = "";   //查询条件
            string colName;
            DataTable dtColumn = new PublicCall().getAllColumn(treeNode);
            string table = treeNode.Text.ToLower();
            SQL = "\"SELECT ";
            foreach (DataColumn c in dtColumn.Columns)
            {
                colName = c.ColumnName.ToLower();
                if (condition == "")
                {
                    // The first column starts the condition without AND, and every later one adds
                    // an AND term. For columns id and name on table user, SQL becomes "SELECT
                    // id,name and the condition gets two lines: " id='" + id + "'" + and " AND
                    // name='" + name + "'" +.
                    condition = condition + "\" " + colName + "='\" + " + colName + " + \"'\" +\n";
                    SQL += colName;
                }
                else
                {
                    condition = condition + "\" AND " + colName + "='\" + " + colName + " + \"'\" +\n";
                    SQL += "," + colName;
                }
            }
            // Cuts the last two characters, the '+' and newline after the final column, so the
            // chain ends on a literal. A table with no columns leaves the condition empty, and
            // Substring then throws ArgumentOutOfRangeException.
            condition = condition.Substring(0, condition.Length - 2);
            SQL = SQL + " FROM " + table + " WHERE \" +\n" + condition;
            SQL1 = "***连接符为'+'*********************************************\n";
            // The '+' form is ended with ';', while the '&' form below gets only a newline.
            SQL1 = SQL1 + SQL + ";\n";
            SQL1 = SQL1 + "***连接符为'&'*********************************************\n";
            SQL1 = SQL1 + FormatSQLToVB(SQL) + "\n";
            return SQL1;
        }
        /// <summary>
        /// 插入语句
        /// </summary>
        /// <param name="treeNode">树结构</param>
        /// <returns></returns>
        public string OutInsertSQL(TreeNode treeNode)
        {
            string colName;
            string SQL, SQL1;
            string varname = "";
            DataTable dtColumn = new PublicCall().getAllColumn(treeNode);
            string table = treeNode.Text.ToLower();
            SQL = "\"INSERT INTO " + table + "(\" +\n";
            foreach (DataColumn c in dtColumn.Columns)
            {
                colName = c.ColumnName.ToLower();
                // varname collects the VALUES items, one quoted variable per column, with a
                // leading comma after the first. This keeps the value list in step with the column
                // list built in SQL.
                if (varname == "")
                {
                    SQL = SQL + "\" " + colName + "\" +\n";
                    varname = varname + "\"'\" + " + colName + " + \"'\"" + " +\n";
                }
                else
                {
                    SQL = SQL + "\"," + colName + "\" +\n";
                    varname = varname + "\",'\" + " + colName + " + \"'\"" + " +\n";
                }
            }
            // The chain ends on the literal ")", so the last value line's trailing '+' is already
            // followed by a string and no Substring trim is needed here.
            SQL = SQL + "\" ) VALUES( \" +\n" + varname + "\")\"";
            SQL1 = "***连接符为'+'*********************************************\n";
            SQL1 = SQL1 + SQL + ";\n";
            SQL1 = SQL1 + "***连接符为'&'*********************************************\n";
            SQL1 = SQL1 + FormatSQLToVB(SQL) + "\n";
            return SQL1;
        }
        /// <summary>
        /// 更新语句
        /// </summary>
        /// <param name="treeNode">树结构</param>
        /// <returns>更新语句</returns>
        public string OutUpdateSQL(TreeNode treeNode)
        {
            string SQL, SQL1;
            string condition = "";
            DataTable dtColumn = new PublicCall().getAllColumn(treeNode);
            string table = treeNode.Text.ToLower();
            string colName;
            SQL = "\"UPDATE " + table + " SET \" +\n";
            foreach (DataColumn c in dtColumn.Columns)
            {
                colName = c.ColumnName.ToLower();
                // The same text piece goes into both SET and WHERE, so every column is both
                // assigned and matched, e.g. SET a='..',b='..' WHERE a='..' AND b='..'.
                if (condition == "")
                {
                    condition = condition + "\" " + colName + "='\" + " + colName + " + \"'\" +\n";
                    SQL = SQL + "\" " + colName + "='\" + " + colName + " + \"'\" +\n";
                }
                else
                {
                    condition = condition + "\" AND " + colName + "='\" + " + colName + " + \"'\" +\n";
                    SQL = SQL + "\"," + colName + "='\" + " + colName + " + \"'\" +\n";
                }
            }
            condition = condition.Substring(0, condition.Length - 2);
            SQL = SQL + "\" WHERE \" +\n" + condition;
            SQL1 = "***连接符为'+'*********************************************\n";
            SQL1 = SQL1 + SQL + ";\n";
            SQL1 = SQL1 + "***连接符为'&'*********************************************\n";
            SQL1 = SQL1 + FormatSQLToVB(SQL) + "\n";
            return SQL1;
        }
        /// <summary>
        /// 删除语句
        /// </summary>
        /// <param name="treeNode">树结构</param>
        /// <returns>删除语句</returns>
        public string OutDeleteSQL(TreeNode treeNode)
        {
            string SQL, SQL1;
            string condition = "";
            string colName;
            DataTable dtColumn = new PublicCall().getAllColumn(treeNode);
            string table = treeNode.Text.ToLower();
            SQL = "\"DELETE FROM " + table + " WHERE \" +\n";
            foreach (DataColumn c in dtColumn.Columns)
            {
                colName = c.ColumnName.ToLower();
                // Only the WHERE condition is built, so the statement matches a row on all of its
                // columns.
                if (condition == "")
                {
                    condition = condition + "\" " + colName + "='\" + " + colName + " + \"'\" +\n";
                }
                else
                {
                    condition = condition + "\" AND " + colName + "='\" + " + colName + " + \"'\" +\n";
                }
            }
            condition = condition.Substring(0, condition.Length - 2);
            SQL = SQL + condition;
            SQL1 = "***连接符为'+'*********************************************\n";
            SQL1 = SQL1 + SQL + ";\n";
            SQL1 = SQL1 + "***连接符为'&'*********************************************\n";
            SQL1 = SQL1 + FormatSQLToVB(SQL) + "\n";
            return SQL1;
        }
        /// <summary>
        /// Replaces '+' with '&amp;' and newlines with spaces, then deletes every " &amp; " between
        /// two literals to merge them. It then breaks the line before FROM and WHERE, around VALUES
        /// and after SET, using a '" &amp; _' continuation. For the select example the first part
        /// becomes "SELECT id,name FROM user WHERE  id='" &amp; id &amp; "' AND name='" &amp; name
        /// &amp; "'". Only the upper-case keywords can match these case-sensitive Replace calls,
        /// since table and column names were lower-cased.
        /// </summary>
        private string FormatSQLToVB(string SQL)
        {
            SQL = SQL.Replace("+", "&").Replace("\n", " ").Replace("\" & \"", "");
            SQL = SQL.Replace("FROM", "\" & _\n\"FROM");
            SQL = SQL.Replace("VALUES", "\" & _\n\"VALUES\" & _\n\"");
            SQL = SQL.Replace("SET", "SET\" & _\n\"");
            SQL = SQL.Replace("WHERE", "\" & _\n\"WHERE");
            // The text starts with a quote, so characters 1 to 6 hold the verb. For INSERT, a
            // break goes in just before the first '(', which opens the column list after the table
            // name.
            if (SQL.Substring(1, 6) == "INSERT")
            {
                int i = SQL.IndexOf("(");
                SQL = SQL.Insert(i, "\" & _\n\"");
            }
            return SQL;
        }
    }
}
