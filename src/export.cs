/*
 * A window that writes a DataTable, given through the public dt field, either to an Excel workbook
 * or to a text file of INSERT statements, as chosen by expType. The caller sets dt and expType
 * before showing the form. Export_Load then sets up the save dialog and shows the table-name box
 * only for the INSERT export. The export button runs the chosen exporter, which moves the progress
 * bar, pumps messages with DoEvents, shows the outcome and closes the form on success. The Excel
 * path drives Excel through COM interop and ends its process through the window handle.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel; //Excel组件
using System.Runtime.InteropServices; //GC回收




namespace BuildSQL
{
    public partial class Export : Form
    {
        /// <summary>
        /// Maps a window handle to the ID of the process that owns it. Kill uses it to find Excel's
        /// process.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);

        /// <summary>
        /// Any value other than "excel" selects the INSERT-script export, both in Export_Load and
        /// in btnExp_Click.
        /// </summary>
        public string expType = "excel";
        /// <summary>
        /// Must be set before the form loads when expType is not "excel", because Export_Load reads
        /// dt.TableName.
        /// </summary>
        public DataTable dt = null;

        public Export()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            // The dialog result is not checked, so cancelling keeps whatever FileName already
            // held, at first the default name set in Export_Load.
            saveFileDialog1.ShowDialog();
            string fileName = saveFileDialog1.FileName;
            txtFilePath.Text = fileName;

        }

        private void btnExp_Click(object sender, EventArgs e)
        {
            if (expType == "excel")
                expExcel();
            else
                expSQL();
            // Re-enables the button after a run that returned early or failed. After a success the
            // form has already been closed.
            btnExp.Enabled = true;

        }

        private void expSQL()
        {
            string strfileName = txtFilePath.Text;
            StreamWriter sw = null;
            try
            {
                // Both checks return before the button is disabled or the file is touched.
                if (strfileName == "")
                {
                    MessageBox.Show("请选择Txt文件！");
                    return;
                }
                if (txtTableName.Text == "")
                {
                    MessageBox.Show("请输入一个表名！");
                    return;
                }
                string tableName = txtTableName.Text;
                btnExp.Enabled = false; //使导出按钮失效，防止反复点击
                progressBar1.Minimum = 0;
                // One step for opening the file plus one per row. For example, 50 rows give
                // Maximum 51; the value starts at 1 and reaches 51 after the last row.
                progressBar1.Maximum = 1 + dt.Rows.Count;
                progressBar1.Visible = true; //显示进度条

                // File.Delete does nothing when the file is absent, so no existence check is
                // needed.
                File.Delete(strfileName);
                sw = File.CreateText(strfileName);

                progressBar1.Value = 1; //进度条显示值
                System.Windows.Forms.Application.DoEvents();  //强制刷新窗口

                String strColumn = "";
                String strValue = "";
                foreach (DataRow row in dt.Rows)
                {
                    strColumn = "";
                    strValue = "";
                    foreach (DataColumn column in dt.Columns)
                    {
                        // Empty values, including DBNull (which ToString turns into ""), are left
                        // out of both lists, so rows can name different columns. A row with no
                        // values gives "INSERT INTO t() VALUES ( );".
                        if (row[column].ToString() != "")
                        {
                            strColumn = strColumn
                                + (strColumn == "" ? "" : ",")
                                + column.ColumnName;
                            // Every value is written as a quoted string with single quotes
                            // doubled, numbers included. For example, O'Brien becomes 'O''Brien'
                            // and 5 becomes '5'. Column names are written without brackets.
                            strValue = strValue
                                + (strValue == "" ? "'" : ",'")
                                + row[column].ToString().Replace("'", "''")
                                + "'";
                        }

                    }
                    string insertSql = "INSERT INTO " + tableName + "("
                        + strColumn
                        + ") VALUES ( "
                        + strValue
                        + ");";
                    sw.WriteLine(insertSql);
                    progressBar1.Value = progressBar1.Value + 1;
                    System.Windows.Forms.Application.DoEvents();

                }

                progressBar1.Value = progressBar1.Maximum;
                System.Windows.Forms.Application.DoEvents();
                MessageBox.Show("导出成功！");
                sw.Flush();
                sw.Close();
                this.Close();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("导出出错！错误原因：" + e.Message, "提示信息",
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                // Releases the file. Closing it can fail again after a write error, which the
                // message above already reports.
                if (sw != null)
                {
                    try { sw.Close(); } catch { }
                }
            }


        }

        private void expExcel()
        {

            string strfileName = txtFilePath.Text;
            Excel.Application xlsApp = null;
            try
            {

                if (strfileName == "")
                {
                    System.Windows.Forms.MessageBox.Show("请选择Excel文件！");
                    return;
                }
                btnExp.Enabled = false; //使导出按钮失效，防止反复点击
                progressBar1.Minimum = 0;
                // Ten steps plus one per row. The fixed values 2, 4 and 6 below mark setup stages.
                progressBar1.Maximum = 10 + dt.Rows.Count;
                progressBar1.Visible = true; //显示进度条
                //定义Excel操作对象
                xlsApp = new Excel.ApplicationClass();
                if (xlsApp == null)
                {
                    MessageBox.Show("无法创建Excel对象，可能您的机子未安装Excel");
                    return;
                }

                //设置excel是否可见，这里设为false,如果设置为ture,则在打开此对话框时候excel可见  
                xlsApp.Visible = false;
                progressBar1.Value = 2; //进度条显示值
                System.Windows.Forms.Application.DoEvents();  //强制刷新窗口

                Excel.Workbook xlsBook = null;
                Excel.Worksheet xlsSheet = null;
                // Removing an existing file first means SaveAs never meets a file already at the
                // path.
                if (File.Exists(strfileName))
                {
                    File.Delete(strfileName);
                }
                xlsBook = xlsApp.Workbooks.Add(true);
                //创建一个screen
                xlsSheet = xlsBook.Worksheets[1] as Excel.Worksheet;
                progressBar1.Value = 4; //进度条显示值
                System.Windows.Forms.Application.DoEvents();  //强制刷新窗口
                xlsSheet.Name = "Result";

                int rowNum = dt.Rows.Count;
                int colNum = dt.Columns.Count;
                // One extra row holds the header. For example, 3 rows by 2 columns give a 4 by 2
                // array, later written to A1:B4.
                String[,] saRet = new String[rowNum + 1, colNum];
                //第一行是表列名
                for (int i = 0; i < colNum; i++)
                {
                    String colname = dt.Columns[i].ColumnName;
                    saRet[0, i] = colname;
                }
                progressBar1.Value = 6; //进度条显示值
                System.Windows.Forms.Application.DoEvents();  //强制刷新窗口
                //记录集
                for (int j = 0; j < rowNum; j++)
                {
                    for (int i = 0; i < colNum; i++)
                    {
                        // DBNull becomes an empty cell. Every other value is passed as its
                        // ToString text.
                        saRet[j + 1, i] = dt.Rows[j][dt.Columns[i].ColumnName] == DBNull.Value ? "" : dt.Rows[j][dt.Columns[i].ColumnName].ToString();
                    }
                }
                // The row count always lies between 0 and Maximum, which is 10 plus the rows.
                progressBar1.Value = rowNum; //进度条显示值
                System.Windows.Forms.Application.DoEvents();  //强制刷新窗口
                // Assigning the whole array to one range makes a single COM call instead of one
                // per cell. The range runs from A1 to row rowNum+1, column colNum.
                xlsSheet.get_Range(xlsSheet.Cells[1, 1],
                    xlsSheet.Cells[rowNum + 1, colNum]).Value2 = saRet;
                xlsApp.DisplayAlerts = false;
                xlsApp.AlertBeforeOverwriting = false; //保存时会提示是否覆盖 
                xlsSheet.SaveAs(strfileName,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);


                // After Quit, the forced collections release unreferenced COM wrappers. Kill then
                // ends the process through its window handle.
                xlsApp.Quit();

                int generation = GC.GetGeneration(xlsApp);
                GC.Collect(generation);
                GC.Collect();
                Kill(xlsApp);
                xlsApp = null;
                progressBar1.Value = progressBar1.Maximum;
                System.Windows.Forms.Application.DoEvents();
                MessageBox.Show("导出Excel成功！");
                this.Close();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("导出Excel出错！错误原因：" + e.Message, "提示信息",
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                // Ends the hidden Excel that the failed step left running, unless it has already
                // gone.
                if (xlsApp != null)
                {
                    try { Kill(xlsApp); } catch { }
                }
                return;
            }

        }

        //关闭Excel进程
        public void Kill(Microsoft.Office.Interop.Excel.Application excel)
        {
            // Hwnd is Excel's main window handle. GetWindowThreadProcessId writes the owning
            // process ID into k, and that process is ended outright, along with any workbook it
            // still has open.
            IntPtr t = new IntPtr(excel.Hwnd);
            int k = 0;
            GetWindowThreadProcessId(t, out k);
            System.Diagnostics.Process p = System.Diagnostics.Process.GetProcessById(k);
            p.Kill();
        }

        private void Export_Load(object sender, EventArgs e)
        {
            // Sets the dialog to match expType each time the form loads, replacing the designer's
            // settings. The INSERT path prefills the table name from dt.TableName, which the user
            // can edit.
            if (expType == "excel")
            {
                saveFileDialog1.DefaultExt = "xlsx";
                saveFileDialog1.FileName = "expData.xlsx";
                saveFileDialog1.Filter = "Excel文件|*.xlsx";
                saveFileDialog1.Title = "只能导出至Excel文件";

                label2.Visible = false;
                txtTableName.Visible = false;
            }
            else
            {
                saveFileDialog1.DefaultExt = "txt";
                saveFileDialog1.FileName = "expData.txt";
                saveFileDialog1.Filter = "TXT文件|*.txt";
                saveFileDialog1.Title = "只能导出至TXT文件";
                
                label2.Visible = true;
                txtTableName.Text = dt.TableName;
                txtTableName.Visible = true;
            }
        }

    }
}
