/*
 * A form that exports stored source from a database into one SQL script. The export button queries
 * every source row, filtered by the owner only when one is given, and hands the rows to Export.
 * Export groups the rows by name, type and owner, orders each group by line number and writes each
 * group as its own block. It can also write a list of the distinct names. The form restores its
 * settings in the Load handler and saves them in FormClosing, so Config must be set in Load before
 * the form closes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Framework.ORM;
using TorsaRen.DB;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.Config;

namespace ExportProcedure
{
    public partial class MainFm : Form
    {
        #region FileFilter
        /// <summary>
        /// Both save dialogs use this filter, which offers .sql files first and then all files.
        /// </summary>
        public const string FileFilter_Sql = "sql files(*.sql)|*.sql|All files(*.*)|*.*";
        #endregion
        #region Components
        /// <summary>
        /// Config is created in MainFm_Load and is also used by MainFm_FormClosing.
        /// </summary>
        private IConfig Config { set; get; }
        #endregion
        #region Constructors

        public MainFm()
        {
            InitializeComponent();
        }

        #endregion

        private void MainFm_Load(object sender, EventArgs e)
        {
            Config = new ConfigImpl_Configuration(true);
            Config = new ConfigImpl_XML(ExApp_WinFm.GetAssistFileName(null, nameof(ExportProcedure)), true);
            // Settings are keyed by the form's Name. A missing key gives null for the text boxes
            // and true for the checkbox.
            ConnectionStringTb.Text = Config.ReadString(this.Name, "connectionString", null);
            OWNERTb.Text = Config.ReadString(this.Name, "OWNER", null);
            ToCreateOrReplaceCb.Checked = Config.ReadBoolean(this.Name, "ToCreateOrReplace", true);
        }

        private void MainFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The settings are written back on every close, whether or not an export ran.
            Config.WriteString(this.Name, "connectionString", ConnectionStringTb.Text, null);
            Config.WriteString(this.Name, "OWNER", OWNERTb.Text, null);
            Config.WriteBoolean(this.Name, "ToCreateOrReplace", ToCreateOrReplaceCb.Checked, null);
        }

        private void ExportToSelectBtn_Click(object sender, EventArgs e)
        {
            // The box keeps its old path when the dialog returns an empty name.
            string fileName = ExFileDialog.GetSaveFileName(FileFilter_Sql, null, null);
            if (!string.IsNullOrEmpty(fileName))
                ExportToFileTb.Text = fileName;
        }

        private void ProcdureListToSelectBtn_Click(object sender, EventArgs e)
        {
            string fileName = ExFileDialog.GetSaveFileName(FileFilter_Sql, null, null);
            if (!string.IsNullOrEmpty(fileName))
                ProcdureListToFileTb.Text = fileName;
        }

        private void ExportBtn_Click(object sender, EventArgs e)
        {
            // Only the connection string is required here. An empty owner means no filter, and the
            // list path is optional.
            if (string.IsNullOrEmpty(ConnectionStringTb.Text.Trim()))
            {
                ExUI.ShowErrInfo("请输出连接字符串");
                return;
            }
            // With no output path, the picker opens. If the box is still empty afterwards, the
            // export stops without a message.
            if (string.IsNullOrEmpty(ExportToFileTb.Text.Trim()))
                ExportToSelectBtn_Click(null, null);
            if (string.IsNullOrEmpty(ExportToFileTb.Text.Trim()))
                return;

            string connectionString = ConnectionStringTb.Text.Trim();
            string owner = OWNERTb.Text.Trim();
            string fileName = ExportToFileTb.Text.Trim();
            string procdureListToFileName = ProcdureListToFileTb.Text.Trim();
            bool toCreateOrReplace = ToCreateOrReplaceCb.Checked;
            IDbConnProvider dbconnPro = new DbConnProviderImpl_Oracle_MS(connectionString);
            IDbHelper orm = new ORMDbHelperImpl(dbconnPro);
            WhereList wl = new WhereList();
            // An empty owner adds no condition, so source rows from every owner are returned.
            if (!string.IsNullOrEmpty(owner))
                wl.Add(new WhereNodeString("OWNER", owner));            
            // All matching rows are loaded at once. Export does the grouping and ordering in
            // memory.
            IList<dba_source> listvalues = orm.Query<dba_source>(wl);
            // Export does not catch exceptions. A failed query or file write escapes this handler
            // rather than reaching the error branch.
            KeyText < bool> rlt= Export(listvalues, owner, toCreateOrReplace, fileName, procdureListToFileName);
            if (rlt.Key)
            {
                ExUI.ShowInfo("导出完成");
                return;
            }
            else
            {
                ExUI.ShowErrInfo("导出失败:" + rlt.Text);
                return;
            }
            
        }

        /// <summary>
        /// Builds the script for every distinct object (name, type and owner) found in values and
        /// writes it to exportFileName. The name list is written only when procdureListToFileName
        /// is given.
        /// </summary>
        private KeyText<bool> Export(IList<dba_source> values, string owner, bool toCreateOrReplace, string exportFileName, string procdureListToFileName)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder procedureNameSb = new StringBuilder();
            // Each name is removed from this set the first time it is met, so it appears once in
            // the name list.
            HashSet20<string> procedureNameSet = new HashSet20<string>(TelriRio2.Select(values, x => x.NAME));
            // Each object is a block of its own: a package's spec and body, or procedures of one name
            // in several schemas, share a name. Objects sort by name, then type (spec before body).
            foreach (Tuple<string, string, string> procedure in TelriRio2.OrderBy(new HashSet20<Tuple<string, string, string>>(TelriRio2.Select(values, x => Tuple.Create(x.NAME, x.TYPE, x.OWNER))), x => x))
            {
                // Objects are visited in sorted order, so the name list comes out in name order as
                // well.
                string procedureName = procedure.Item1;
                // A name shared by several objects is listed once.
                if (procedureNameSet.Remove(procedureName))
                {
                    procedureNameSb.Append(procedureName);
                    procedureNameSb.Append("\r\n");
                }
                // Each object rescans every row in values. The object's lines are then ordered by
                // LINE so the text comes out in source order.
                IEnumerable<dba_source> list = TelriRio2.OrderBy(TelriRio2.Where(values, x => x.NAME == procedureName && x.TYPE == procedure.Item2 && x.OWNER == procedure.Item3), x => x.LINE);
                foreach (dba_source source in list)
                {
                    string line = source.TEXT;
                    // Empty lines are kept as blank lines so the layout of the source is
                    // unchanged.
                    if (string.IsNullOrEmpty(line))
                    {
                        sb.Append(line);
                        sb.Append("\r\n");
                        continue;
                    }
                    // The ToUpper comparisons make keyword matching case-insensitive.
                    if (toCreateOrReplace)
                    {
                        string trimLine = line.Trim();
                        if (trimLine.ToUpper() == "AS")
                        {
                            sb.Append(line);
                            sb.Append("\r\n");
                        }
                        else if (trimLine.ToUpper().StartsWith("PROCEDURE"))
                        {
                            sb.Append("create or replace procedure ");
                            if (!string.IsNullOrEmpty(owner))
                            {
                                sb.Append(owner);
                                sb.Append(".");
                            }
                            sb.Append(trimLine.Substring("PROCEDURE".Length + 1).Trim());
                            sb.Append("\r\n");
                        }
                        else
                        {
                            sb.Append(line);
                            sb.Append("\r\n");
                        }
                    }
                    else
                    {
                        sb.Append(line);
                        sb.Append("\r\n");
                    }
                }
                // The "/" line ends each object's block when create-or-replace output is chosen.
                // Two blank lines then separate it from the next object.
                if (toCreateOrReplace)
                {
                    sb.Append("/");
                    sb.Append("\r\n");
                }
                sb.Append("\r\n");
                sb.Append("\r\n");
            }
            // The whole script is built in memory and written in one call. The name list is
            // written only when a path was given.
            ExIO.WriteStrToFile(exportFileName, sb.ToString());
            if (!string.IsNullOrEmpty(procdureListToFileName))
                ExIO.WriteStrToFile(procdureListToFileName, procedureNameSb.ToString());
            // Reaching this point always returns true. Failures show up only as exceptions.
            return new KeyText<bool>(true);
        }

        #region 自动生成的代码

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer-created container is disposed only on an explicit Dispose call, not
            // during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion        

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.ConnectionStringTb = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ExportToFileTb = new System.Windows.Forms.TextBox();
            this.ExportBtn = new System.Windows.Forms.Button();
            this.ExportToSelectBtn = new System.Windows.Forms.Button();
            this.ToCreateOrReplaceCb = new System.Windows.Forms.CheckBox();
            this.OWNERTb = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ProcdureListToSelectBtn = new System.Windows.Forms.Button();
            this.ProcdureListToFileTb = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ConnectionString:";
            // 
            // ConnectionStringTb
            // 
            this.ConnectionStringTb.Location = new System.Drawing.Point(22, 24);
            this.ConnectionStringTb.Name = "ConnectionStringTb";
            this.ConnectionStringTb.Size = new System.Drawing.Size(433, 22);
            this.ConnectionStringTb.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 115);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "ExportToFile:";
            // 
            // ExportToFileTb
            // 
            this.ExportToFileTb.Location = new System.Drawing.Point(22, 130);
            this.ExportToFileTb.Name = "ExportToFileTb";
            this.ExportToFileTb.Size = new System.Drawing.Size(433, 22);
            this.ExportToFileTb.TabIndex = 2;
            // 
            // ExportBtn
            // 
            this.ExportBtn.Location = new System.Drawing.Point(427, 242);
            this.ExportBtn.Name = "ExportBtn";
            this.ExportBtn.Size = new System.Drawing.Size(75, 23);
            this.ExportBtn.TabIndex = 5;
            this.ExportBtn.Text = "Export";
            this.ExportBtn.UseVisualStyleBackColor = true;
            this.ExportBtn.Click += new System.EventHandler(this.ExportBtn_Click);
            // 
            // ExportToSelectBtn
            // 
            this.ExportToSelectBtn.Location = new System.Drawing.Point(461, 130);
            this.ExportToSelectBtn.Name = "ExportToSelectBtn";
            this.ExportToSelectBtn.Size = new System.Drawing.Size(41, 23);
            this.ExportToSelectBtn.TabIndex = 3;
            this.ExportToSelectBtn.Text = "...";
            this.ExportToSelectBtn.UseVisualStyleBackColor = true;
            this.ExportToSelectBtn.Click += new System.EventHandler(this.ExportToSelectBtn_Click);
            // 
            // ToCreateOrReplaceCb
            // 
            this.ToCreateOrReplaceCb.AutoSize = true;
            this.ToCreateOrReplaceCb.Checked = true;
            this.ToCreateOrReplaceCb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToCreateOrReplaceCb.Location = new System.Drawing.Point(22, 245);
            this.ToCreateOrReplaceCb.Name = "ToCreateOrReplaceCb";
            this.ToCreateOrReplaceCb.Size = new System.Drawing.Size(228, 16);
            this.ToCreateOrReplaceCb.TabIndex = 4;
            this.ToCreateOrReplaceCb.Text = "ToCreateOrReplace(create or replace)";
            this.ToCreateOrReplaceCb.UseVisualStyleBackColor = true;
            // 
            // OWNERTb
            // 
            this.OWNERTb.Location = new System.Drawing.Point(22, 75);
            this.OWNERTb.Name = "OWNERTb";
            this.OWNERTb.Size = new System.Drawing.Size(168, 22);
            this.OWNERTb.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "OWNER:";
            // 
            // ProcdureListToSelectBtn
            // 
            this.ProcdureListToSelectBtn.Location = new System.Drawing.Point(463, 193);
            this.ProcdureListToSelectBtn.Name = "ProcdureListToSelectBtn";
            this.ProcdureListToSelectBtn.Size = new System.Drawing.Size(41, 23);
            this.ProcdureListToSelectBtn.TabIndex = 10;
            this.ProcdureListToSelectBtn.Text = "...";
            this.ProcdureListToSelectBtn.UseVisualStyleBackColor = true;
            this.ProcdureListToSelectBtn.Click += new System.EventHandler(this.ProcdureListToSelectBtn_Click);
            // 
            // ProcdureListToFileTb
            // 
            this.ProcdureListToFileTb.Location = new System.Drawing.Point(24, 193);
            this.ProcdureListToFileTb.Name = "ProcdureListToFileTb";
            this.ProcdureListToFileTb.Size = new System.Drawing.Size(433, 22);
            this.ProcdureListToFileTb.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 178);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "ProcedureList:";
            // 
            // MainFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(535, 290);
            this.Controls.Add(this.ProcdureListToSelectBtn);
            this.Controls.Add(this.ProcdureListToFileTb);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.OWNERTb);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ToCreateOrReplaceCb);
            this.Controls.Add(this.ExportToSelectBtn);
            this.Controls.Add(this.ExportBtn);
            this.Controls.Add(this.ExportToFileTb);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ConnectionStringTb);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainFm";
            this.Text = "提取存储过程";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFm_FormClosing);
            this.Load += new System.EventHandler(this.MainFm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox ConnectionStringTb;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox ExportToFileTb;
        private System.Windows.Forms.Button ExportBtn;
        private System.Windows.Forms.Button ExportToSelectBtn;
        /// <summary>
        /// This container holds designer-created components and is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox ToCreateOrReplaceCb;
        private System.Windows.Forms.TextBox OWNERTb;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button ProcdureListToSelectBtn;
        private System.Windows.Forms.TextBox ProcdureListToFileTb;
        private System.Windows.Forms.Label label4;

        #endregion

    }
}
