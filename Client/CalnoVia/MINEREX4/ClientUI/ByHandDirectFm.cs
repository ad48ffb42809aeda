/*
 * A borderless, auto-sizing form that shows one fixed block of bold blue explanatory text and has
 * no logic beyond designer layout and disposal.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI.VC3.ImportData;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI
{
    class ByHandDirectFm : Form
    {
        IContainer components;
        Label label2;

        public ByHandDirectFm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on an explicit dispose.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.label2.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(51, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(652, 182);
            this.label2.TabIndex = 104;
            this.label2.Text = "由于关闭了智能排课直接导入的功能，所以无法进行这种方式的课表导入。\r\n\r\n如果您不希望对课表数据进行自动冲 突调整/冲突限制，可以先进行智能排课，在智能排课结束" +
    "之后，取消冲突调整/冲突限制后，进行二次排课。这时的排课将直接以先前的排课结果为基础，这对于大多数情况下也是有效的。";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(749, 267);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ByHandDirectFm";
            this.Text = "VC 智能排课引擎（天才数学版） - 课表数据修改功能";

            this.ResumeLayout(false);
        }
    }
}
