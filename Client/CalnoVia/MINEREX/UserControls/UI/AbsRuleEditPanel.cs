/*
 * A user control that stacks a toolbar of rule buttons above a rule grid, where the user picks an
 * absence rule and paints it onto the grid's cells, clears them or undoes. Almost all of its
 * public members pass straight through to the grid, and the grid holds all the rule, solution and
 * configuration state. The grid must receive its solution, colour config and view config before
 * Load runs. Load then turns the designer buttons into rule pickers, and their clicks, like clear
 * and undo, change the grid directly.
 */
using System;
using CalnoVia.MINEREX.Model;
using System.Windows.Forms;
using System.Collections.Generic;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX.UserControls.UI
{
    class AbsRuleEditPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The only holder of rule data; the panel keeps no copy, so every read or write of rules
        /// goes through this grid.
        /// </summary>
        private RuleEditGrid ruleGrid1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// SetGridLock enables or disables the whole strip, so its buttons follow the grid's lock
        /// state.
        /// </summary>
        protected System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton EstopTs;
        private System.Windows.Forms.ToolStripButton IllTs;
        protected System.Windows.Forms.ToolStripButton CommonTs;
        protected System.Windows.Forms.ToolStripButton FineTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ClearTs;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStripButton UndoTs;

        public AbsRuleEditPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false when there is no grid, so rule-button clicks then go through rather than
        /// being ignored.
        /// </summary>
        public bool GridIsLock()
        {
            if (ruleGrid1 != null) return this.ruleGrid1.IsLock();
            return false;
        }
        /// <summary>
        /// Locking also disables the whole toolbar, including clear and undo, which do not check
        /// the lock themselves.
        /// </summary>
        public void SetGridLock(bool isLock)
        {
            if (ruleGrid1 != null) this.ruleGrid1.Lock(isLock);
            this.toolStrip1.Enabled = !isLock;
        }


        /// <summary>
        /// Load reads this config once per rule button to set its background colour.
        /// </summary>
        public VcViewColorConfig GetColorConfig()
        {
            if (ruleGrid1 != null) return this.ruleGrid1.GetColorConfig();
            return null;
        }
        public void SetColorConfig(VcViewColorConfig vcViewColorConfig)
        {
            if (ruleGrid1 != null) this.ruleGrid1.SetColorConfig(vcViewColorConfig);
        }

        public VcViewConfig GetViewConfig()
        {
            if (ruleGrid1 != null) return ruleGrid1.GetViewConfig();
            return null;
        }
        public void SetViewConfig(VcViewConfig vcViewConfig)
        {
            if (ruleGrid1 != null) ruleGrid1.SetViewConfig(vcViewConfig);
        }



        public VcSolution GetSolution()
        {
            if (ruleGrid1 != null) return ruleGrid1.GetSolution();
            return null;
        }
        public void SetSolution(VcSolution vcSolution)
        {
            if (ruleGrid1 != null) ruleGrid1.SetSolution(vcSolution);
        }


        /// <summary>
        /// These three members call the grid with no null check, unlike the getters above.
        /// </summary>
        public IList<VcTimeAbsRule> GetAllTimeAbsRule() { return ruleGrid1.GetAllTimeAbsRule(); }
        public void SetVcTimeAbsRule(IList<VcTimeAbsRule> list) { ruleGrid1.SetAbsRule(list); }



        /// <summary>
        /// Makes the same reset call as the clear button, but does not move focus to the grid.
        /// </summary>
        public void InitDefaultStatus() { ruleGrid1.InitDefaultStatus(); }






        private void AbsRuleEditPanel_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode && !ExComponentModel.DesignMode)
            {
                // Setup needs solution, colour config and view config already set on the grid; any
                // missing one stops the load with an exception, so callers must set all three
                // before the panel is shown. Skipped in the designer, where none are set.
                if (this.GetSolution() == null || this.GetColorConfig() == null || this.GetViewConfig() == null) throw new Exception(this.GetType().Name + "." + DesignMode);

                // Each rule button carries its AbsRule in Tag, replacing the designer's string
                // Tag; FineTs_Click casts Tag back, so a button without this assignment would
                // throw on click.
                this.EstopTs.Tag = AbsRule.Estop;
                // The label comes from the rule's description, so it replaces the designer text.
                this.EstopTs.Text = AbsRule.Estop.GetDescription();
                this.EstopTs.BackColor = this.GetColorConfig().RuleToColor(AbsRule.Estop);

                this.IllTs.Tag = AbsRule.Ill;
                this.IllTs.Text = AbsRule.Ill.GetDescription();
                this.IllTs.BackColor = this.GetColorConfig().RuleToColor(AbsRule.Ill);

                this.CommonTs.Tag = AbsRule.Common;
                this.CommonTs.Text = AbsRule.Common.GetDescription();
                this.CommonTs.BackColor = this.GetColorConfig().RuleToColor(AbsRule.Common);

                this.FineTs.Tag = AbsRule.Fine;
                this.FineTs.Text = AbsRule.Fine.GetDescription();
                this.FineTs.BackColor = this.GetColorConfig().RuleToColor(AbsRule.Fine);

                // The grid starts painting with the no-attention rule until a button is picked.
                this.ruleGrid1.SetCellColor(AbsRule.Common);
            }
        }


        /// <summary>
        /// Shared handler for all four rule buttons; the rule comes from the sender's Tag, not from
        /// which button this is named after. Ignored while the grid is locked.
        /// </summary>
        private void FineTs_Click(object sender, EventArgs e)
        {
            if (!this.GridIsLock())
            {
                AbsRule tAbsRule = (AbsRule)(sender as ToolStripButton).Tag;
                ruleGrid1.SetCellColor(tAbsRule);
            }
        }
        /// <summary>
        /// Resets the grid to its default status, then focuses it so that keyboard input goes to
        /// the grid rather than the toolbar button.
        /// </summary>
        private void ClearTs_Click(object sender, EventArgs e)
        {
            ruleGrid1.InitDefaultStatus();
            ruleGrid1.Focus();
        }
        /// <summary>
        /// The grid handles undo entirely; the panel keeps no history of its own.
        /// </summary>
        private void UndoTs_Click(object sender, EventArgs e)
        {
            ruleGrid1.Undo();
        }





        /// <summary>
        /// Returns the grid's unsaved-changes flag, not a validity check.
        /// </summary>
        public bool GridIsValid() { return ruleGrid1.HasUnsavedChanges(); }
        /// <summary>
        /// Called after the lesson periods change, so that the grid's cells match them.
        /// </summary>
        internal void RefreshGrid()
        {
            // Rules are read out before the rebuild and written back after, so marked slots
            // survive a change of lesson periods; the resize call then lays the new cells out.
            IList<VcTimeAbsRule> vcTimeAbsRule = ruleGrid1.GetAllTimeAbsRule();
            ruleGrid1.RebuildCells();
            ruleGrid1.SetAbsRule(vcTimeAbsRule);
            ruleGrid1.RuleEditGrid_Resize(null, null);
        }

        /// <summary>
        /// Disposes only the designer component container; the child controls are disposed by the
        /// base UserControl.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. An auto-sized top panel holds the toolbar, and a filling panel holds
        /// the grid. All four rule buttons are wired to FineTs_Click. The string Tags set here are
        /// replaced in Load, and the click handler needs the values from Load. panel1 is added
        /// after panel2, so WinForms docks the top panel first and the fill panel takes the space
        /// left below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.EstopTs = new System.Windows.Forms.ToolStripButton();
            this.IllTs = new System.Windows.Forms.ToolStripButton();
            this.CommonTs = new System.Windows.Forms.ToolStripButton();
            this.FineTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ClearTs = new System.Windows.Forms.ToolStripButton();
            this.UndoTs = new System.Windows.Forms.ToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ruleGrid1 = new RuleEditGrid();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(6);
            this.panel1.Name = StringTable.StringTable.x18ZyIKtY(296);
            this.panel1.Size = new System.Drawing.Size(700, 40);
            this.panel1.TabIndex = 27;
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EstopTs,
            this.IllTs,
            this.CommonTs,
            this.FineTs,
            this.toolStripSeparator1,
            this.ClearTs,
            this.UndoTs});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = StringTable.StringTable.x18ZyIKtY(312);
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip1.Size = new System.Drawing.Size(698, 38);
            this.toolStrip1.TabIndex = 26;
            this.toolStrip1.Text = StringTable.StringTable.x18ZyIKtY(312);
            // 
            // EstopTs
            // 
            this.EstopTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EstopTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EstopTs.Name = StringTable.StringTable.x18ZyIKtY(336);
            this.EstopTs.Size = new System.Drawing.Size(66, 35);
            this.EstopTs.Tag = StringTable.StringTable.x18ZyIKtY(354);
            this.EstopTs.Text = StringTable.StringTable.x18ZyIKtY(362);
            this.EstopTs.Click += new System.EventHandler(this.FineTs_Click);
            // 
            // IllTs
            // 
            this.IllTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.IllTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.IllTs.Name = StringTable.StringTable.x18ZyIKtY(370);
            this.IllTs.Size = new System.Drawing.Size(66, 35);
            this.IllTs.Tag = StringTable.StringTable.x18ZyIKtY(384);
            this.IllTs.Text = StringTable.StringTable.x18ZyIKtY(392);
            this.IllTs.Click += new System.EventHandler(this.FineTs_Click);
            // 
            // CommonTs
            // 
            this.CommonTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CommonTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CommonTs.Name = StringTable.StringTable.x18ZyIKtY(400);
            this.CommonTs.Size = new System.Drawing.Size(66, 35);
            this.CommonTs.Tag = StringTable.StringTable.x18ZyIKtY(420);
            this.CommonTs.Text = StringTable.StringTable.x18ZyIKtY(426);
            this.CommonTs.Click += new System.EventHandler(this.FineTs_Click);
            // 
            // FineTs
            // 
            this.FineTs.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.FineTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FineTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FineTs.Name = StringTable.StringTable.x18ZyIKtY(434);
            this.FineTs.Size = new System.Drawing.Size(66, 35);
            this.FineTs.Tag = StringTable.StringTable.x18ZyIKtY(450);
            this.FineTs.Text = StringTable.StringTable.x18ZyIKtY(456);
            this.FineTs.Click += new System.EventHandler(this.FineTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = StringTable.StringTable.x18ZyIKtY(464);
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 38);
            // 
            // ClearTs
            // 
            this.ClearTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ClearTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ClearTs.Name = StringTable.StringTable.x18ZyIKtY(506);
            this.ClearTs.Size = new System.Drawing.Size(66, 35);
            this.ClearTs.Text = StringTable.StringTable.x18ZyIKtY(524);
            this.ClearTs.Click += new System.EventHandler(this.ClearTs_Click);
            // 
            // UndoTs
            // 
            this.UndoTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.UndoTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.UndoTs.Name = StringTable.StringTable.x18ZyIKtY(532);
            this.UndoTs.Size = new System.Drawing.Size(66, 35);
            this.UndoTs.Text = StringTable.StringTable.x18ZyIKtY(548);
            this.UndoTs.Click += new System.EventHandler(this.UndoTs_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ruleGrid1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 40);
            this.panel2.Name = StringTable.StringTable.x18ZyIKtY(556);
            this.panel2.Size = new System.Drawing.Size(700, 592);
            this.panel2.TabIndex = 28;
            // 
            // ruleGrid1
            // 
            this.ruleGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ruleGrid1.Font = new System.Drawing.Font(StringTable.StringTable.x18ZyIKtY(572), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ruleGrid1.Location = new System.Drawing.Point(0, 0);
            this.ruleGrid1.Margin = new System.Windows.Forms.Padding(6);
            this.ruleGrid1.Name = StringTable.StringTable.x18ZyIKtY(616);
            this.ruleGrid1.Size = new System.Drawing.Size(700, 592);
            this.ruleGrid1.TabIndex = 24;
            // 
            // AbsRuleEditPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "AbsRuleEditPanel";
            this.Size = new System.Drawing.Size(700, 632);
            this.Load += new System.EventHandler(this.AbsRuleEditPanel_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
