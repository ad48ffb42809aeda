/*
 * Lists the lesson acts that the schedule engine reports as locked, one grid row per act, and lets
 * the user lock or unlock the selected acts. On load, a grid binding is created over SquadLsnGrid.
 * It is filled with ViewLockedEntityAndAct wrappers, each built from the base-data provider, the
 * current lesson provider and one locked act. The toolbar handlers read the binding's selection
 * and send the qualifying acts to the engine's schedule manager. On success they change the acts'
 * IsLocked flags in memory and refresh the grid instead of reloading it. Double-clicking a row
 * opens schedule forms for the squads of that act's lesson.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Framework.GridBind;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX.BizLogic;

namespace CalnoVia.MINEREX4.NewUI
{
    internal class LockActMngFm : Form
    {
        /// <summary>
        /// Created in the Load handler; the click and double-click handlers read its selection and
        /// current row, so they depend on Load having run first.
        /// </summary>
        IGridViewBind<ViewLockedEntityAndAct> squadLsnGridViewBind;

        private IContainer components;
        private ToolStrip MTool;
        private ToolStripButton LockTs;
        private ToolStripButton unLockTs;
        private ToolStripSeparator toolStripSeparator2;
        private DataGridView SquadLsnGrid;

        public LockActMngFm()
        {
            InitializeComponent();
        }

        private void LockActMngFm_Load(object sender, EventArgs e)
        {
            // This binding must exist before DisplayLockActs runs, because that method fills the
            // grid through this field.
            squadLsnGridViewBind = new GridViewBind<ViewLockedEntityAndAct>(SquadLsnGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

            this.DisplayLockActs();

            new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig, "训练营课程编辑-教学环节锁定管理");
        }

        void DisplayLockActs() 
        {
            var provider = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
            var provider_lesson = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson();

            var acts = VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetLockedActs();

            List<ViewLockedEntityAndAct> actviews = new List<ViewLockedEntityAndAct>();
            foreach (var a in acts)
                actviews.Add(new ViewLockedEntityAndAct(provider, provider_lesson, a));

            squadLsnGridViewBind.Binding(actviews);
        }

        private void LockTs_Click(object sender, EventArgs e)
        {
            List<EnVCLessonAct> locakics = new List<EnVCLessonAct>();
            foreach (var c in squadLsnGridViewBind.SelectedObjects)
            {
                // Pre-scheduled and already-locked acts are left out. For example, if three acts
                // are selected and one is pre-scheduled and one is already locked, only one act is
                // sent.
                if (c.Act.IsPreSchedule)
                    continue;

                if (!c.Act.IsLocked)
                    locakics.Add(c.Act);
            }

            // When nothing qualifies, the engine is not called and no message is shown.
            if (locakics.Count == 0)
                return;

            var r = VC4WinFmApp.SolutionEngine.scheduleMngImpl.LockActs(locakics);
            // On failure the flags are left untouched and the result's Text is appended to the
            // error message.
            if (r.Key)
            {
                foreach (var c in squadLsnGridViewBind.SelectedObjects)
                {
                    if (!c.Act.IsLocked)
                        c.Act.IsLocked = true;
                }

                squadLsnGridViewBind.Refresh();
            }
            else
            {
                TorsaRen.Extend.ExUI.ShowErrInfo("锁定失败！" + r.Text);
            }
        }

        private void unLockTs_Click(object sender, EventArgs e)
        {
            List<EnVCLessonAct> locakics = new List<EnVCLessonAct>();
            foreach (var c in squadLsnGridViewBind.SelectedObjects)
            {
                // Unlike the lock handler, this one does not skip pre-scheduled acts; every
                // selected act that is locked is sent.
                if (c.Act.IsLocked)
                    locakics.Add(c.Act);
            }

            if (locakics.Count == 0)
                return;

            var r = VC4WinFmApp.SolutionEngine.scheduleMngImpl.UnLockActs(locakics);
            if (r.Key)
            {
                foreach (var c in squadLsnGridViewBind.SelectedObjects)
                {
                    if (c.Act.IsLocked)
                        c.Act.IsLocked = false;
                }

                squadLsnGridViewBind.Refresh();
            }
            else
            {
                TorsaRen.Extend.ExUI.ShowErrInfo("取消锁定失败！" + r.Text);
            }
        }

        private void SquadLsnGrid_DoubleClick(object sender, EventArgs e)
        {
            var scr = squadLsnGridViewBind.Current;
            if (scr != null)
            {
                var provider_lesson = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson();
                var provider = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
                var les = provider_lesson.TryGetLesson(scr.Act.LessonId);
                // Opens a separate schedule form for each squad of the act's lesson, each form
                // scoped to that single squad.
                foreach (var si in les.EachSquadId())
                {
                    var squ = provider.TryGetSquad(si);
                    VC4WinFmApp.OpenScheduleFm(this, new RefScheduleArgs() { Value = new List<IRootEntity>() { squ } });
                }

            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; it also wires the Load, click and double-click handlers, which is how
        /// the methods above are reached.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LockActMngFm));
            this.MTool = new ToolStrip();
            this.LockTs = new ToolStripButton();
            this.unLockTs = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.SquadLsnGrid = new DataGridView();
            this.MTool.SuspendLayout();
            ((ISupportInitialize)(this.SquadLsnGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // MTool
            // 
            this.MTool.BackColor = SystemColors.Control;
            this.MTool.ImageScalingSize = new Size(32, 32);
            this.MTool.Items.AddRange(new ToolStripItem[] {
                this.LockTs,
                this.unLockTs,
                this.toolStripSeparator2});
            this.MTool.Location = new Point(0, 0);
            this.MTool.Name = "MTool";
            this.MTool.Size = new Size(472, 39);
            this.MTool.TabIndex = 0;
            this.MTool.Text = "toolStrip1";
            // 
            // LockTs
            // 
            this.LockTs.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.LockTs.Image = ((Image)(resources.GetObject("LockTs.Image")));
            this.LockTs.ImageTransparentColor = Color.Magenta;
            this.LockTs.Name = "LockTs";
            this.LockTs.Size = new Size(36, 36);
            this.LockTs.Text = "锁定";
            this.LockTs.Click += new EventHandler(this.LockTs_Click);
            // 
            // unLockTs
            // 
            this.unLockTs.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.unLockTs.Image = ((Image)(resources.GetObject("unLockTs.Image")));
            this.unLockTs.ImageTransparentColor = Color.Magenta;
            this.unLockTs.Name = "unLockTs";
            this.unLockTs.Size = new Size(36, 36);
            this.unLockTs.Text = "取消锁定";
            this.unLockTs.Click += new EventHandler(this.unLockTs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // SquadLsnGrid
            // 
            this.SquadLsnGrid.AllowDrop = true;
            this.SquadLsnGrid.AllowUserToAddRows = false;
            this.SquadLsnGrid.AllowUserToDeleteRows = false;
            this.SquadLsnGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.SquadLsnGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SquadLsnGrid.Dock = DockStyle.Fill;
            this.SquadLsnGrid.Location = new Point(0, 39);
            this.SquadLsnGrid.Name = "SquadLsnGrid";
            this.SquadLsnGrid.ReadOnly = true;
            this.SquadLsnGrid.RowTemplate.Height = 23;
            this.SquadLsnGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.SquadLsnGrid.Size = new Size(472, 231);
            this.SquadLsnGrid.TabIndex = 1;
            this.SquadLsnGrid.DoubleClick += new EventHandler(this.SquadLsnGrid_DoubleClick);
            // 
            // LockActMngFm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(472, 270);
            this.Controls.Add(this.SquadLsnGrid);
            this.Controls.Add(this.MTool);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(480, 297);
            this.Name = "LockActMngFm";
            this.Text = "教学环节锁定管理";
            this.Load += new EventHandler(this.LockActMngFm_Load);
            this.MTool.ResumeLayout(false);
            this.MTool.PerformLayout();
            ((ISupportInitialize)(this.SquadLsnGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
