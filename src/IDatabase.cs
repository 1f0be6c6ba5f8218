using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace BuildSQL
{
    /// <summary>
    /// Database operations driven from the tree view. Each member takes the node itself, not a
    /// connection, and works out what to connect to from it.
    /// </summary>
    interface IDatabase
    {
        /// <summary>
        /// 根据数据库连接节点获取所有的数据库
        /// </summary>
        /// <param name="node">数据库连接节点</param>
        void setAllDatabase(TreeNode node);

        /// <summary>
        /// 获取指定数据库下的所有表的节点集合
        /// </summary>
        /// <param name="node">数据库节点</param>
        void setAllTables(TreeNode node);

        /// <summary>
        /// 根据数据表节点获取所有列的节点集合
        /// </summary>
        /// <param name="node">数据表节点</param>
        void setAllColumn(TreeNode node);

        /// <summary>
        /// 根据表节点获取一个表结构数据集  为了获得主键信息建议使用这个方法
        /// </summary>
        /// <param name="node">表节点节点</param>
        DataTable getAllColumn(TreeNode node);

        /// <summary>
        /// 获取表的主键
        /// </summary>
        /// <param name="node">表节点</param>
        /// <param name="tableName">表名</param>
        List<string> getPrimaryKey(TreeNode node, string tableName);
        /// <summary>
        /// 根据SQL语句执行查询
        /// </summary>
        /// <param name="node">表节点</param>
        /// <param name="selectSQL">select</param>
        /// <param name="bolAll">是否返回所有行</param>
        DataTable select(TreeNode node, string selectSQL, bool bolAll);

        /// <summary>
        /// 判断是否能够链接到指定的数据库
        /// </summary>
        /// <param name="connectionString">数据库链接字符串</param>
        /// <param name="errInfor">异常信息</param>
        bool isOpen(string connectionString, out string errInfor);

        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="node">表节点</param>
        /// <param name="dt">数据</param>
        bool update(TreeNode node, DataTable dt);
    }
}
