using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using Data.Common;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using View.ClientUI.Class;
using View.ClientUI.Class.Export;
using View.ClientUI.New.Print;

namespace View.ClientUI.New.ViewSchedule
{
    /// <summary>
    /// 批量导出课表: the timetables of the ticked classes, teachers or rooms, exported to one
    /// workbook with a sheet each, or printed through the print preview.
    /// </summary>
    public class ScheduleBatchExportFm : Form
    {
        private IContainer components = null;
        private Label labeltop;
        private Panel panel1;
        private RadioButton radSquad;
        private RadioButton radTeacher;
        private RadioButton radClassroom;
        private CheckBox chkAll;
        private Button btnExcel;
        private Button btnPrint;
        private TreeView tvEntity;

        public ScheduleBatchExportFm()
        {
            InitializeComponent();
        }

        private void ScheduleBatchExportFm_Load(object sender, EventArgs e)
        {
            this.LoadTree();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
            if (AgencyInfo.IsSeller)
            {
                this.btnExcel.Enabled = false;
                this.btnPrint.Enabled = false;
            }
        }

        private TreeTypeEnum EntityType
        {
            get { return this.radTeacher.Checked ? TreeTypeEnum.教师 : (this.radClassroom.Checked ? TreeTypeEnum.教学场所 : TreeTypeEnum.班级); }
        }

        private void LoadTree()
        {
            this.tvEntity.Nodes.Clear();
            this.chkAll.Checked = false;
            EntityTreeNode root;
            switch (this.EntityType)
            {
                case TreeTypeEnum.教师:
                    root = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTeacherTree(EntityTreeTarget.Export, TeacherType.All);
                    break;
                case TreeTypeEnum.教学场所:
                    root = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForClassroomList();
                    break;
                default:
                    root = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForSquadList(null);
                    break;
            }
            if (root != null)
                this.tvEntity.Nodes.AddRange(new List<TreeNode>(TreeNodeHelper.CreateAllNodes(root.Nodes)).ToArray());
        }

        private void radType_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked) this.LoadTree();
        }

        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            this.SetChecked(this.tvEntity.Nodes, this.chkAll.Checked);
        }

        private void SetChecked(TreeNodeCollection nodes, bool value)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = value;
                this.SetChecked(node.Nodes, value);
            }
        }

        private void tvEntity_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.Unknown) return;
            this.SetChecked(e.Node.Nodes, e.Node.Checked);
        }

        /// <summary>
        /// The ticked entities once each, in tree order. A teacher can stand in several groups.
        /// </summary>
        private List<IRootEntity> CheckedEntities()
        {
            var result = new List<IRootEntity>();
            var ids = new List<long>();
            this.CollectChecked(this.tvEntity.Nodes, result, ids);
            return result;
        }

        private void CollectChecked(TreeNodeCollection nodes, List<IRootEntity> result, List<long> ids)
        {
            foreach (TreeNode node in nodes)
            {
                EntityIdf idf = node.Tag as EntityIdf;
                if (node.Checked && idf != null && !ids.Contains(idf.EntityId))
                {
                    IRootEntity entity = idf.GetEntity() as IRootEntity;
                    if (entity != null)
                    {
                        ids.Add(idf.EntityId);
                        result.Add(entity);
                    }
                }
                this.CollectChecked(node.Nodes, result, ids);
            }
        }

        private List<IRootEntity> GetEntities()
        {
            if (VC4WinFmApp.SolutionEngine.IsActChange())
            {
                ExUI.ShowInfo("请先保存数据!");
                return null;
            }
            List<IRootEntity> entities = this.CheckedEntities();
            if (entities.Count == 0)
            {
                ExUI.ShowErrInfo("请勾选要导出的课表");
                return null;
            }
            return entities;
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            List<IRootEntity> entities = this.GetEntities();
            if (entities == null) return;
            string path = ExFileDialog.GetSaveFileName("Excel文件(*.xlsx)|*.xlsx", VC4WinFmApp.SolutionEngine.Solution.Name + "_课表", VC4WinFmApp.Path_ScheduleOutput);
            if (string.IsNullOrEmpty(path)) return;

            VcViewConfigItem config = VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg[entities[0].GetType()].Clone();
            config.PagerType = ExcelSettingType.单A4横向;
            if (ExportHelper.ExportToExcel(entities, config, path, this.EntityType))
                ExUI.ShowInfo("课表导出完成！");
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            List<IRootEntity> entities = this.GetEntities();
            if (entities == null) return;
            PrintPreviewFm fm = new PrintPreviewFm();
            foreach (IRootEntity entity in entities)
                fm.Entitys.Add(entity);
            fm.EntityType = this.EntityType;
            fm.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labeltop = new Label { Dock = DockStyle.Top, Font = new Font("微软雅黑", 14F, FontStyle.Bold), Height = 40, Text = "批量导出课表", TextAlign = ContentAlignment.MiddleLeft };
            this.radSquad = new RadioButton { AutoSize = true, Checked = true, Location = new Point(10, 10), Text = "班级课表" };
            this.radSquad.CheckedChanged += new EventHandler(this.radType_CheckedChanged);
            this.radTeacher = new RadioButton { AutoSize = true, Location = new Point(100, 10), Text = "教师课表" };
            this.radTeacher.CheckedChanged += new EventHandler(this.radType_CheckedChanged);
            this.radClassroom = new RadioButton { AutoSize = true, Location = new Point(190, 10), Text = "场地课表" };
            this.radClassroom.CheckedChanged += new EventHandler(this.radType_CheckedChanged);
            this.chkAll = new CheckBox { AutoSize = true, Location = new Point(290, 10), Text = "全选" };
            this.chkAll.CheckedChanged += new EventHandler(this.chkAll_CheckedChanged);
            this.btnExcel = new Button { Location = new Point(370, 6), Size = new Size(90, 28), Text = "导出Excel" };
            this.btnExcel.Click += new EventHandler(this.btnExcel_Click);
            this.btnPrint = new Button { Location = new Point(470, 6), Size = new Size(90, 28), Text = "打印" };
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            this.panel1 = new Panel { Dock = DockStyle.Top, Height = 40 };
            this.panel1.Controls.AddRange(new Control[] { this.radSquad, this.radTeacher, this.radClassroom, this.chkAll, this.btnExcel, this.btnPrint });
            this.tvEntity = new TreeView { CheckBoxes = true, Dock = DockStyle.Fill };
            this.tvEntity.AfterCheck += new TreeViewEventHandler(this.tvEntity_AfterCheck);
            this.SuspendLayout();
            this.ClientSize = new Size(800, 560);
            this.Controls.Add(this.tvEntity);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Font = new Font("微软雅黑", 10F);
            this.Name = "ScheduleBatchExportFm";
            this.Text = "批量导出课表";
            this.Load += new EventHandler(this.ScheduleBatchExportFm_Load);
            this.ResumeLayout(false);
        }
    }
}
