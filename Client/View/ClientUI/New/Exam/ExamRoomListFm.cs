/*
 * Shows the current examination's exam rooms in a grid and lets the user add, edit, delete and
 * reorder them. The Load handler creates the grid binding that every other handler reads through
 * CurrentSelect and DataSource, so it has to run before any button or link handler. Each
 * successful change goes back through LoadData, which refetches the rooms, rebinds the grid and
 * refreshes the button states. After an edit or a move, the affected row is selected again by
 * matching its AutoId in the new data source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX.BizLogic;
using Data;
using Data.Exam;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;

namespace View.ClientUI.New.Exam
{
    public class ExamRoomListFm : Form
    {
        /// <summary>
        /// Grid binding for dgvExamRooms. It stays null until the Load handler assigns it.
        /// </summary>
        private IGridViewBind<EnVCExamRoom> examRoomsGridViewBind;

        private IContainer components = null;
        private Panel panel1;
        private ExDataGridView dgvExamRooms;
        private Button btnDelete;
        private Button btnEdit;
        private Button btnAdd;
        private Label labeltop;
        private DataGridViewTextBoxColumn 序号;
        private DataGridViewTextBoxColumn 考试场地;
        private DataGridViewTextBoxColumn 安排班级;
        private Panel panel2;
        private Label label1;
        private LinkLabel linkDown;
        private Label label2;
        private LinkLabel linkUp;

        public ExamRoomListFm()
        {
            InitializeComponent();
        }

        private void ExamRoomListFm_Load(object sender, EventArgs e)
        {
            this.examRoomsGridViewBind = new GridViewBind<EnVCExamRoom>(dgvExamRooms, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

            // Without a selected examination, no rooms are loaded and Add is disabled, so the user
            // cannot add rooms to nothing.
            if (VC4WinFmApp.SolutionEngine.Examination != null)
                LoadData();
            else
            {
                this.btnAdd.Enabled = false;
                ExUI.ShowErrInfo("No exam has been selected.");
            }

            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void LoadData()
        {
            IList<EnVCExamRoom> list = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.ExamRooms(false);
            // Each fetched room is given the current examination before binding, so every row
            // carries the exam it belongs to.
            foreach (EnVCExamRoom item in list)
                item.Exam = VC4WinFmApp.SolutionEngine.Examination;

            // The list passes through ReSequence before it is bound. The grid's first column
            // displays each room's Sequence property.
            this.examRoomsGridViewBind.Binding(SequenceHelper.ReSequence<EnVCExamRoom>(list));

            // Button states are recalculated after every reload, because rebinding can change or
            // clear the selection.
            this.InitButtonStatus();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            ExamRoomsAddFm form = new ExamRoomsAddFm();
            DialogResult result = form.ShowDialog();

            if (result == DialogResult.OK)
                this.LoadData();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            ExamRoomEditFm form = new ExamRoomEditFm();
            form.ExamRoom = this.examRoomsGridViewBind.CurrentSelect;
            DialogResult result = form.ShowDialog();

            if (result == DialogResult.OK)
            {
                LoadData();
                // The reload rebinds the grid, so the edited room is found again by AutoId.
                // FirstOrDefault yields null if no room matches.
                this.examRoomsGridViewBind.Current = TelriRio2.FirstOrDefault<EnVCExamRoom>(this.examRoomsGridViewBind.DataSource, item => item.AutoId == form.ExamRoom.AutoId);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            string msg = "Delete the selected exam room?" + VC4WinFmApp.ProgrameConfirmStr;
            // Nothing happens if the user declines the confirmation.
            if (VC4WinFmApp.Confirm(msg))
            {
                KeyText<bool> result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.DeleteExamRoom(this.examRoomsGridViewBind.CurrentSelect);

                // On failure the grid is not reloaded, and the message returned with the result is
                // shown instead.
                if (result.Key)
                    this.LoadData();
                else
                    ExUI.ShowErrInfo(result.Text);
            }
        }

        private void ExamRooms_DoubleClick(object sender, EventArgs e)
        {
            // A double-click on a row goes through the Edit button's click handler.
            ExControl.ControlClick(this.btnEdit);
        }

        private void ExamRooms_SelectionChanged(object sender, EventArgs e)
        {
            InitButtonStatus();
        }

        private void InitButtonStatus()
        {
            // Edit and Delete are enabled only while a row is selected.
            this.btnEdit.Enabled = !(this.examRoomsGridViewBind.CurrentSelect == null);
            this.btnDelete.Enabled = !(this.examRoomsGridViewBind.CurrentSelect == null);
        }
        private void linkUp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChangeSquence(true);
        }

        private void linkDown_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChangeSquence(false);
        }

        /// <summary>
        /// GetChangeItem picks the room to swap with in the chosen direction. If it returns a room
        /// with the current room's AutoId, nothing is updated. The grid reloads only when
        /// UpdateSequence reports success in Key.
        /// </summary>
        private void ChangeSquence(bool isUp = true)
        {
            EnVCExamRoom current = this.examRoomsGridViewBind.CurrentSelect;
            if (current != null)
            {
                EnVCExamRoom change = SequenceHelper.GetChangeItem<EnVCExamRoom>(
                    current, this.examRoomsGridViewBind.DataSource, isUp);

                if (change.AutoId != current.AutoId &&
                    SequenceHelper.UpdateSequence<EnVCExamRoom>(current, change).Key)
                {
                    this.LoadData();
                    // current was captured before LoadData, so its AutoId still identifies the
                    // moved room in the rebound list.
                    this.examRoomsGridViewBind.Current = TelriRio2.FirstOrDefault<EnVCExamRoom>(this.examRoomsGridViewBind.DataSource, item => item.AutoId == current.AutoId);
                }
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
        /// The three columns bind Sequence, Name and ClassNames by DataPropertyName. The grid is
        /// read-only with full-row selection, so rooms change only through the buttons and the move
        /// links.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.btnDelete = new Button();
            this.btnEdit = new Button();
            this.btnAdd = new Button();
            this.dgvExamRooms = new ExDataGridView();
            this.序号 = new DataGridViewTextBoxColumn();
            this.考试场地 = new DataGridViewTextBoxColumn();
            this.安排班级 = new DataGridViewTextBoxColumn();
            this.labeltop = new Label();
            this.panel2 = new Panel();
            this.label1 = new Label();
            this.linkDown = new LinkLabel();
            this.label2 = new Label();
            this.linkUp = new LinkLabel();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.dgvExamRooms)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.btnEdit);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 30);
            this.panel1.Margin = new Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(742, 50);
            this.panel1.TabIndex = 0;
            // 
            // btnDelete
            // 
            this.btnDelete.Cursor = Cursors.Default;
            this.btnDelete.Location = new Point(272, 12);
            this.btnDelete.Margin = new Padding(2);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(95, 28);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new Point(158, 12);
            this.btnEdit.Margin = new Padding(2);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(95, 28);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new Point(24, 12);
            this.btnAdd.Margin = new Padding(2);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(112, 28);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "Add exam rooms";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // dgvExamRooms
            // 
            this.dgvExamRooms.AllowUserToAddRows = false;
            this.dgvExamRooms.AllowUserToDeleteRows = false;
            this.dgvExamRooms.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvExamRooms.BackgroundColor = Color.White;
            this.dgvExamRooms.BorderStyle = BorderStyle.None;
            this.dgvExamRooms.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            this.dgvExamRooms.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font(Control.DefaultFont.FontFamily, 12F);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.ActiveCaption;
            headerStyle.SelectionForeColor = SystemColors.Desktop;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dgvExamRooms.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dgvExamRooms.ColumnHeadersHeight = 40;
            this.dgvExamRooms.Columns.AddRange(new DataGridViewColumn[] {
                this.序号,
                this.考试场地,
                this.安排班级});
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font(Control.DefaultFont.FontFamily, 10.5F);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            cellStyle.SelectionForeColor = SystemColors.Desktop;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.dgvExamRooms.DefaultCellStyle = cellStyle;
            this.dgvExamRooms.Dock = DockStyle.Fill;
            this.dgvExamRooms.GridColor = SystemColors.ControlDarkDark;
            this.dgvExamRooms.Location = new Point(0, 80);
            this.dgvExamRooms.Margin = new Padding(2);
            this.dgvExamRooms.Name = "dgvExamRooms";
            this.dgvExamRooms.ReadOnly = true;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font(Control.DefaultFont.FontFamily, 10.5F);
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            rowHeaderStyle.SelectionForeColor = SystemColors.Desktop;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dgvExamRooms.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dgvExamRooms.RowHeadersVisible = false;
            rowsStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowsStyle.Font = new Font(Control.DefaultFont.FontFamily, 10.5F);
            rowsStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            rowsStyle.WrapMode = DataGridViewTriState.True;
            this.dgvExamRooms.RowsDefaultCellStyle = rowsStyle;
            this.dgvExamRooms.RowTemplate.Height = 40;
            this.dgvExamRooms.RowTemplate.Resizable = DataGridViewTriState.False;
            this.dgvExamRooms.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvExamRooms.Size = new Size(742, 304);
            this.dgvExamRooms.TabIndex = 1;
            this.dgvExamRooms.SelectionChanged += new EventHandler(this.ExamRooms_SelectionChanged);
            this.dgvExamRooms.DoubleClick += new EventHandler(this.ExamRooms_DoubleClick);
            // 
            // 序号
            // 
            this.序号.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.序号.DataPropertyName = "Sequence";
            this.序号.FillWeight = 20F;
            this.序号.HeaderText = "序号";
            this.序号.Name = "序号";
            this.序号.ReadOnly = true;
            // 
            // 考试场地
            // 
            this.考试场地.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.考试场地.DataPropertyName = "Name";
            this.考试场地.FillWeight = 40F;
            this.考试场地.HeaderText = "考试场地";
            this.考试场地.Name = "考试场地";
            this.考试场地.ReadOnly = true;
            // 
            // 安排班级
            // 
            this.安排班级.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.安排班级.DataPropertyName = "ClassNames";
            this.安排班级.FillWeight = 40F;
            this.安排班级.HeaderText = "Arranged classes";
            this.安排班级.Name = "安排班级";
            this.安排班级.ReadOnly = true;
            // 
            // labeltop
            // 
            this.labeltop.BackColor = SystemColors.Control;
            this.labeltop.Dock = DockStyle.Top;
            this.labeltop.Font = new Font(Control.DefaultFont.FontFamily, 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labeltop.Location = new Point(0, 0);
            this.labeltop.Name = "labeltop";
            this.labeltop.Size = new Size(742, 30);
            this.labeltop.TabIndex = 22;
            this.labeltop.Text = "Exam rooms";
            this.labeltop.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.linkDown);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.linkUp);
            this.panel2.Location = new Point(594, 26);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(148, 24);
            this.panel2.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.ForeColor = SystemColors.ControlDarkDark;
            this.label1.Location = new Point(20, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(35, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "Move:";
            // 
            // linkDown
            // 
            this.linkDown.ActiveLinkColor = Color.Blue;
            this.linkDown.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.linkDown.AutoSize = true;
            this.linkDown.LinkBehavior = LinkBehavior.NeverUnderline;
            this.linkDown.LinkColor = Color.Blue;
            this.linkDown.Location = new Point(103, 9);
            this.linkDown.Name = "linkDown";
            this.linkDown.Size = new Size(41, 12);
            this.linkDown.TabIndex = 7;
            this.linkDown.TabStop = true;
            this.linkDown.Text = "Down";
            this.linkDown.VisitedLinkColor = Color.Blue;
            this.linkDown.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkDown_LinkClicked);
            // 
            // label2
            // 
            this.label2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.ForeColor = SystemColors.ControlDarkDark;
            this.label2.Location = new Point(92, 9);
            this.label2.Name = "label2";
            this.label2.Size = new Size(11, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "|";
            // 
            // linkUp
            // 
            this.linkUp.ActiveLinkColor = Color.Blue;
            this.linkUp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.linkUp.AutoSize = true;
            this.linkUp.LinkBehavior = LinkBehavior.NeverUnderline;
            this.linkUp.LinkColor = Color.Blue;
            this.linkUp.Location = new Point(54, 9);
            this.linkUp.Name = "linkUp";
            this.linkUp.Size = new Size(41, 12);
            this.linkUp.TabIndex = 7;
            this.linkUp.TabStop = true;
            this.linkUp.Text = "Up";
            this.linkUp.VisitedLinkColor = Color.Blue;
            this.linkUp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkUp_LinkClicked);
            // 
            // ExamRoomListFm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(742, 384);
            this.Controls.Add(this.dgvExamRooms);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Margin = new Padding(2);
            this.Name = "ExamRoomListFm";
            this.Text = "Exam Room List";
            this.Load += new EventHandler(this.ExamRoomListFm_Load);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvExamRooms)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
