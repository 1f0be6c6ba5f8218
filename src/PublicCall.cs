/*
 * Picks the database class that matches a node's stored database type and forwards tree, query,
 * connection-test and update calls to it. Each forwarding method reads the NodeInfor from the
 * node's Tag and lets getDatabase choose the handler.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace BuildSQL
{
    class PublicCall
    {
        /// <summary>
        /// Returns null for a database type not listed. For "mysql", driver "odbc" selects MySql
        /// and any other driver selects MySqlNet. Only isOpen checks for null before use.
        /// </summary>
        public IDatabase getDatabase(NodeInfor nodeInfor)
        {

            IDatabase database = null;
            switch (nodeInfor.DatabaseType)
            {
                case "access":
                    database = new Access();
                    break;
                case "sqlserver":
                    database = new SqlServer();
                    break;
                case "oracle":
                    database = new Oracle();
                    break;
                case "mysql":
                    if (nodeInfor.DriverType == "odbc")
                        database = new MySql();
                    else
                        database = new MySqlNet();
                    break;
            }

            return database;
        }

        public DataTable getAllColumn(TreeNode node)
        {
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            IDatabase database = getDatabase(ni);
            return database.getAllColumn(node);
        }

        public List<string> getPrimaryKey(TreeNode node, string tableName)
        {
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            IDatabase database = getDatabase(ni);
            return database.getPrimaryKey(node, tableName);
        }

        public DataTable select(TreeNode node, string selectSQL, bool bolAll)
        {
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            IDatabase database = getDatabase(ni);
            return database.select(node, selectSQL, bolAll);
        }

        /// <summary>
        /// Used before any tree node exists. The type and driver come straight from the XML entry's
        /// dbtype and driver children. An unknown type gives false with an empty errInfor.
        /// </summary>
        public bool isOpen(XmlNode xmlNode, out string errInfor)
        {
            errInfor = "";
            Base b = new Base();
            string  connectionString = b.getConnectionString(xmlNode);
            NodeInfor ni = new NodeInfor();
            ni.DatabaseType = xmlNode.SelectSingleNode("dbtype").InnerText;
            ni.DriverType = xmlNode.SelectSingleNode("driver").InnerText;
            IDatabase database = getDatabase(ni);
            if (database == null)
                return false;
            return database.isOpen(connectionString, out errInfor);
        }


        public bool update(TreeNode node, DataTable dt)
        {
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            IDatabase database = getDatabase(ni);
            return database.update(node,dt);
        }


    }
}
