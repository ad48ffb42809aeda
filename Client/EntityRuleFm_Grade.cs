/*
 * Lets the user edit time rules for each grade, with a read-only grade grid on the left and a rule
 * editor on the right. Edited rule lists are held in a dictionary keyed by EntityIdf, written
 * whenever the editor loses focus. Selecting a grade shows its held list, or else its stored
 * rules. On closing, held lists that differ from the stored ones are saved, with a prompt first
 * only when DialogResult is Cancel and the user is closing the form.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen;
using TorsaRen.Framework;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX.UserControls.UI;

/// <summary>
/// 年级规则
/// </summary>
class EntityRuleFm_Grade : Form
{
	/// <summary>
	/// Created in the load handler; its Current row and DataSource drive the selection, leave and
	/// close handlers.
	/// </summary>
	private IGridViewBind<EnVCGrade> _GridViewBind;
	private IContainer components;
	private AbsRuleEditPanel RulesEdit;
	protected Button CancelBtn;
	private SplitContainer splitContainer2;
	private DataGridView GradeGrid;
	protected Button OkBtn;
	private Panel panel1;
	/// <summary>
	/// 年级班级与规则关系对象
	/// </summary>
	private IDictionary<EntityIdf, IList<VcTimeAbsRule>> _TimeAbsRule;

	#region 外观部分

	/// <summary>
	/// 构造
	/// </summary>
	public EntityRuleFm_Grade()
	{
		InitializeComponent();
		this.RulesEdit.SetColorConfig(VC4WinFmApp.ColorCfg);
		this.RulesEdit.SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
		// The editor gets colours, view settings and the solution from the application engine
		// before the form is shown.
		this.RulesEdit.SetSolution(new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
	}

	#endregion

	#region 生命周期处理

	/// <summary>
	/// 释放资源
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null)) components.Dispose();
		base.Dispose(disposing);
	}

	#endregion

	#region 自定义操作

	/// <summary>
	/// 获取对象与时间规则映射关系
	/// </summary>
	/// <returns>映射关系</returns>
	protected IDictionary<EntityIdf, IList<VcTimeAbsRule>> GetEntityRules()
	{
		return this._TimeAbsRule;
	}

	/// <summary>
	/// 设置对象与时间规则映射关系
	/// </summary>
	/// <param name="map">映射关系</param>
	protected void SetEntityRules(IDictionary<EntityIdf, IList<VcTimeAbsRule>> map)
	{
		this._TimeAbsRule = map;
	}

	#endregion

	#region 业务需求

	/// <summary>
	/// The rule map is created before the grades are bound, because the selection handler reads it.
	/// </summary>
	private void EntityRuleFm_Grade_Load(object sender, EventArgs e)
	{
		//初始化表格
		this._GridViewBind = new GridViewBind<EnVCGrade>(this.GradeGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);

		//初始化规则MAP
		this.SetEntityRules(new SortedDictionary<EntityIdf, IList<VcTimeAbsRule>>());

		//设置数据源
		this._GridViewBind.Binding(VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade(), VC4WinFmApp.SolutionEngine.Solution.Name + "-年级");

		//记忆窗口状态
		new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
	}

	/// <summary>
	/// 规则编辑器消失事件
	/// </summary>
	private void RulesEdit_Leave(object sender, EventArgs e)
	{
		EnVCGrade entity = this._GridViewBind.Current;
		if (entity != null)
		{
			EntityIdf key = new EntityIdf(entity);
			// Stores whatever the editor holds, changed or not, replacing any earlier entry for
			// this grade; comparison with stored rules happens only when saving or closing.
			if (this.GetEntityRules().ContainsKey(key)) this.GetEntityRules()[key] = this.RulesEdit.GetAllTimeAbsRule();
			else this.GetEntityRules().Add(key, this.RulesEdit.GetAllTimeAbsRule());
		}
	}

	/// <summary>
	/// 更换选中年级事件
	/// </summary>
	private void GradeGrid_SelectionChanged(object sender, EventArgs e)
	{
		EnVCGrade entity = this._GridViewBind.Current;
		if (entity != null)
		{
			EntityIdf key = new EntityIdf(entity);

			//从映射关系取规则
			IList<VcTimeAbsRule> rule;
			// Held edits take precedence, so returning to a grade shows its unsaved changes
			// instead of the stored rules.
			if (this.GetEntityRules().ContainsKey(key)) rule = this.GetEntityRules()[key];
			else rule = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetEntityRule(entity);

			this.RulesEdit.SetVcTimeAbsRule(rule);
		}
	}

	/// <summary>
	/// 保存
	/// </summary>
	private KeyText<bool> SaveData()
	{
		// Only grades with a held entry whose rules differ from the stored ones are written back.
		foreach (EnVCGrade v in this._GridViewBind.DataSource)
		{
			EntityIdf key = new EntityIdf(v);
			if (this.GetEntityRules().ContainsKey(key))
			{
				IList<VcTimeAbsRule> rules_db = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetEntityRule(v);
				IList<VcTimeAbsRule> rules = this.GetEntityRules()[key];
				if (!VcAbsRuleLogic.TimeAbsRuleListEquals(rules_db, rules, VC4WinFmApp.SolutionEngine.Solution))
				{
					//保存
					VC4WinFmApp.SolutionEngine.RlnAndRuleMng.SetEntityRule(v, rules);
				}
			}
		}
		// Clearing the map afterwards makes the next comparison start from the newly stored rules.
		this.SetEntityRules(new SortedDictionary<EntityIdf, IList<VcTimeAbsRule>>());
		return new KeyText<bool>(true);
	}

	/// <summary>
	/// Calling the leave handler first puts the editor's current contents into the map before it is
	/// compared.
	/// </summary>
	private void EntityRuleFm_Grade_FormClosing(object sender, FormClosingEventArgs e)
	{
		//丢失焦点
		this.RulesEdit_Leave(null, null);

		//重置窗口关闭原因,解决点击新建关闭弹出框再点没有关闭原因
		ExWinFm.ResetCloseReason(this);

		//判断是否允许关闭,是否出现询问窗口
		if (this.DialogResult != DialogResult.Cancel || e.CloseReason > 0)
		{
			//判断是否有规则变化
			bool change = false;
			foreach (EnVCGrade entity in this._GridViewBind.DataSource)
			{
				EntityIdf key = new EntityIdf(entity);
				if (this.GetEntityRules().ContainsKey(key))
				{
					IList<VcTimeAbsRule> rules_db = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetEntityRule(entity);
					IList<VcTimeAbsRule> rules = this.GetEntityRules()[key];
					if (!VcAbsRuleLogic.TimeAbsRuleListEquals(rules_db, rules, VC4WinFmApp.SolutionEngine.Solution))
					{
						change = true;
						break;
					}
				}
			}

			//有变化
			if (change)
			{
				//判断询问
				if (this.DialogResult == DialogResult.Cancel && e.CloseReason == CloseReason.UserClosing)
				{
					var confirmresult = ExUI.ConfirmYesNoCancel("年级规则发生修改,是否保存规则?");
					if (confirmresult != DialogResult.Yes)
					{
						// Yes falls through to saving, No closes without saving, and Cancel keeps
						// the form open.
						e.Cancel = (confirmresult == DialogResult.Cancel);
						return;
					}
				}

				//保存数据
				KeyText<bool> r = this.SaveData();
				// A failed save shows the message and keeps the form open.
				if (r.Key == false)
				{
					ExUI.ShowErrInfo("规则保存失败:" + r.Text);
					e.Cancel = true;
				}
			}
		}
	}

	#endregion

	#region 窗体设计器生成的代码

	private void InitializeComponent()
	{
		this.RulesEdit = new AbsRuleEditPanel();
		this.CancelBtn = new Button();
		this.splitContainer2 = new SplitContainer();
		this.GradeGrid = new DataGridView();
		this.OkBtn = new Button();
		this.panel1 = new Panel();
		this.splitContainer2.Panel1.SuspendLayout();
		this.splitContainer2.Panel2.SuspendLayout();
		this.splitContainer2.SuspendLayout();
		((ISupportInitialize)(this.GradeGrid)).BeginInit();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// RulesEdit
		// 
		this.RulesEdit.BorderStyle = BorderStyle.Fixed3D;
		this.RulesEdit.Dock = DockStyle.Fill;
		this.RulesEdit.Location = new Point(0, 0);
		this.RulesEdit.Name = "RulesEdit";
		this.RulesEdit.SetGridLock(false);
		this.RulesEdit.Size = new Size(318, 316);
		this.RulesEdit.TabIndex = 2;
		this.RulesEdit.Leave += new EventHandler(this.RulesEdit_Leave);
		// 
		// CancelBtn
		// 
		this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.CancelBtn.DialogResult = DialogResult.Cancel;
		this.CancelBtn.Location = new Point(397, 19);
		this.CancelBtn.Name = "CancelBtn";
		this.CancelBtn.Size = new Size(66, 23);
		this.CancelBtn.TabIndex = 5;
		this.CancelBtn.Text = "取消";
		this.CancelBtn.UseVisualStyleBackColor = true;
		// 
		// splitContainer2
		// 
		this.splitContainer2.Dock = DockStyle.Fill;
		this.splitContainer2.Location = new Point(0, 0);
		this.splitContainer2.Name = "splitContainer2";
		this.splitContainer2.Panel1.Controls.Add(this.GradeGrid);
		this.splitContainer2.Panel2.Controls.Add(this.RulesEdit);
		this.splitContainer2.Size = new Size(492, 316);
		this.splitContainer2.SplitterDistance = 170;
		this.splitContainer2.TabIndex = 36;
		// 
		// GradeGrid
		// 
		this.GradeGrid.AllowUserToAddRows = false;
		this.GradeGrid.AllowUserToDeleteRows = false;
		this.GradeGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.GradeGrid.Dock = DockStyle.Fill;
		this.GradeGrid.Location = new Point(0, 0);
		this.GradeGrid.Name = "GradeGrid";
		this.GradeGrid.ReadOnly = true;
		this.GradeGrid.RowTemplate.Height = 23;
		this.GradeGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		this.GradeGrid.Size = new Size(170, 316);
		this.GradeGrid.TabIndex = 1;
		this.GradeGrid.SelectionChanged += new EventHandler(this.GradeGrid_SelectionChanged);
		// 
		// OkBtn
		// 
		this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.OkBtn.DialogResult = DialogResult.OK;
		this.OkBtn.Location = new Point(325, 19);
		this.OkBtn.Name = "OkBtn";
		this.OkBtn.Size = new Size(66, 23);
		this.OkBtn.TabIndex = 4;
		this.OkBtn.Text = "确定";
		this.OkBtn.UseVisualStyleBackColor = true;
		// 
		// panel1
		// 
		this.panel1.Controls.Add(this.CancelBtn);
		this.panel1.Controls.Add(this.OkBtn);
		this.panel1.Dock = DockStyle.Bottom;
		this.panel1.Location = new Point(0, 316);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(492, 57);
		this.panel1.TabIndex = 35;
		// 
		// EntityRuleFm_Grade
		// 
		this.AutoScaleDimensions = new SizeF(6F, 12F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(492, 373);
		this.Controls.Add(this.splitContainer2);
		this.Controls.Add(this.panel1);
		this.MinimizeBox = false;
		this.MinimumSize = new Size(500, 400);
		this.Name = "EntityRuleFm_Grade";
		this.Text = "年级规则";
		this.FormClosing += new FormClosingEventHandler(this.EntityRuleFm_Grade_FormClosing);
		this.Load += new EventHandler(this.EntityRuleFm_Grade_Load);
		this.splitContainer2.Panel1.ResumeLayout(false);
		this.splitContainer2.Panel2.ResumeLayout(false);
		this.splitContainer2.ResumeLayout(false);
		((ISupportInitialize)(this.GradeGrid)).EndInit();
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	#endregion
}
