/*
 * Lists server-side plan backups in a grid and restores the chosen one into the solution currently
 * open in the client. The owner calls LoadServerBackup with the backup list, which binds the grid
 * and sizes its columns. A click on the button starts the shared BackgroundWorker, which runs
 * RecoveryData off the UI thread. RecoveryData snapshots and then deletes the solution's local
 * rows and calls VCClientAppCommon.RecoveryData. If the restore returns true the process exits.
 * Otherwise any snapshot rows that are missing are written back, and the completion handler
 * re-enables the button and shows any error.
 */
using CalnoVia.MINEREX;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data;
using Data.RecoveryData;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using View.ClientUI.VC3;

namespace View.ClientUI.VC3
{
    /// <summary>
    /// Lists the plan backups kept on the server and restores the chosen one into the current
    /// solution.
    /// </summary>
    public class ServerSolution : Form
    {
        /// <summary>
        /// Null until LoadServerBackup runs; each call to LoadServerBackup replaces it with a new
        /// binder over the same grid.
        /// </summary>
        GridViewBind<RecoverySolution> SquadGridViewBind;
        /// <summary>
        /// One worker is created in the constructor and reused for every restore; its handlers are
        /// attached on each click rather than here.
        /// </summary>
        public BackgroundWorker backgroundWorker;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServerSolution()
        {
            // Must come first, because label1 and the grid only exist after InitializeComponent.
            InitializeComponent();
            this.backgroundWorker = new BackgroundWorker();
            // Stays hidden until Progress runs.
            label1.Visible = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadServerBackup(List<RecoverySolution> dataList)
        {
            // Binding has to happen before AutoSizeColumn, which indexes column 1 and would throw
            // on a grid with fewer than two columns.
            SquadGridViewBind = new GridViewBind<RecoverySolution>(SquadGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0);
            SquadGridViewBind.Binding(dataList);
            AutoSizeColumn(this.SquadGrid);
            // The instance is not stored; it is only constructed with this form and the client
            // config.
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AutoSizeColumn(DataGridView dgViewFiles)
        {
            // Holds the total of the content-fitted widths, which is compared with the grid's
            // width below.
            int columnwidthsum = 0;
            for (int i = 0; i < dgViewFiles.Columns.Count; i++)
            {
                // AllCells fits each column to its header and every cell, so the sum reflects the
                // widest content.
                dgViewFiles.AutoResizeColumn(i, DataGridViewAutoSizeColumnMode.AllCells);
                columnwidthsum += dgViewFiles.Columns[i].Width;
            }
            // E.g. widths 250 + 250 + 200 = 700 exceed a grid 649 wide, so the columns keep their
            // sizes and scroll; a smaller sum is stretched to fill.
            if (columnwidthsum > dgViewFiles.Size.Width)
                dgViewFiles.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            else
                dgViewFiles.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Needs at least two columns. Freezing column 1 also freezes column 0, so both stay
            // visible when scrolling sideways.
            dgViewFiles.Columns[1].Frozen = true;
        }

        protected System.Windows.Forms.DataGridView SquadGrid;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnRecovery_Click(object sender, EventArgs e)
        {
            if (this.SquadGrid.SelectedCells != null)
            {
                backgroundWorker.WorkerSupportsCancellation = true;
                backgroundWorker.WorkerReportsProgress = true;
                // The same worker is reused on every click, so removing the handlers before adding
                // them keeps exactly one of each attached. Without this, a second restore would
                // run RecoveryData twice.
                backgroundWorker.DoWork -= new DoWorkEventHandler(RecoveryData);
                backgroundWorker.ProgressChanged -= new ProgressChangedEventHandler(Progress);
                backgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                backgroundWorker.DoWork += new DoWorkEventHandler(RecoveryData);
                backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(Progress);
                backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                // DoWork runs RecoveryData on a pool thread. Because the worker is started from
                // the UI thread, ProgressChanged and RunWorkerCompleted are raised back on the UI
                // thread.
                backgroundWorker.RunWorkerAsync();
                // The button stays disabled until RunWorkerCompleted, so a second click cannot
                // call RunWorkerAsync while the worker is busy, which would throw.
                this.btnRecovery.Enabled = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after every finish, including one where RecoveryData threw. That exception
            // arrives here as e.Error rather than crashing the app.
            this.btnRecovery.Enabled = true;
            if (e.Error != null)
                MessageBox.Show(e.Error.Message);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Progress(object sender, ProgressChangedEventArgs e)
        {
            // Nothing in this form hides the label again once it is shown.
            label1.Visible = true;
        }

        /// <summary>
        /// 恢复服务器端备份的数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RecoveryData(object sender, DoWorkEventArgs e)
        {
            // If no row is current, CurrentRow is null and this throws; the failure then reaches
            // the completion handler through e.Error.
            int rows = this.SquadGrid.CurrentRow.Index;
            // The FAutoId cell (the backup's 编号, the column RecoverySolution binds) must hold an
            // integer, since it goes through Convert.ToInt32 below.
            string autoId = SquadGrid.Rows[rows].Cells["FAutoId"].Value.ToString();
            // The rows cleared below are read first, so a restore that ends without writing the
            // solution can put them back: the R types write their AutoId as a plain column, and
            // the update adds the solution columns REnVCSolution lacks.
            var dbHelper = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.ThisModule.BizLogic.DbHelper;
            // Kept in a variable because the finally block reuses it to check whether the solution
            // row still exists.
            var solutionWhere = new WhereList { new WhereNodeInt("AutoId", CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution.AutoId) };
            // The three reads below take a snapshot before anything is deleted.
            EnVCSolution solution = dbHelper.Get<EnVCSolution>(CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution.AutoId);
            IList<REnVCSolution> solutionRows = dbHelper.Query<REnVCSolution>(solutionWhere);
            IList<REnVCSolutionCfg> cfgRows = dbHelper.Query<REnVCSolutionCfg>(new WhereList { new WhereNodeInt("SolutionId", CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution.AutoId) });
            //清空本地的数据
            CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.ThisModule.BizLogic.DbHelper.Delete_Where<EnVCSolution>(new WhereList { new WhereNodeInt("AutoId", CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution.AutoId) });
            // Config rows are keyed by SolutionId, which carries the same id used as AutoId for
            // the solution.
            CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.ThisModule.BizLogic.DbHelper.Delete_Where<EnVCSolutionCfg>(new WhereList { new WhereNodeInt("SolutionId", CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution.AutoId) });
            // Stays false if the call below throws, so the finally block still treats the restore
            // as failed.
            bool restored = false;
            try
            {
                // The first id is the backup chosen in the grid; the second is the solution it is
                // restored into.
                restored = VCClientAppCommon.RecoveryData(
                    CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.GetDataProviderBaseData(),
                    CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.ThisModule.BizLogic.DataPacketBuilder,
                    Convert.ToInt32(autoId),
                    CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution.AutoId);
            }
            finally
            {
                // Example: if the restore throws after it has already written the solution row,
                // the count is 1 and nothing is re-added. If it fails before that, the count is 0
                // and the snapshot goes back. An exception still propagates after this block.
                if (!restored && dbHelper.GetCount<EnVCSolution>(solutionWhere) == 0)
                {
                    dbHelper.Add_List(solutionRows);
                    dbHelper.Update(solution);
                    dbHelper.Add_List(cfgRows);
                }
            }
            if (restored)
            {
                // Exits only when the restore returns true; otherwise the worker completes and the
                // button is enabled again.
                Environment.Exit(Environment.ExitCode);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The grid is docked inside a 288-pixel top panel, leaving the button and label in the
        /// remaining strip of the 334-pixel client area.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.SquadGrid = new System.Windows.Forms.DataGridView();
            this.btnRecovery = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SquadGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SquadGrid
            // 
            this.SquadGrid.AllowUserToAddRows = false;
            this.SquadGrid.AllowUserToDeleteRows = false;
            this.SquadGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.SquadGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SquadGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SquadGrid.Location = new System.Drawing.Point(0, 0);
            this.SquadGrid.Name = "SquadGrid";
            this.SquadGrid.ReadOnly = true;
            this.SquadGrid.RowTemplate.Height = 23;
            this.SquadGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SquadGrid.Size = new System.Drawing.Size(649, 288);
            this.SquadGrid.TabIndex = 2;
            // 
            // btnRecovery
            // 
            this.btnRecovery.Location = new System.Drawing.Point(491, 295);
            this.btnRecovery.Name = "btnRecovery";
            this.btnRecovery.Size = new System.Drawing.Size(155, 31);
            this.btnRecovery.TabIndex = 3;
            this.btnRecovery.Text = "恢复服务端备份的方案";
            this.btnRecovery.UseVisualStyleBackColor = true;
            this.btnRecovery.Click += new System.EventHandler(this.btnRecovery_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SquadGrid);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(649, 288);
            this.panel1.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 304);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "正在恢复数据";
            // 
            // ServerSolution
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(649, 334);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnRecovery);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerSolution";
            this.Text = "服务器存储的方案列表";
            ((System.ComponentModel.ISupportInitialize)(this.SquadGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private IContainer components;
        /// <summary>
        /// Its Enabled state doubles as the busy flag between a click and RunWorkerCompleted.
        /// </summary>
        private Button btnRecovery;
        private Panel panel1;
        private Label label1;
    }
}
