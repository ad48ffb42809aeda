/*
 * Builds a dialog that lists squads, subjects, teachers, classrooms and resources on the left and
 * shows the selected record's time rules in an editor on the right. Load creates the grid binding,
 * starts an empty pending set and runs the first query; OnNameQuery then fills and binds the grid.
 * SelectionChanged loads rules into the editor from the pending set or from storage, and the
 * editor's Leave event writes them back into the pending set. The Save button and form closing
 * compare each pending entry with the stored rules, write the ones that differ, and then start a
 * new empty pending set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;
using Data.Common;
using CalnoVia.MINEREX.UserControls.UI;

namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// Lists basic records on the left and edits the selected record's time rules on the right,
    /// keeping edits pending until they are saved.
    /// </summary>
    internal class EntityRuleFm_BaseData : Form
    {
        /// <summary>
        /// Created in Load. Its Current gives the selected row's ViewEntity, from which every
        /// handler builds the record key.
        /// </summary>
        IGridViewBind<ViewEntity> igridViewBind;

        private IContainer components;
        private Panel panel1;
        protected Button SaveBtn;
        protected Button CancelBtn;
        protected Button OkBtn;
        private SplitContainer splitContainer2;
        private DataGridView BaseDataEntityGrid;
        private AbsRuleEditPanel ruleEdit1;
        private Panel panel2;
        private NameQueryPanel nameQueryPanel1;
        private Label label1;
        private ComboBox BaseDataTypeCb;
        private Label IsApplicationTestingLab;

        /// <summary>
        /// Pending rule lists keyed by record, waiting to be saved; an entry may equal the stored
        /// rules.
        /// </summary>
        private IDictionary<EntityIdf, IList<VcTimeAbsRule>> _dataDict;

        /// <summary>
        /// The editor is configured after InitializeComponent, because ruleEdit1 is created there.
        /// It receives the application-wide colour config, the UI config and a VcSolution wrapping
        /// the current solution.
        /// </summary>
        public EntityRuleFm_BaseData()
        {
            InitializeComponent();

            this.ruleEdit1.SetColorConfig(VC4WinFmApp.ColorCfg);
            this.ruleEdit1.SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
            this.ruleEdit1.SetSolution(new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so callers that add or overwrite entries
        /// change the pending set itself.
        /// </summary>
        internal IDictionary<EntityIdf , IList<VcTimeAbsRule>> idictionaryDict()
        {
            return _dataDict;
        }
        /// <summary>
        /// Replaces the reference. Handlers always read it through idictionaryDict(), so after a
        /// replacement they all see the new set.
        /// </summary>
        internal void SetPendingRules(IDictionary<EntityIdf, IList<VcTimeAbsRule>> idictionary)
        {
            _dataDict = idictionary;
        }

        private void EntityRuleFm_BaseData_Load(object sender, EventArgs e)
        {
            // The binding is created here rather than in the constructor, and it must exist before
            // RunQuery, because OnNameQuery binds its list through it.
            igridViewBind = new GridViewBind<ViewEntity>(
                this.BaseDataEntityGrid,
                VCClientAppCommon.UserEnv.UserConfig,
                VCClientAppCommon.BindToExcel,
                0,
                (IGridBindColumnMng)null
                );
            //导出+列设置

            SetPendingRules(new Dictionary<EntityIdf, IList<VcTimeAbsRule>>());

            // The pending set must exist before the first query, because binding the grid can
            // raise SelectionChanged, which reads it. No type is selected yet, so that query lists
            // every type.
            this.FillBaseDataTypes();
            this.nameQueryPanel1.RunQuery();

            FormMemoryImpl form = new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }
        /// <summary>
        /// "All" is added first, so it sits at index 0. Until the user picks an item, SelectedItem
        /// is null, which OnNameQuery treats the same way as "all".
        /// </summary>
        private void FillBaseDataTypes()
        {
            // typeof(Object) marks "all"; OnNameQuery turns it into a null filter.
            this.BaseDataTypeCb.Items.Add(new KeyText<System.Type>(typeof(Object), "【全 部】"));
            this.BaseDataTypeCb.Items.Add(new KeyText<System.Type>(typeof(EnVCSquad), EntityIdf.GetTypeText(typeof(EnVCSquad))));
            this.BaseDataTypeCb.Items.Add(new KeyText<System.Type>(typeof(EnVCSubject), EntityIdf.GetTypeText(typeof(EnVCSubject))));
            this.BaseDataTypeCb.Items.Add(new KeyText<System.Type>(typeof(EnVCTeacher), EntityIdf.GetTypeText(typeof(EnVCTeacher))));
            this.BaseDataTypeCb.Items.Add(new KeyText<System.Type>(typeof(EnVCClassroom), EntityIdf.GetTypeText(typeof(EnVCClassroom))));
        }

        /// <summary>
        /// Every type change reruns the query with the name already entered in the panel, so the
        /// grid is rebound and the current row may change.
        /// </summary>
        private void BaseDataTypeCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.nameQueryPanel1.RunQuery();
        }

        /// <summary>
        /// A null or "all" selection queries every type. Resources have no combo entry, so they
        /// appear only under "all".
        /// </summary>
        private void OnNameQuery(object sender, QueryEventArgs e)
        {
            KeyText<System.Type> keyText = this.BaseDataTypeCb.SelectedItem as KeyText<System.Type>;
            System.Type type;
            if (keyText == null || keyText.Key == typeof(object))
            {
                type = null;
            }
            else
            {
                type = keyText.Key;
            }
            // Rows are appended in a fixed order: squads, subjects, teachers, classrooms,
            // resources. For example, choosing the subject entry leaves type set to EnVCSubject,
            // so only the subject branch runs and the list holds only matching subjects.
            List<ViewEntity> list = new List<ViewEntity>();
            if (type == null || type == typeof(EnVCSquad))
            {
                foreach (EnVCSquad current in VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.QuerySquad(e.Name))
                {
                    list.Add(ViewBuilder.GetViewEntity(current));
                }
            }
            if (type == null || type == typeof(EnVCSubject))
            {
                foreach (EnVCSubject current2 in VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.QuerySubject(e.Name))
                {
                    list.Add(ViewBuilder.GetViewEntity(current2));
                }
            }
            if (type == null || type == typeof(EnVCTeacher))
            {
                // Only teachers of type NORMAL are listed.
                foreach (EnVCTeacher current3 in VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.QueryTeacher(e.Name, null, TeacherType.All))
                {
                    list.Add(ViewBuilder.GetViewEntity(current3));
                }
            }
            if (type == null || type == typeof(EnVCClassroom))
            {
                foreach (EnVCClassroom current4 in VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.QueryClassroom(e.Name))
                {
                    list.Add(ViewBuilder.GetViewEntity(current4));
                }
            }
            if (type == null || type == typeof(EnVCResource))
            {
                foreach (EnVCResource current5 in VC4WinFmApp.SolutionEngine.BaseDataMng.ResourceMng.QueryResource(e.Name))
                {
                    list.Add(ViewBuilder.GetViewEntity(current5));
                }
            }
            // Rebinding replaces all rows. The second argument is the solution name joined with a
            // fixed suffix.
            this.igridViewBind.Binding(list, VC4WinFmApp.SolutionEngine.Solution.Name + "基础约束");
        }

        /// <summary>
        /// Stores the editor's rules under the current row's key, overwriting any earlier pending
        /// entry for that record.
        /// </summary>
        private void ruleEdit1_Leave(object sender, EventArgs e)
        {
            // With no current row, such as when the grid is empty, nothing is stored.
            ViewEntity current = this.igridViewBind.Current;
            if (current != null)
            {
                // A new EntityIdf is built on each call, so the lookup below depends on EntityIdf
                // equality and not on instance identity.
                EntityIdf key = new EntityIdf(current.Value);
                if (this.idictionaryDict().ContainsKey(key))
                {
                    this.idictionaryDict()[key] = this.ruleEdit1.GetAllTimeAbsRule();
                    return;
                }
                this.idictionaryDict().Add(key, this.ruleEdit1.GetAllTimeAbsRule());
            }
        }

        /// <summary>
        /// Pending edits win over stored rules, so moving between rows shows unsaved changes
        /// instead of the stored ones.
        /// </summary>
        private void BaseDataEntityGrid_SelectionChanged(object sender, EventArgs e)
        {
            ViewEntity current = this.igridViewBind.Current;
            if (current != null)
            {
                // Built the same way as in ruleEdit1_Leave, so both handlers resolve to the same
                // dictionary entry.
                EntityIdf key = new EntityIdf(current.Value);
                IList<VcTimeAbsRule> list;
                if (this.idictionaryDict().ContainsKey(key))
                {
                    list = this.idictionaryDict()[key];
                }
                else
                {
                    // With no pending entry, the stored rules are fetched fresh on each selection
                    // change.
                    list = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetEntityRule(current.Value);
                }
                this.ruleEdit1.SetVcTimeAbsRule(list);
            }
        }

        /// <summary>
        /// The button has no DialogResult, so saving keeps the form open.
        /// </summary>
        private void SaveBtn_Click(object sender, EventArgs e)
        {
            KeyText<bool> keyText = this.SaveRules();
            if (keyText.Key)
            {
                // Saving emptied the pending set, so the current row is reloaded from the stored
                // rules.
                this.BaseDataEntityGrid_SelectionChanged(null, null);
                ExUI.ShowInfo("保 存 成 功！");
                return;
            }
            ExUI.ShowErrInfo("保 存 失 败！" + keyText.Text);
        }
        /// <summary>
        /// Writes only entries whose rules differ from the stored ones. An empty pending set writes
        /// nothing.
        /// </summary>
        private KeyText<bool> SaveRules()
        {
            // Each pending entry's stored rules are looked up through the entity behind its key
            // and compared in the solution's context. For example, if a record was selected and
            // the editor was left without changes, its entry equals the stored rules and is
            // skipped, so only real differences are written.
            foreach (KeyValuePair<EntityIdf, IList<VcTimeAbsRule>> current in this.idictionaryDict())
            {
                IList<VcTimeAbsRule> entityRule = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetEntityRule(current.Key.GetEntity());
                if (!VcAbsRuleLogic.TimeAbsRuleListEquals(entityRule, this.idictionaryDict()[current.Key], VC4WinFmApp.SolutionEngine.Solution))
                {
                    VC4WinFmApp.SolutionEngine.RlnAndRuleMng.SetEntityRule(current.Key.GetEntity(), this.idictionaryDict()[current.Key]);
                }
            }
            // The pending set is replaced after the loop, because changing the dictionary while
            // enumerating it would throw.
            this.SetPendingRules(new Dictionary<EntityIdf, IList<VcTimeAbsRule>>());
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// Flushes the editor into the pending set first, because closing the form does not
        /// necessarily raise the editor's Leave event, and its last edits would otherwise be
        /// missed.
        /// </summary>
        private void EntityRuleFm_BaseData_FormClosing(object sender, FormClosingEventArgs e)
        {
            
            // The handler ignores its arguments, so passing nulls is harmless.
            this.ruleEdit1_Leave(null, null);
            ExWinFm.ResetCloseReason(this);
            // The check is skipped only when DialogResult is Cancel and no close reason is set;
            // pending edits are then dropped without asking.
            if (this.DialogResult != System.Windows.Forms.DialogResult.Cancel || e.CloseReason != CloseReason.None)
            {
                // Uses the same comparison as SaveRules and stops at the first difference. A
                // pending set whose entries all equal the stored rules closes quietly.
                bool flag = false;
                foreach (KeyValuePair<EntityIdf, IList<VcTimeAbsRule>> current in this.idictionaryDict())
                {
                    IList<VcTimeAbsRule> entityRule = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetEntityRule(current.Key.GetEntity());
                    if (!VcAbsRuleLogic.TimeAbsRuleListEquals(entityRule, this.idictionaryDict()[current.Key], VC4WinFmApp.SolutionEngine.Solution))
                    {
                        flag = true;
                        break;
                    }
                }
                if (flag)
                {
                    // Only a Cancel-result close by the user is asked about. Any other close with
                    // changes saves without asking. No closes without saving, and Cancel keeps the
                    // form open.
                    if (this.DialogResult == System.Windows.Forms.DialogResult.Cancel && e.CloseReason == CloseReason.UserClosing)
                    {
                        DialogResult dialogResult = ExUI.ConfirmYesNoCancel("数据已经修改，是否需要保存后退出?");
                        if (dialogResult != DialogResult.Yes)
                        {
                            // No leaves e.Cancel false, so the form closes without saving the
                            // pending set. Cancel sets e.Cancel and keeps the form open.
                            e.Cancel = (dialogResult == DialogResult.Cancel);
                            return;
                        }
                    }
                    // Reached after a Yes answer, or for any close with changes that is not a user
                    // close with a Cancel result.
                    KeyText<bool> keyText = this.SaveRules();
                    // A failed save keeps the form open so the pending edits are not lost.
                    if (!keyText.Key)
                    {
                        ExUI.ShowErrInfo("保 存 失 败！" + keyText.Text);
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form as a header with the type combo and name panel, the grid and editor
        /// split side by side, and a button bar. It wires Load, FormClosing, grid SelectionChanged,
        /// editor Leave, combo SelectedIndexChanged and the name-query handler. OkBtn and CancelBtn
        /// carry DialogResult OK and Cancel, so clicking them sets the DialogResult that
        /// FormClosing inspects.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.SaveBtn = new Button();
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            this.splitContainer2 = new SplitContainer();
            this.BaseDataEntityGrid = new DataGridView();
            this.ruleEdit1 = new AbsRuleEditPanel();
            this.panel2 = new Panel();
            this.label1 = new Label();
            this.BaseDataTypeCb = new ComboBox();
            this.nameQueryPanel1 = new NameQueryPanel();
            this.IsApplicationTestingLab = new Label();
            this.panel1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((ISupportInitialize)this.BaseDataEntityGrid).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // panel1
            this.panel1.Controls.Add(this.SaveBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 365);
            this.panel1.Name = StringTable.StringTable.x18ZyIKtY(296);
            this.panel1.Size = new Size(632, 53);
            this.panel1.TabIndex = 32;
            // SaveBtn
            this.SaveBtn.Location = new Point(28, 18);
            this.SaveBtn.Name = StringTable.StringTable.x18ZyIKtY(16146);
            this.SaveBtn.Size = new Size(75, 23);
            this.SaveBtn.TabIndex = 4;
            this.SaveBtn.Text = StringTable.StringTable.x18ZyIKtY(16164);
            this.SaveBtn.UseVisualStyleBackColor = true;
            this.SaveBtn.Click += new EventHandler(this.SaveBtn_Click);
            // CancelBtn
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(554, 18);
            this.CancelBtn.Name = StringTable.StringTable.x18ZyIKtY(1730);
            this.CancelBtn.Size = new Size(66, 23);
            this.CancelBtn.TabIndex = 6;
            this.CancelBtn.Text = StringTable.StringTable.x18ZyIKtY(1752);
            this.CancelBtn.UseVisualStyleBackColor = true;
            // OkBtn
            this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(482, 18);
            this.OkBtn.Name = StringTable.StringTable.x18ZyIKtY(3088);
            this.OkBtn.Size = new Size(66, 23);
            this.OkBtn.TabIndex = 5;
            this.OkBtn.Text = StringTable.StringTable.x18ZyIKtY(3102);
            this.OkBtn.UseVisualStyleBackColor = true;
            // splitContainer2
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Location = new Point(0, 85);
            this.splitContainer2.Name = StringTable.StringTable.x18ZyIKtY(16112);
            this.splitContainer2.Panel1.Controls.Add(this.BaseDataEntityGrid);
            this.splitContainer2.Panel2.Controls.Add(this.ruleEdit1);
            this.splitContainer2.Size = new Size(632, 280);
            this.splitContainer2.SplitterDistance = 273;
            this.splitContainer2.TabIndex = 33;
            // BaseDataEntityGrid
            this.BaseDataEntityGrid.AllowUserToAddRows = false;
            this.BaseDataEntityGrid.AllowUserToDeleteRows = false;
            this.BaseDataEntityGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.BaseDataEntityGrid.Dock = DockStyle.Fill;
            this.BaseDataEntityGrid.Location = new Point(0, 0);
            this.BaseDataEntityGrid.Name = StringTable.StringTable.x18ZyIKtY(16246);
            this.BaseDataEntityGrid.ReadOnly = true;
            this.BaseDataEntityGrid.RowTemplate.Height = 23;
            this.BaseDataEntityGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.BaseDataEntityGrid.Size = new Size(273, 280);
            this.BaseDataEntityGrid.TabIndex = 2;
            this.BaseDataEntityGrid.SelectionChanged += new EventHandler(this.BaseDataEntityGrid_SelectionChanged);
            // ruleEdit1
            this.ruleEdit1.BorderStyle = BorderStyle.Fixed3D;
            this.ruleEdit1.Dock = DockStyle.Fill;
            this.ruleEdit1.Location = new Point(0, 0);
            this.ruleEdit1.Name = StringTable.StringTable.x18ZyIKtY(15914);
            this.ruleEdit1.SetGridLock(false);
            this.ruleEdit1.Size = new Size(355, 280);
            this.ruleEdit1.TabIndex = 3;
            this.ruleEdit1.Leave += new EventHandler(this.ruleEdit1_Leave);
            // panel2
            this.panel2.Controls.Add(this.IsApplicationTestingLab);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.BaseDataTypeCb);
            this.panel2.Controls.Add(this.nameQueryPanel1);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = StringTable.StringTable.x18ZyIKtY(556);
            this.panel2.Size = new Size(632, 85);
            this.panel2.TabIndex = 34;
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(26, 15);
            this.label1.Name = StringTable.StringTable.x18ZyIKtY(774);
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = StringTable.StringTable.x18ZyIKtY(4192);
            // BaseDataTypeCb
            this.BaseDataTypeCb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.BaseDataTypeCb.FormattingEnabled = true;
            this.BaseDataTypeCb.Location = new Point(73, 12);
            this.BaseDataTypeCb.Name = StringTable.StringTable.x18ZyIKtY(16286);
            this.BaseDataTypeCb.Size = new Size(165, 20);
            this.BaseDataTypeCb.TabIndex = 2;
            this.BaseDataTypeCb.SelectedIndexChanged += new EventHandler(this.BaseDataTypeCb_SelectedIndexChanged);
            // nameQueryPanel1
            this.nameQueryPanel1.Dock = DockStyle.Bottom;
            this.nameQueryPanel1.Location = new Point(0, 38);
            this.nameQueryPanel1.Name = StringTable.StringTable.x18ZyIKtY(16318);
            this.nameQueryPanel1.Size = new Size(632, 47);
            this.nameQueryPanel1.TabIndex = 1;
            this.nameQueryPanel1.AddQueryHandler(new EventHandler<QueryEventArgs>(this.OnNameQuery));
            // IsApplicationTestingLab
            this.IsApplicationTestingLab.Font = new Font(StringTable.StringTable.x18ZyIKtY(1776), 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
            this.IsApplicationTestingLab.ForeColor = Color.Red;
            this.IsApplicationTestingLab.Location = new Point(275, 9);
            this.IsApplicationTestingLab.Name = StringTable.StringTable.x18ZyIKtY(16352);
            this.IsApplicationTestingLab.Size = new Size(318, 26);
            this.IsApplicationTestingLab.TabIndex = 113;
            this.IsApplicationTestingLab.Text = StringTable.StringTable.x18ZyIKtY(16402);
            // EntityRuleFm_BaseData
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(632, 418);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(640, 445);
            this.Name = "EntityRuleFm_BaseData";
            this.Text = StringTable.StringTable.x18ZyIKtY(16470);
            this.FormClosing += new FormClosingEventHandler(this.EntityRuleFm_BaseData_FormClosing);
            this.Load += new EventHandler(this.EntityRuleFm_BaseData_Load);
            this.panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((ISupportInitialize)this.BaseDataEntityGrid).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
