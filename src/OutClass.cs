/*
 * Turns a table name and its column names into source text for an entity class in Java, C# or VB,
 * where every column becomes a String member with accessors and is set to an empty string by a
 * no-argument constructor. Each method walks the columns once, filling separate buffers for
 * fields, constructor body and accessors. It then closes them and joins header, fields,
 * constructor and accessors in that order. Lines end in CRLF, and the methods share no state, so
 * they can be called in any order.
 */
using System;
using System.Collections;

namespace BuildSQL
{
    /// <summary>
    /// 输出实体类的模块
    /// </summary>
    class OutClass
    {
        /// <summary>
        /// 生成Java格式的实体类
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="controlTexts">该表的列名列表</param>
        public string OutEntityJavaClass(string tableName, ArrayList controlTexts)
        {
            // The four parts are kept apart so that one loop can add to fields, constructor and
            // accessors for each column while the output still groups them by kind.
            string fields = "", function_get_set = "", function_construct = "", class_define = "";

            class_define = "/**\r\n * 数据库表" + tableName + "所对应的实体类\r\n * @author \r\n *\r\n */\r\npublic class " + tableName + "Entity\r\n{\r\n";
            function_construct = "    public " + tableName + "Entity()\r\n    {\r\n";
            // An empty list yields a class with an empty constructor and no members, and an
            // ArrayList element that is not a string throws on the cast here.
            foreach (string s in controlTexts)
            {
                string lower_s = Base.FirstCharLower(s);

                fields += "    private String " + lower_s + ";\r\n";

                function_get_set += "    /**\r\n     * 返回"+ lower_s+ "\r\n     * @return\r\n     */\r\n";
                // Accessor names use the column text as given, while the field uses lower_s, so
                // column Name yields getName and setName.
                function_get_set += "    public String get" + s + "()\r\n    {\r\n        return this." + lower_s + ";\r\n    }\r\n";

                function_get_set += "    /**\r\n     * 设置"+ lower_s+ "\r\n     * @param "+ lower_s+ "\r\n     */\r\n";
                function_get_set += "    public void set" + s + "(String " + lower_s + ")\r\n    {\r\n        " +
                    "this." + lower_s + " = " + lower_s + ";\r\n    }\r\n";

                function_construct += "        this." + lower_s + "=\"\";\r\n";
            }
            // The class's closing brace goes on the accessor buffer because that buffer is joined
            // last.
            function_get_set += "}\r\n";
            function_construct += "    }\r\n";

            return (class_define + fields + function_construct + function_get_set);
        }
        /// <summary>
        /// 生成C#格式的实体类
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="controlTexts">该表的列名列表</param>
        public string OutEntityCClass(string tableName, ArrayList controlTexts)
        {
            string fields = "", function_get_set = "", function_construct = "", class_define = "";

            class_define = "\r\nusing System;\r\nusing System.Data;\r\n\r\n\r" +
                "/// <summary>\r\n/// 数据库表" + tableName + "所对应的实体类\r\n/// </summary>\r\n" +
                "public class " + tableName + "Entity\r\n{\r\n";
            function_construct = "    public " + tableName + "Entity()\r\n    {\r\n";
            foreach (string s in controlTexts)
            {
                string lower_s = Base.FirstCharLower(s);

                // C# members are prefixed m_ and keep the column's own spelling, so column Name
                // gives field m_Name behind property Name.
                fields += "    private String m_" + s + ";\r\n";

                function_get_set += "    /// <summary>\r\n    ///设置或返回值"+ s+ "\r\n    /// </summary>\r\n";
                function_get_set += "    public String " + s + "\r\n    {\r\n        get { return m_" + s + "; }\r\n        set { m_" + s + " = value; }\r\n    }\r\n\r\n";


                function_construct += "        m_" + s + "=\"\";\r\n";
            }
            function_get_set += "}\r\n";
            function_construct += "    }\r\n";

            return (class_define + fields + function_construct + function_get_set);
        }

        /// <summary>
        /// 生成VB格式的实体类
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="controlTexts">该表的列名列表</param>
        public string OutEntityVBClass(string tableName, ArrayList controlTexts)
        {
            string fields = "", function_get_set = "", function_construct = "", class_define = "";

            class_define = "Imports System\r\nImports System.Data\r\n\r\n\r" +
                "''' <summary>\r\n''' 数据库表" + tableName + "所对应的实体类\r\n''' </summary>\r\n" +
                "Public Class " + tableName + "Entity\r\n\r\n";
            // A VB class's constructor is always Sub New, whatever the class is named.
            function_construct = "    Public Sub New()\r\n";
            foreach (string s in controlTexts)
            {
                string lower_s = Base.FirstCharLower(s);

                fields += "    Private m_" + s + " As String\r\n";

                function_get_set += "    ''' <summary>\r\n    '''设置或返回值" + s + "\r\n    ''' </summary>\r\n";
                function_get_set += "    Public Property " + s + " As String\r\n        Get\r\n            " +
                    "Return m_" + s + "\r\n        End Get\r\n        Set(value As String)\r\n            " +
                    "m_" + s + " = value\r\n" + "        End Set\r\n    End Property\r\n\r\n";


                // VB writes an empty string as a pair of quotes and needs no terminating
                // semicolon.
                function_construct += "        m_" + s + "=\"\"\r\n";
            }
            // Adds a blank line between the field block and Sub New, since VB has no braces to set
            // them apart.
            fields += "\r\n";
            // End Class is joined last, for the same reason as the closing brace in the other two
            // methods.
            function_get_set += "End Class\r\n";
            function_construct += "    End Sub\r\n";

            return (class_define + fields + function_construct + function_get_set);
        }
    }
}
