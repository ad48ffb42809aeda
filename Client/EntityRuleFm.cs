using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX.UserControls.UI;

/// <summary>
/// 单个对象的时间规则
/// </summary>
class EntityRuleFm : Form
{
	private IContainer components;
	private AbsRuleEditPanel RulesEdit;
	protected Button CancelBtn;
	protected Button OkBtn;
	private Panel panel1;
	private ISlnEntity _Entity;

	public EntityRuleFm()
	{
		InitializeComponent();
		this.RulesEdit.SetColorConfig(VC4WinFmApp.ColorCfg);
		this.RulesEdit.SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
		this.RulesEdit.SetSolution(new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null)) components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// 设置要编辑规则的对象
	/// </summary>
	public void SetEntity(ISlnEntity entity)
	{
		this._Entity = entity;
	}

	private void EntityRuleFm_Load(object sender, EventArgs e)
	{
		this.RulesEdit.SetVcTimeAbsRule(VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetEntityRule(this._Entity));

		//记忆窗口状态
		new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
	}

	/// <summary>
	/// OK saves the rules when they differ from the stored ones; a failed save keeps the form open.
	/// </summary>
	private void EntityRuleFm_FormClosing(object sender, FormClosingEventArgs e)
	{
		if (this.DialogResult != DialogResult.OK) return;

		IList<VcTimeAbsRule> rules = this.RulesEdit.GetAllTimeAbsRule();
		IList<VcTimeAbsRule> rules_db = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetEntityRule(this._Entity);
		if (!VcAbsRuleLogic.TimeAbsRuleListEquals(rules_db, rules, VC4WinFmApp.SolutionEngine.Solution))
		{
			KeyText<bool> r = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.SetEntityRule(this._Entity, rules);
			if (r.Key == false)
			{
				ExUI.ShowErrInfo("规则保存失败:" + r.Text);
				e.Cancel = true;
			}
		}
	}

	private void InitializeComponent()
	{
		this.RulesEdit = new AbsRuleEditPanel();
		this.CancelBtn = new Button();
		this.OkBtn = new Button();
		this.panel1 = new Panel();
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
		this.RulesEdit.Size = new Size(492, 316);
		this.RulesEdit.TabIndex = 1;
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
		this.panel1.TabIndex = 2;
		// 
		// EntityRuleFm
		// 
		this.AcceptButton = this.OkBtn;
		this.CancelButton = this.CancelBtn;
		this.AutoScaleDimensions = new SizeF(6F, 12F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(492, 373);
		this.Controls.Add(this.RulesEdit);
		this.Controls.Add(this.panel1);
		this.MinimizeBox = false;
		this.MinimumSize = new Size(500, 400);
		this.Name = "EntityRuleFm";
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = "规则";
		this.FormClosing += new FormClosingEventHandler(this.EntityRuleFm_FormClosing);
		this.Load += new EventHandler(this.EntityRuleFm_Load);
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
