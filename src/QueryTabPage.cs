/*
 * Shows one SQL query in an editable box above a result grid and a message log, and lets the user
 * change and save the result rows. Assigning SQL puts the text in the box, upper-cases and colours
 * the keywords found in keys, and runs it. Running passes the TreeNode held in Tag to
 * PublicCall.select and binds the returned DataTable to the grid. Grid edits and toolbar inserts
 * and deletes change that table, and the update button hands it to PublicCall.update before
 * accepting its changes. A context menu on the grid opens the Export dialog for the bound table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BuildSQL.Properties;
namespace BuildSQL
{
    /// <summary>
    /// 显示/编辑查询语句和查询结果
    /// </summary>
    public class QueryTabPage : TabPage
    {
        private RichTextBox rtbSQL;
        /// <summary>
        /// Keywords to highlight; setKeysStyle calls Contains on it, so it must be assigned before
        /// SQL is set or Space is typed. Words are lower-cased before the lookup and List.Contains
        /// is case-sensitive, so only lower-case entries can match.
        /// </summary>
        public List<string> keys;
        private SplitContainer splitContainer;
        private DataGridView dataGridView;
        /// <summary>
        /// Kept as a field because edits and deletes enable it, while running a query disables it.
        /// </summary>
        private ToolStripButton tsbUpdate;
        /// <summary>
        /// Tab 0 holds the result grid and tab 1 the message log; each handler switches to the tab
        /// that shows its outcome.
        /// </summary>
        private TabControl tabControl;
        private RichTextBox rtbLog;
        /// <summary>
        /// Last text assigned through the SQL property; text typed into rtbSQL afterwards does not
        /// change it.
        /// </summary>
        private string selectSQL;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem tsmExpExcel;
        private ToolStripMenuItem tsmExpSQL;

        /// <summary>
        /// The context menu is created with this container, so Dispose releases the menu through
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public QueryTabPage()
        {
            // Must run first, because it creates components, which the context menu constructor
            // below receives.
            InitializeComponent();
            #region 初始化上下文菜单
            this.tsmExpExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExpExcel.Name = "tsmExpExcel";
            this.tsmExpExcel.Size = new System.Drawing.Size(100, 22);
            this.tsmExpExcel.Text = "导出至Excel";
            this.tsmExpExcel.Click += new
                System.EventHandler(this.tsmExpExcel_Click);
            //
            this.tsmExpSQL = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExpSQL.Name = "tsmExpSQL";
            this.tsmExpSQL.Size = new System.Drawing.Size(100, 22);
            this.tsmExpSQL.Text = "导出至SQL";
            this.tsmExpSQL.Click += new
                System.EventHandler(this.tsmExpSQL_Click);
            //
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] { this.tsmExpExcel, this.tsmExpSQL });

            this.contextMenuStrip.Name = "contextMenuStrip1";
            this.contextMenuStrip.Size = new System.Drawing.Size(101, 54);
            #endregion
            // Panel1 holds the toolbar and SQL box, and Panel2 holds the result and log tabs.
            this.splitContainer = new SplitContainer();
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new Point(76, 145);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = Orientation.Horizontal;
            this.splitContainer.Size = new Size(536, 440);
            this.splitContainer.SplitterDistance = 131;
            this.Controls.Add(this.splitContainer);

            this.rtbSQL = new RichTextBox();
            this.rtbSQL.Dock = DockStyle.Fill;
            this.rtbSQL.Font = new Font("Verdana", 10.0F);
            // Keeps the selection visible while focus is on the toolbar, so the user can see the
            // part RunSQL will execute.
            this.rtbSQL.HideSelection = false;
            this.rtbSQL.Location = new Point(0, 25);
            this.rtbSQL.Name = "rtbSQL";
            this.rtbSQL.Size = new Size(536, 106);
            this.rtbSQL.TabIndex = 1;
            this.rtbSQL.WordWrap = false;
            this.rtbSQL.EnableAutoDragDrop = true;
            this.rtbSQL.KeyDown += new KeyEventHandler(rtbSQL_KeyDown);
            this.rtbSQL.DragEnter += new DragEventHandler(rtbSQL_DragEnter);
            this.rtbSQL.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.rtbSQL_MouseDoubleClick);
            #region 初始化工具栏
            ToolStripButton tsmRunSQL = new ToolStripButton();
            tsmRunSQL.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsmRunSQL.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsmRunSQL.Size = new System.Drawing.Size(57, 22);
            tsmRunSQL.Text = "运行(F5)";
            tsmRunSQL.Click += new System.EventHandler(this.tsmRunSQL_Click);
            //
            ToolStripSeparator tsbSeparator = new ToolStripSeparator();
            tsbSeparator.Size = new System.Drawing.Size(6, 25);
            //
            ToolStripButton tsbAllData = new System.Windows.Forms.ToolStripButton();
            tsbAllData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbAllData.Image = global::BuildSQL.Properties.Resources.allData;
            tsbAllData.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbAllData.Size = new System.Drawing.Size(23, 22);
            tsbAllData.Tag = tsmRunSQL;
            tsbAllData.ToolTipText = "显示所有记录";
            tsbAllData.Click += new System.EventHandler(this.tsbAllData_Click);
            //
            tsbUpdate = new System.Windows.Forms.ToolStripButton();
            tsbUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbUpdate.Enabled = false;
            tsbUpdate.Image = global::BuildSQL.Properties.Resources.updateDate;
            tsbUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbUpdate.Size = new System.Drawing.Size(23, 22);
            tsbUpdate.Text = "更新";
            tsbUpdate.ToolTipText = "将变动数据保存到数据库";
            tsbUpdate.Click += new System.EventHandler(this.tsbUpdate_Click);
            //
            ToolStripButton tsbInsert = new System.Windows.Forms.ToolStripButton();
            tsbInsert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbInsert.Image = global::BuildSQL.Properties.Resources.addRow;
            tsbInsert.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbInsert.Size = new System.Drawing.Size(23, 22);
            tsbInsert.Text = "添加";
            tsbInsert.ToolTipText = "添加新行";
            tsbInsert.Click += new System.EventHandler(this.tsbInsert_Click);
            //
            ToolStripButton tsbDelete = new System.Windows.Forms.ToolStripButton();
            tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbDelete.Image = global::BuildSQL.Properties.Resources.delRow;
            tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbDelete.Name = "tsbDelete";
            tsbDelete.Size = new System.Drawing.Size(23, 22);
            tsbDelete.Text = "删除";
            tsbDelete.ToolTipText = "删除选择的行";
            tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
            //
            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.AddRange(new ToolStripItem[] {tsmRunSQL,tsbSeparator,tsbAllData,tsbUpdate, tsbInsert, tsbDelete});
            toolStrip.Location = new System.Drawing.Point(0, 0);
            toolStrip.Size = new System.Drawing.Size(536, 25);
            toolStrip.TabIndex = 0;	

            #endregion

            this.dataGridView = new DataGridView();    

            // The text box is added before the tool strip because docking is laid out from the
            // last-added control. The strip takes the top first and the filling text box gets the
            // rest.
            this.splitContainer.Panel1.Controls.Add(this.rtbSQL);
            this.splitContainer.Panel1.Controls.Add(toolStrip);

            this.tabControl = new TabControl();
            this.tabControl.Alignment = TabAlignment.Bottom;
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Location = new Point(0, 0);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(536, 305);
            this.tabControl.TabIndex = 0;
            this.splitContainer.Panel2.Controls.Add(this.tabControl);

            TabPage tabPage1 = new TabPage();
            tabPage1.Location = new System.Drawing.Point(4, 4);
            tabPage1.Padding = new System.Windows.Forms.Padding(3);
            tabPage1.Size = new System.Drawing.Size(528, 279);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "结果";
            tabPage1.UseVisualStyleBackColor = true;
            this.tabControl.Controls.Add(tabPage1);

            // Rows cannot be added or deleted in the grid itself; tsbInsert and tsbDelete do that
            // on the bound DataTable instead.
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Dock = DockStyle.Fill;
            this.dataGridView.Location = new Point(3, 3);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowTemplate.Height = 23;
            this.dataGridView.Size = new System.Drawing.Size(522, 273);
            this.dataGridView.TabIndex = 0;
            // The grid gets the export menu, while the SQL box's menu is set through
            // rtbSQLContextMenuStrip.
            this.dataGridView.ContextMenuStrip = this.contextMenuStrip;
            this.dataGridView.CellEndEdit += new
                DataGridViewCellEventHandler(dataGridView_CellEndEdit);
            tabPage1.Controls.Add(this.dataGridView);

            TabPage tabPage2 = new TabPage();
            tabPage2.Location = new System.Drawing.Point(4, 4);
            tabPage2.Padding = new System.Windows.Forms.Padding(3);
            tabPage2.Size = new System.Drawing.Size(528, 279);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "信息";
            tabPage2.UseVisualStyleBackColor = true;
            this.tabControl.Controls.Add(tabPage2);

            this.rtbLog = new RichTextBox();
            this.rtbLog.Dock = DockStyle.Fill;
            this.rtbLog.Location = new Point(3, 3);
            this.rtbLog.Name = "rtbLog";
            this.rtbLog.Size = new Size(522, 273);
            this.rtbLog.TabIndex = 0;
            this.rtbLog.Text = "";
            tabPage2.Controls.Add(this.rtbLog);
        }
        //自动选择单词
        private void rtbSQL_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //根据当前位置，往前往后搜索单词边界进行选择。
            String SQLString = rtbSQL.Text;
            // Searches outward from the click position: back to a space, newline, ';' or ')', and
            // forward to a space, newline, ';' or '('. In "SELECT count(id) FROM t", a
            // double-click inside count selects count, because the forward search stops at '('.
            int Index = rtbSQL.SelectionStart;//当前光标位置
            int iStart = 0;     //起始位置
            // iStart and iEnd default to the text's ends, so a word touching either end is
            // selected up to it. Math.Min keeps the backward start inside the text when the caret
            // is at its end. With empty text both loops are skipped and the selection is empty at
            // 0.
            int iEnd = rtbSQL.Text.Length; //结束位置
            //往前搜索第一个空格，就是起始位置
            for (int i = Math.Min(Index, SQLString.Length - 1); i >= 0; i--) //往前搜索是从当前位置往前搜索的
            {
                //如果碰到空格、换行、分号
                string words = SQLString.Substring(i, 1);
                if (words == " " || words == "\n" || words == ";" || words==")")
                {
                    iStart = i + 1;
                    break;
                }
            }
            //往后搜索，搜素到的第一个空格，就是第二个边界
            for (int i = Index; i < iEnd; i++)  //往后搜索，是从当前位置往后搜索的
            {
                //如果碰到空格、换行、分号
                string words = SQLString.Substring(i, 1);
                if (words == " " || words == "\n" || words == ";" || words == "(")
                {
                    iEnd = i;
                    break;
                }
            }
            if (iStart < 0) iStart = 0;
            if (iEnd > this.rtbSQL.Text.Length) iEnd = this.rtbSQL.Text.Length;
            this.rtbSQL.Select(iStart, iEnd - iStart);
        }
        private void rtbSQL_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 runs the query without the all-records flag, like the Run button.
            if (e.KeyCode == Keys.F5)
            {
                this.RunSQL(false);
            }
            // KeyDown fires before the space is inserted, so the caret still sits right after the
            // word being finished. That word, from the last delimiter up to the caret, is trimmed,
            // lower-cased and handed to setKeysStyle. Typing "from" then Space upper-cases it to
            // FROM if keys holds "from".
            if (e.KeyCode == Keys.Space)
            {
                String SQLString = rtbSQL.Text;
                int iStart = 0;
                for (int i = rtbSQL.SelectionStart-1; i >= 0; i--)
                {
                    //如果碰到空格、换行、分号
                    string words = SQLString.Substring(i, 1);
                    if (words == " " || words == "\n" || words == ";" || words == "(")
                    {
                        iStart = i+1;
                        break;
                    }
                }
                SQLString = SQLString.Substring(iStart, rtbSQL.SelectionStart - iStart).Trim().ToLower();
                setKeysStyle(SQLString, iStart);
            }
        }

        /// <summary>
        /// 执行选择的SQL语句，如果没有选择，就执行整个文本框中的SQL
        /// </summary>
        /// <param name="flagAll">标志是否显示所有数据</param>
        public void RunSQL(Boolean flagAll)
        {
            // The page's Tag must hold a TreeNode, which is passed on to PublicCall.select with
            // the text and flag.
            TreeNode treeNode = (TreeNode)this.Tag;
            int iRow = 0;       //数据的行数
            string selectString = this.rtbSQL.SelectedText;
            // A selection of only whitespace counts as none. If the whole box is blank too,
            // nothing runs and the grid and log keep their contents.
            if (selectString.Trim() == "") selectString = this.rtbSQL.Text;
            if (selectString.Trim() == "") return;
            string msg = "";
            try
            {
                PublicCall myCall = new PublicCall();
                DataTable selectDataTable = myCall.select(treeNode, selectString, flagAll);
                dataGridView.DataSource = selectDataTable;
                // The freshly bound table has no pending changes, so the update button is turned
                // off; any unsaved edits to the previous table are dropped with it.
                this.tsbUpdate.Enabled = false;
                iRow = selectDataTable.Rows.Count;
                // The message reports the number of rows in the returned table.
                msg = "影响行数" + iRow.ToString() + "条";
                tabControl.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // On failure the grid keeps its earlier table, and the log tab shows the error
                // message and source.
                msg = ex.Message + "\n";
                msg = msg + ex.Source;              
                tabControl.SelectedIndex = 1;
            }
            this.rtbLog.Text = msg;
        }
        private void tsmRunSQL_Click(object sender, EventArgs e)
        {
            this.RunSQL(false);
        }
        private void tsbAllData_Click(object sender, EventArgs e)
        {
            this.RunSQL(true);
        }
        private void tsbDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确实要删除吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
            {
                return;
            }
            // SelectedRows holds only whole selected rows, e.g. picked by their headers, so
            // selected cells alone delete nothing. DataRowView.Delete marks loaded rows as Deleted
            // so update can send them, and removes rows added since the last accept.
            foreach (DataGridViewRow row in this.dataGridView.SelectedRows)
                ((DataRowView)row.DataBoundItem).Delete();
            this.tsbUpdate.Enabled = true;
        }
        private void tsbInsert_Click(object sender, EventArgs e)
        {
            // Before a query has run, DataSource is null and there is no table to add a row to.
            DataTable dt = (DataTable)this.dataGridView.DataSource;
            if (dt == null) return;
            // The new row is in the Added state; the update button turns on once one of its cells
            // has been edited.
            dt.Rows.Add(dt.NewRow());
        }
        private void tsbUpdate_Click(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)this.dataGridView.DataSource;
            if(MessageBox.Show("数据更新后将不能恢复，确实要更新吗？","提示",MessageBoxButtons.OKCancel,MessageBoxIcon.Warning)==DialogResult.Cancel)
            {
                return;
            }
            try
            {
                PublicCall myCall = new PublicCall();
                // The whole bound table is passed, including rows added, edited and deleted since
                // the last query or the last successful update.
                myCall.update((TreeNode)this.Tag, dt);               
                // Runs only after update has returned. It clears row states so the same inserts,
                // edits and deletes are not sent again; after a failure they stay pending and can
                // be retried.
                dt.AcceptChanges();
                this.rtbLog.Text = "更新成功！";
                tabControl.SelectedIndex = 1;
            }
            catch (Exception ex)
            {               
                this.rtbLog.Text = ex.Message + "\n" + ex.Source;
                tabControl.SelectedIndex = 1;
            }
        }
        /// <summary>
        /// If keys contains s, upper-cases the word that starts at iStart and colours it blue. s
        /// must be the lower-cased text found at that position. The swap keeps the text length
        /// unchanged, so positions the caller computed for later words stay valid.
        /// </summary>
        private void setKeysStyle(string s, int iStart)
        {
            if (keys.Contains(s))
            {
                rtbSQL.Select(iStart, s.Length);
                string upper = rtbSQL.SelectedText.ToUpper();
                // The upper-case word goes in after the old one, which is then removed: Mono's
                // RichTextBox loses its colours, and later fails to paint, when the text at the end
                // of a line is replaced in one step.
                rtbSQL.Select(iStart + s.Length, 0);
                rtbSQL.SelectedText = upper;
                rtbSQL.Select(iStart, s.Length);
                rtbSQL.SelectedText = "";
                rtbSQL.Select(iStart, s.Length);
                rtbSQL.SelectionColor = Color.Blue;
                // With the caret after the word, resetting the colour here makes the text typed
                // next use the default colour.
                rtbSQL.Select(iStart + s.Length, 0);
                rtbSQL.SelectionColor = System.Drawing.SystemColors.WindowText;
            }
        }
        private void formatSQL()
        {
            // Resets the whole text to the window colour first, so earlier blue highlighting does
            // not linger on words that are no longer keywords.
            rtbSQL.SelectAll();
            rtbSQL.ForeColor = System.Drawing.SystemColors.WindowText;
            rtbSQL.SelectionColor = rtbSQL.ForeColor;

            String SQLString = rtbSQL.Text;
            // iStart trails one behind each word: it starts at -1 and is set to each delimiter's
            // position, so the increment moves it onto the next word's first character. For
            // "select a;" the space at 6 gives "select" from 0, and the ';' at 8 gives "a" from 7.
            // A last word with no delimiter after it is not checked.
            int iStart = -1;
            for (int i = 0; i < SQLString.Length; i++)
            {
                string words = SQLString.Substring(i, 1);
                if (words == " " || words == "\n" || words == ";" || words=="(")
                {
                    iStart++; //不包括分隔符
                    words = SQLString.Substring(iStart,i-iStart).Trim() .ToLower(); //可能单词带有括号
                    setKeysStyle(words,iStart);
                    iStart = i;
                }
            }
        }
        //查询语句
        public string SQL
        {
            get { return this.selectSQL;}
            // Shows the text, highlights its keywords and runs it at once, in that order, so Tag
            // and keys must be set beforehand.
            set 
            {
                this.selectSQL = value;
                this.rtbSQL.Text = this.selectSQL;
                this.formatSQL();
                this.RunSQL(false);
            }
        }
        //重置控件中的菜单
        public ContextMenuStrip rtbSQLContextMenuStrip
        {
            // Write-only; replaces the SQL box's menu and leaves the grid's export menu as it is.
            set { this.rtbSQL.ContextMenuStrip = value; }
        }
        private void dataGridView_CellEndEdit(object sender,EventArgs e)
        {
            // CellEndEdit fires whenever a cell leaves edit mode, even with an unchanged value, so
            // any edit turns on the update button.
            this.tsbUpdate.Enabled = true;
        }
        private void rtbSQL_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts text drags as a move, and other data leaves the effect at None so it is
            // refused. EnableAutoDragDrop lets the box insert the dropped text itself.
            if (e.Data.GetDataPresent("Text")) { //当能接收数据时
                e.Effect = DragDropEffects.Move; //使用Move效果
            }
        }
        private void tsmExpExcel_Click(object sender, EventArgs e)
        {
            // Opens the modal export dialog with the bound table and the type string excel.
            Export frmExp = new Export();
            frmExp.dt = (DataTable)this.dataGridView.DataSource;
            frmExp.expType = "excel";
            frmExp.ShowDialog();
        }
        private void tsmExpSQL_Click(object sender, EventArgs e)
        {
            // Export_Load reads the table's name, so there is nothing to export before a query has run.
            if (this.dataGridView.DataSource == null) return;
            // Opens the same dialog as the Excel export, with the type string sql.
            Export frmExp = new Export();
            frmExp.dt = (DataTable)this.dataGridView.DataSource;
            frmExp.expType = "sql";
            frmExp.ShowDialog();
        }
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {

        }
        protected override void Dispose(bool disposing)
        {
            // Disposing components also releases the context menu; the base TabPage disposes the
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }

}
