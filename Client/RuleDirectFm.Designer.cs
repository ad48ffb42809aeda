partial class RuleDirectFm
{
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.label2 = new System.Windows.Forms.Label();
        this.shadowButtonGroup4 = new TorsaRen.Extend.ControlEx.ShadowButtonGroup();
        this.shadowButtonGroup1 = new TorsaRen.Extend.ControlEx.ShadowButtonGroup();
        this.SuspendLayout();
        // 
        // label2
        // 
        this.label2.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.label2.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.label2.ForeColor = System.Drawing.Color.Magenta;
        this.label2.Location = new System.Drawing.Point(0, 242);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(749, 25);
        this.label2.TabIndex = 102;
        this.label2.Text = "制約の設定";
        // 
        // shadowButtonGroup4
        // 
        this.shadowButtonGroup4.ButtonHeight = 29;
        this.shadowButtonGroup4.ButtonWidth_Group = 120;
        this.shadowButtonGroup4.ButtonWidth_Item = 180;
        this.shadowButtonGroup4.Distance_GroupItem = 30;
        this.shadowButtonGroup4.Distance_ItemItem = 6;
        this.shadowButtonGroup4.FillColor = System.Drawing.SystemColors.Control;
        this.shadowButtonGroup4.ForeColor = System.Drawing.SystemColors.ControlText;
        this.shadowButtonGroup4.Image = null;
        this.shadowButtonGroup4.ImageLeft = -5;
        this.shadowButtonGroup4.ImageTop = -15;
        this.shadowButtonGroup4.Items.Add("制約ブロックの作成");
        this.shadowButtonGroup4.Items.Add("制約ブロックの管理");
        this.shadowButtonGroup4.Items.Add("通常制約");
        this.shadowButtonGroup4.Items.Add("特定授業の制約");
        this.shadowButtonGroup4.Location = new System.Drawing.Point(12, 12);
        this.shadowButtonGroup4.Name = "shadowButtonGroup4";
        this.shadowButtonGroup4.Size = new System.Drawing.Size(381, 182);
        this.shadowButtonGroup4.TabIndex = 103;
        this.shadowButtonGroup4.Text = "制約";
        this.shadowButtonGroup4.ItemClick += new System.EventHandler<TorsaRen.Extend.ControlEx.ButtonGroupEventArgs>(this.ButtonGroupClick);
        // 
        // shadowButtonGroup1
        // 
        this.shadowButtonGroup1.ButtonHeight = 29;
        this.shadowButtonGroup1.ButtonWidth_Group = 120;
        this.shadowButtonGroup1.ButtonWidth_Item = 180;
        this.shadowButtonGroup1.Distance_GroupItem = 30;
        this.shadowButtonGroup1.Distance_ItemItem = 6;
        this.shadowButtonGroup1.FillColor = System.Drawing.SystemColors.Control;
        this.shadowButtonGroup1.ForeColor = System.Drawing.SystemColors.ControlText;
        this.shadowButtonGroup1.Image = null;
        this.shadowButtonGroup1.ImageLeft = -5;
        this.shadowButtonGroup1.ImageTop = -15;
        this.shadowButtonGroup1.Items.Add("科目単位時限数");
        this.shadowButtonGroup1.Items.Add("科目単位配置時限数上下限");
        this.shadowButtonGroup1.Location = new System.Drawing.Point(399, 12);
        this.shadowButtonGroup1.Name = "shadowButtonGroup1";
        this.shadowButtonGroup1.Size = new System.Drawing.Size(343, 182);
        this.shadowButtonGroup1.TabIndex = 105;
        this.shadowButtonGroup1.Text = "科目";
        this.shadowButtonGroup1.ItemClick += new System.EventHandler<TorsaRen.Extend.ControlEx.ButtonGroupEventArgs>(this.ButtonGroupClick);
        // 
        // RuleDirectFm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.AliceBlue;
        this.ClientSize = new System.Drawing.Size(749, 267);
        this.Controls.Add(this.shadowButtonGroup1);
        this.Controls.Add(this.shadowButtonGroup4);
        this.Controls.Add(this.label2);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "RuleDirectFm";
        this.Text = "制約";
        this.ResumeLayout(false);
    }

    private System.Windows.Forms.Label label2;
    private TorsaRen.Extend.ControlEx.ShadowButtonGroup shadowButtonGroup4;
    private TorsaRen.Extend.ControlEx.ShadowButtonGroup shadowButtonGroup1;
}
