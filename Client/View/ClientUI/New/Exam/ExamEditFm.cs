/*
 * Dialog for adding or editing an examination period with a name, begin and end dates and an
 * active flag. To edit, the caller sets Examination before showing the form, and Load copies it
 * into the controls; otherwise the fields start empty. OK builds a fresh object from the controls,
 * and Save rejects it if another period clashes, or else adds or modifies it through
 * ExaminationMng. On success the dialog closes with OK; on failure it shows the message and stays
 * open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Extend;

using Data.Exam;


using TorsaRen;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.Criterion;

using Newtonsoft.Json;

namespace View.ClientUI.New.Exam
{
    public class ExamEditFm : Form
    {
        private EnVCExamination _exam;
        /// <summary>
        /// Period being edited; null means the dialog adds a new one.
        /// </summary>
        public EnVCExamination Examination
        {
            get { return _exam; }
            set { _exam = value; }
        }

        private IContainer components;
        private Label label1;
        private TextBox txtName;
        private Label label2;
        private Label label3;
        private Label label4;
        private DateTimePicker dtpStart;
        private DateTimePicker dtpEnd;
        private RadioButton rdoYes;
        private RadioButton rdoNo;
        private Panel panel1;
        private Panel panel2;
        private Button btnCancel;
        private Button btnOk;

        public ExamEditFm()
        {
            InitializeComponent();
        }

        private void ExamEditFm_Load(object sender, EventArgs e)
        {
            if (Examination != null)
            {
                txtName.Text = Examination.Name;
                dtpStart.Value = Examination.BeginTime;
                dtpEnd.Value = Examination.EndTime;
                // Both buttons are set, so the pair always reflects IsActive. A new period keeps
                // the designer default of Yes.
                rdoYes.Checked = Examination.IsActive;
                rdoNo.Checked = !Examination.IsActive;
            }

            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig); // 窗体大小记忆
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            var item = this.GetExam();
            if (Examination != null)
            {
                // The loaded period's AutoId is carried over so Save modifies that record instead
                // of adding a new one.
                item.AutoId = Examination.AutoId;
                // If the freshly built item compares equal to the loaded period, the dialog closes
                // as Cancel and nothing is saved.
                if (item == Examination)
                {
                    DialogResult = DialogResult.Cancel;
                    return;
                }

            }
            var obj = Save(item);
            if (obj.Key)
            {
                // Only an active period replaces the engine's current Examination; saving an
                // inactive one leaves the current one unchanged.
                if (item.IsActive)
                    CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Examination = item;
                DialogResult = DialogResult.OK;
            }
            else
            {
                // DialogResult is left unset here, so the form stays open and the user can correct
                // the input and retry.
                TorsaRen.Extend.ExUI.ShowErrInfo(obj.Text);
            }
        }

        /// <summary>
        /// Public, so it can be called without the dialog. Key is true on success and Text carries
        /// the error message; the clash check runs first in every case.
        /// </summary>
        public KeyText<bool> Save(EnVCExamination exam)
        {
            var whereList = new WhereList();
            // The record's own AutoId is excluded, so an edited period never clashes with itself.
            // A clash is any other period in the same solution with exactly the same begin and end
            // dates.
            whereList.Add(new WhereNodeInt("AutoId", exam.AutoId) { Compare = ValueCompare.UnEqual });
            whereList.Add(new WhereNodeDateTime("BeginTime", exam.BeginTime));
            whereList.Add(new WhereNodeDateTime("EndTime", exam.EndTime));
            whereList.Add(new WhereNodeInt("SolutionId", exam.SolutionId));

            var items = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.QueryExamination(whereList);
            // A clash returns before anything is written.
            if (items.Count > 0)
                return new KeyText<bool>(false, "名称或时间重复");
            // A positive AutoId marks a stored period to modify; any other value adds a new one.
            if (exam.AutoId > 0)
                return CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.ModityExamination(exam);
            else
                return CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.AddExamination(exam);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Returns a new object each time. AutoId keeps its default, so this object alone would be
        /// added as new unless btnOk_Click copies the loaded AutoId. SolutionId always comes from
        /// the engine's current solution.
        /// </summary>
        private EnVCExamination GetExam()
        {
            var item = new EnVCExamination();
            // Only the date part is kept, so the equality match in Save compares whole days, not
            // times of day.
            item.BeginTime = dtpStart.Value.Date;
            item.EndTime = dtpEnd.Value.Date;
            item.Name = txtName.Text;
            item.IsActive = rdoYes.Checked;
            item.SolutionId = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution.AutoId;
            return item;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout whose text and font names come from StringTable. rdoYes and rdoNo share
        /// panel1, which makes them exclusive, and rdoYes starts checked. The Click handlers and
        /// Load are wired at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtName = new TextBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.dtpStart = new DateTimePicker();
            this.dtpEnd = new DateTimePicker();
            this.rdoYes = new RadioButton();
            this.rdoNo = new RadioButton();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font(StringTable.StringTable.Get(2302), 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(87, 85);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = StringTable.StringTable.Get(774);
            this.label1.Size = new Size(155, 36);
            this.label1.TabIndex = 0;
            this.label1.Text = StringTable.StringTable.Get(74988);
            // 
            // txtName
            // 
            this.txtName.Font = new Font(StringTable.StringTable.Get(2302), 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.txtName.Location = new Point(254, 82);
            this.txtName.Margin = new Padding(2, 2, 2, 2);
            this.txtName.Name = StringTable.StringTable.Get(7120);
            this.txtName.Size = new Size(419, 44);
            this.txtName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font(StringTable.StringTable.Get(2302), 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new Point(87, 252);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = StringTable.StringTable.Get(1792);
            this.label2.Size = new Size(155, 36);
            this.label2.TabIndex = 2;
            this.label2.Text = StringTable.StringTable.Get(75002);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font(StringTable.StringTable.Get(2302), 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new Point(87, 167);
            this.label3.Margin = new Padding(2, 0, 2, 0);
            this.label3.Name = StringTable.StringTable.Get(3608);
            this.label3.Size = new Size(155, 36);
            this.label3.TabIndex = 3;
            this.label3.Text = StringTable.StringTable.Get(75016);
            // 
            // label4
            // 
            this.label4.Font = new Font(StringTable.StringTable.Get(2302), 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new Point(87, 320);
            this.label4.Margin = new Padding(2, 0, 2, 0);
            this.label4.Name = StringTable.StringTable.Get(3540);
            this.label4.Size = new Size(179, 114);
            this.label4.TabIndex = 2;
            this.label4.Text = StringTable.StringTable.Get(75030);
            // 
            // dtpStart
            // 
            this.dtpStart.Font = new Font(StringTable.StringTable.Get(2302), 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dtpStart.Location = new Point(254, 161);
            this.dtpStart.Margin = new Padding(2, 2, 2, 2);
            this.dtpStart.Name = StringTable.StringTable.Get(75054);
            this.dtpStart.Size = new Size(419, 44);
            this.dtpStart.TabIndex = 5;
            // 
            // dtpEnd
            // 
            this.dtpEnd.Font = new Font(StringTable.StringTable.Get(2302), 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dtpEnd.Location = new Point(254, 252);
            this.dtpEnd.Margin = new Padding(2, 2, 2, 2);
            this.dtpEnd.Name = StringTable.StringTable.Get(61962);
            this.dtpEnd.Size = new Size(419, 44);
            this.dtpEnd.TabIndex = 6;
            // 
            // rdoYes
            // 
            this.rdoYes.AutoSize = true;
            this.rdoYes.Checked = true;
            this.rdoYes.Location = new Point(12, 9);
            this.rdoYes.Margin = new Padding(2, 2, 2, 2);
            this.rdoYes.Name = StringTable.StringTable.Get(75074);
            this.rdoYes.Size = new Size(74, 40);
            this.rdoYes.TabIndex = 7;
            this.rdoYes.TabStop = true;
            this.rdoYes.Text = StringTable.StringTable.Get(75090);
            this.rdoYes.UseVisualStyleBackColor = true;
            // 
            // rdoNo
            // 
            this.rdoNo.AutoSize = true;
            this.rdoNo.Location = new Point(180, 9);
            this.rdoNo.Margin = new Padding(2, 2, 2, 2);
            this.rdoNo.Name = StringTable.StringTable.Get(75096);
            this.rdoNo.Size = new Size(74, 40);
            this.rdoNo.TabIndex = 7;
            this.rdoNo.Text = StringTable.StringTable.Get(75110);
            this.rdoNo.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoYes);
            this.panel1.Controls.Add(this.rdoNo);
            this.panel1.Font = new Font(StringTable.StringTable.Get(2302), 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.panel1.Location = new Point(254, 329);
            this.panel1.Margin = new Padding(2, 2, 2, 2);
            this.panel1.Name = StringTable.StringTable.Get(296);
            this.panel1.Size = new Size(419, 61);
            this.panel1.TabIndex = 8;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnOk);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 489);
            this.panel2.Margin = new Padding(2, 2, 2, 2);
            this.panel2.Name = StringTable.StringTable.Get(556);
            this.panel2.Size = new Size(813, 128);
            this.panel2.TabIndex = 9;
            // 
            // btnOk
            // 
            this.btnOk.Font = new Font(StringTable.StringTable.Get(2302), 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnOk.Location = new Point(215, 34);
            this.btnOk.Margin = new Padding(2, 2, 2, 2);
            this.btnOk.Name = StringTable.StringTable.Get(56682);
            this.btnOk.Size = new Size(166, 61);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = StringTable.StringTable.Get(3102);
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new Font(StringTable.StringTable.Get(2302), 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new Point(427, 34);
            this.btnCancel.Margin = new Padding(2, 2, 2, 2);
            this.btnCancel.Name = StringTable.StringTable.Get(12718);
            this.btnCancel.Size = new Size(170, 61);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = StringTable.StringTable.Get(1752);
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // ExamEditFm
            // 
            this.AutoScaleDimensions = new SizeF(12F, 24F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(813, 617);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dtpEnd);
            this.Controls.Add(this.dtpStart);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.Font = new Font(StringTable.StringTable.Get(638), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(3, 2, 3, 2);
            this.Name = StringTable.StringTable.Get(75116);
            this.Text = StringTable.StringTable.Get(75140);
            this.Load += new EventHandler(this.ExamEditFm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
