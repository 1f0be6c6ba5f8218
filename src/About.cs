/*
 * Shows a fixed-size, topmost "about" dialog whose text is an HTML fragment rendered in a
 * WebBrowser docked at the top. Loading the form sends the browser to a blank page. Only when that
 * page's DocumentCompleted fires does the handler write the body markup, so the content depends on
 * that load-then-complete order. The confirm button just closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BuildSQL
{
    public class About : System.Windows.Forms.Form
    {
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.WebBrowser webBrowser1;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public About()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        #region 事件处理
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion 事件处理

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Microsoft Access 数据库(*.mdb)|*.mdb";
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new System.Drawing.Point(247, 370);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(75, 23);
            this.btnConfirm.TabIndex = 8;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Top;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(593, 362);
            this.webBrowser1.TabIndex = 9;
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(593, 403);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.btnConfirm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "About";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "关于";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.About_Load);
            this.ResumeLayout(false);

        }

        private void About_Load(object sender, EventArgs e)
        {
            // A blank page is loaded first so that webBrowser1.Document and its Body exist; the
            // real content is written in the DocumentCompleted handler.
            webBrowser1.Navigate("about:blank");
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            string text = "";
            text = "<h2>欢迎使用哈</h2> "
                + "<h3>功能</h3> "
                + "<ul> "
                + "<li>新增加  标签支持 "
                + "<li>支持Access、MySql、Oracle、SQL Server四种类型的数据库 "
                + "<li>自动生成C#、VB.Net和Java实体类 "
                + "<li>自动生连接符为“&”和“+”的INSERT,UPDATE,DELETE,SELECT语句 "
                + "<li>支持简单的数据查询 "
                + "</ul> "
                + "<h3>注意事项</h3> "
                + "<ul> "
                + "<li>Access、MySql、Oracle仅支持OLEDB数据库驱动 "
                + "<li>MySql使用的是MySql ODBC 5.1数据库驱动(必须是5.1)，驱动下载:http://dev.mysql.com/downloads/connector/odbc/5.1.html "
                + "<li>MySql增加了.Net数据库驱动(版本必须是6.5.4)，驱动下载:http://dev.mysql.com/downloads/connector/net/ "
                + "</ul> "
                + "<h3>联系</h3> "
                + "<ul> "
                + "<li>给我发个邮件吧：<a href=\"mailto:dev.contact@mail.example\">dev.contact@mail.example</a> "
                + "<li>QQ也行:100000000 "
                + "</ul>";
            // Setting InnerHtml replaces the whole body, so if DocumentCompleted fires again the
            // same content is shown, not appended.
            webBrowser1.Document.Body.InnerHtml = text;
        }
        #endregion
    }
}
#endregion
