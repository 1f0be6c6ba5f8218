/*
 * Main window: at startup it loads connections.xml from the application folder and turns each
 * connection element into a root tree node carrying a NodeInfor in its Tag. Double-clicking a node
 * loads its children through the IDatabase that PublicCall chooses for it. Right-clicking a db or
 * table node opens cmsNode, whose items either write SQL or entity-class text into the read-only
 * output tab or open a QueryTabPage. New connections are appended to the same XmlDocument, saved
 * back to the file and added as root nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace BuildSQL
{
    /// <summary>
    /// 主窗口：左边是保存的连接的树，右边是输出页和查询页
    /// </summary>
    public partial class Main : Form
    {
        /// <summary>
        /// 查询页中高亮显示的SQL关键字(小写)
        /// </summary>
        private List<string> keys = new List<string>(new string[] {
            "select", "insert", "into", "values", "update", "set", "delete", "from", "where",
            "and", "or", "not", "in", "like", "between", "is", "null", "as", "distinct",
            "order", "group", "by", "having", "asc", "desc", "join", "inner", "left", "right",
            "outer", "on", "union", "all", "exists", "top", "limit", "count", "sum", "avg",
            "max", "min", "create", "alter", "drop", "table", "view", "index" });
        /// <summary>
        /// The file sits next to the executable; if it is missing, Load in the constructor throws
        /// and the window is not created.
        /// </summary>
        private string connectionsPath = Path.Combine(Application.StartupPath, "connections.xml");
        /// <summary>
        /// One document is kept for the window's lifetime, so a new connection can be appended and
        /// the whole file saved again.
        /// </summary>
        private XmlDocument connections = new XmlDocument();

        public Main()
        {
            InitializeComponent();
            // Registers the six image keys the nodes use, each with a blank 16x16 bitmap, so that
            // ImageKey lookups such as "server" resolve.
            foreach (string key in new string[] { "server", "db", "table", "view", "column", "key" })
                imageList1.Images.Add(key, new Bitmap(16, 16));
            connections.Load(connectionsPath);
            foreach (XmlNode connection in connections.DocumentElement.SelectNodes("connection"))
                treeView1.Nodes.Add(newServerNode(connection));
        }

        /// <summary>
        /// 根据保存的连接生成树的根节点
        /// </summary>
        /// <param name="connection">connection节点</param>
        internal static TreeNode newServerNode(XmlNode connection)
        {
            NodeInfor ni = new NodeInfor();
            ni.NodeType = "server";
            // dbtype, driver and server must exist under the element, or SelectSingleNode returns
            // null and the read throws.
            ni.DatabaseType = connection.SelectSingleNode("dbtype").InnerText;
            ni.DriverType = connection.SelectSingleNode("driver").InnerText;
            ni.Server = connection.SelectSingleNode("server").InnerText;
            // The connection string is built once here and kept in the node's NodeInfor.
            ni.ConnectionString = new Base().getConnectionString(connection);
            // Access nodes are labelled with the database file path, all others with the server
            // name.
            TreeNode node = new TreeNode(ni.DatabaseType == "access" ? connection.SelectSingleNode("database").InnerText : ni.Server);
            node.Tag = ni;
            node.ImageKey = "server";
            node.SelectedImageKey = node.ImageKey;
            return node;
        }

        /// <summary>
        /// 读取节点的下级节点：连接下的数据库，数据库下的表，表下的列
        /// </summary>
        /// <param name="node">节点</param>
        internal static void loadChildren(TreeNode node)
        {
            NodeInfor ni = NodeInfor.toNodeInfor(node.Tag);
            IDatabase database = new PublicCall().getDatabase(ni);
            // The NodeType picks the level: server lists databases, db lists tables, table lists
            // columns; any other type loads nothing.
            switch (ni.NodeType)
            {
                case "server":
                    database.setAllDatabase(node);
                    break;
                case "db":
                    database.setAllTables(node);
                    break;
                case "table":
                    database.setAllColumn(node);
                    break;
            }
        }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // Every double-click loads again, and any failure is shown in a message box
                // instead of ending the program.
                loadChildren(e.Node);
                e.Node.Expand();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            // Selecting the node first lets the menu handlers read it back through
            // treeView1.SelectedNode.
            treeView1.SelectedNode = e.Node;
            string nodeType = NodeInfor.toNodeInfor(e.Node.Tag).NodeType;
            if (nodeType != "table" && nodeType != "db")
                return;
            // 数据库节点只能新建查询
            foreach (ToolStripItem item in cmsNode.Items)
                item.Visible = nodeType == "table" || item == tsmNewQuery;
            cmsNode.Show(treeView1, e.Location);
        }

        /// <summary>
        /// 在输出页显示生成的文本
        /// </summary>
        private void showOutput(string text)
        {
            // Replaces the whole output text, then switches to the output tab.
            rtbOutput.Text = text;
            tabControl1.SelectedTab = tabPageOutput;
        }

        /// <summary>
        /// 表节点的所有列名
        /// </summary>
        private ArrayList getColumnNames(TreeNode node)
        {
            ArrayList names = new ArrayList();
            // Only the column names of the DataTable that PublicCall returns for the node are
            // used.
            foreach (DataColumn column in new PublicCall().getAllColumn(node).Columns)
                names.Add(column.ColumnName);
            return names;
        }

        private void tsmSelect_Click(object sender, EventArgs e)
        {
            showOutput(new OutSQLString().OutSelectSQL(treeView1.SelectedNode));
        }

        private void tsmInsert_Click(object sender, EventArgs e)
        {
            showOutput(new OutSQLString().OutInsertSQL(treeView1.SelectedNode));
        }

        private void tsmUpdate_Click(object sender, EventArgs e)
        {
            showOutput(new OutSQLString().OutUpdateSQL(treeView1.SelectedNode));
        }

        private void tsmDelete_Click(object sender, EventArgs e)
        {
            showOutput(new OutSQLString().OutDeleteSQL(treeView1.SelectedNode));
        }

        private void tsmCClass_Click(object sender, EventArgs e)
        {
            TreeNode node = treeView1.SelectedNode;
            // The node's text is used as the class name.
            showOutput(new OutClass().OutEntityCClass(node.Text, getColumnNames(node)));
        }

        private void tsmVBClass_Click(object sender, EventArgs e)
        {
            TreeNode node = treeView1.SelectedNode;
            showOutput(new OutClass().OutEntityVBClass(node.Text, getColumnNames(node)));
        }

        private void tsmJavaClass_Click(object sender, EventArgs e)
        {
            TreeNode node = treeView1.SelectedNode;
            showOutput(new OutClass().OutEntityJavaClass(node.Text, getColumnNames(node)));
        }

        private void tsmNewQuery_Click(object sender, EventArgs e)
        {
            TreeNode node = treeView1.SelectedNode;
            // The page keeps the tree node in Tag and receives the shared keyword list and the
            // editor menu.
            QueryTabPage page = new QueryTabPage();
            page.Text = node.Text;
            page.Tag = node;
            page.keys = keys;
            page.rtbSQLContextMenuStrip = cmsEditor;
            tabControl1.TabPages.Add(page);
            tabControl1.SelectedTab = page;
            // Only table nodes get a starting query; a db node opens an empty page.
            if (NodeInfor.toNodeInfor(node.Tag).NodeType == "table")
                page.SQL = "SELECT * FROM " + node.Text;
        }

        /// <summary>
        /// SourceControl is the control the menu was opened on, cast to RichTextBox.
        /// </summary>
        private void tsmCopy_Click(object sender, EventArgs e)
        {
            ((RichTextBox)cmsEditor.SourceControl).Copy();
        }

        private void tsmPaste_Click(object sender, EventArgs e)
        {
            ((RichTextBox)cmsEditor.SourceControl).Paste();
        }

        /// <summary>
        /// The selected tab is cast to QueryTabPage; the output tab is not one.
        /// </summary>
        private void tsmRun_Click(object sender, EventArgs e)
        {
            ((QueryTabPage)tabControl1.SelectedTab).RunSQL(false);
        }

        private void tsmNewConnection_Click(object sender, EventArgs e)
        {
            NewConnection frmConnection = new NewConnection();
            // The dialog gets this document so the connection element it returns can be appended
            // to it, since AppendChild rejects a node that belongs to a different XmlDocument.
            frmConnection.doc = connections;
            // Cancelling leaves both the file and the tree unchanged.
            if (frmConnection.ShowDialog() != DialogResult.OK)
                return;
            connections.DocumentElement.AppendChild(frmConnection.connection);
            // The whole document is written back to connections.xml before the new node appears.
            connections.Save(connectionsPath);
            treeView1.Nodes.Add(newServerNode(frmConnection.connection));
        }

        private void tsmExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void tsmAbout_Click(object sender, EventArgs e)
        {
            new About().ShowDialog();
        }
    }
}
