/*
 * Collects a database connection's settings in a dialog and turns them into a connection element
 * created by the caller's XmlDocument, with the password passed through Des.Encode. The caller
 * sets doc before showing the form. Test builds a throwaway element and checks it with
 * PublicCall.isOpen. OK stores the built element in connection and sets DialogResult to OK, which
 * ends a modal ShowDialog.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace BuildSQL
{
    /// <summary>
    /// 新建连接：生成保存在connections.xml中的connection节点
    /// </summary>
    public partial class NewConnection : Form
    {
        /// <summary>
        /// connections.xml，新节点由它创建。打开前设置
        /// </summary>
        public XmlDocument doc;
        /// <summary>
        /// 按确定后生成的connection节点
        /// </summary>
        public XmlElement connection;

        public NewConnection()
        {
            InitializeComponent();
            // Default selections are indexes into the combo boxes' designer-set items, and an
            // index past their count throws here.
            cboType.SelectedIndex = 3;
            cboDriver.SelectedIndex = 1;
        }

        /// <summary>
        /// 根据输入生成connection节点，密码加密保存
        /// </summary>
        private XmlElement buildConnection()
        {
            // doc must be set before this runs or CreateElement is called on null. The element is
            // created but not appended, so the caller decides where it goes.
            XmlElement element = doc.CreateElement("connection");
            string[,] fields = { { "dbtype", cboType.Text }, { "driver", cboDriver.Text },
                { "server", txtServer.Text }, { "database", txtDatabase.Text },
                { "user", txtUser.Text }, { "password", Des.Encode(txtPassword.Text) } };
            // Each pair becomes a child named by column 0 with the text from column 1, in the
            // order dbtype, driver, server, database, user, password.
            for (int i = 0; i < fields.GetLength(0); i++)
                element.AppendChild(doc.CreateElement(fields[i, 0])).InnerText = fields[i, 1];
            return element;
        }

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                txtDatabase.Text = openFileDialog1.FileName;
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            string errInfor;
            // The element tested here is not kept; OK builds a fresh one from the same fields.
            if (new PublicCall().isOpen(buildConnection(), out errInfor))
                MessageBox.Show("连接成功");
            else
                MessageBox.Show(errInfor);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            connection = buildConnection();
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
