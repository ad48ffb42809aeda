/*
 * Lets the user choose four print fonts, shows each font's name, size text and shape text in a row
 * of labels, and on OK saves all four to the user configuration. The caller must assign Font1 to
 * Font4 before showing the form, because loading the form fills the labels by reading every one of
 * them. Each Setting button opens a font dialog for one font, stores the user's pick and refreshes
 * the labels. The picks stay in the properties whether or not OK is pressed; only the
 * configuration write waits for OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using View.ClientUI.Class.Print;
using static CalnoVia.MINEREX.BizLogic.VCClientAppCommon;
namespace View.ClientUI.New.Print
{
   
    public partial class FontSizeSettingFm : Form
    {
        /// <summary>
        /// Backing fields for Font1 to Font4, in that order. They have no default, so each stays
        /// null until the caller assigns it.
        /// </summary>
        private Font byp;
        private Font byq;
        private Font byr;
        private Font bys;
        public Font Font1
        {
            get
            {
                return byp;
            }
            set
            {
                byp = value;
            }
        }
        public Font Font2
        {
            get
            {
                return byq;
            }
            set
            {
                byq = value;
            }
        }
        public Font Font3
        {
            get
            {
                return byr;
            }
            set
            {
                byr = value;
            }
        }
        public Font Font4
        {
            get
            {
                return bys;
            }
            set
            {
                bys = value;
            }
        }
        public FontSizeSettingFm()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Rewrites all twelve labels from the current fonts, so a change to one font redraws every
        /// row. Because it reads each font's Name and Size, all four fonts must be non-null when it
        /// runs.
        /// </summary>
        private void ReloadFontDisplay()
        {
            this.labFamily1.Text = this.Font1.Name;
            // The size and shape texts come from FontHelper; this form only places them in the
            // labels.
            this.labSize1.Text = FontHelper.GetFontName(this.Font1.Size);
            this.labShape1.Text = FontHelper.GetFontShape(this.Font1);
            this.labFamily2.Text = this.Font2.Name;
            this.labSize2.Text = FontHelper.GetFontName(this.Font2.Size);
            this.labShape2.Text = FontHelper.GetFontShape(this.Font2);
            this.labFamily3.Text = this.Font3.Name;
            this.labSize3.Text = FontHelper.GetFontName(this.Font3.Size);
            this.labShape3.Text = FontHelper.GetFontShape(this.Font3);
            this.labFamily4.Text = this.Font4.Name;
            this.labSize4.Text = FontHelper.GetFontName(this.Font4.Size);
            this.labShape4.Text = FontHelper.GetFontShape(this.Font4);
        }
        /// <summary>
        /// Opens the dialog on the current Font1 so the user starts from the present choice. On
        /// Cancel, Font1 and the labels stay as they were. Buttons 2 to 4 follow the same steps for
        /// their own font.
        /// </summary>
        private void btnSetting1_Click(object sender, EventArgs e)
        {
            FontDialog fontDialog = new FontDialog();
            fontDialog.Font = this.Font1;
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                this.Font1 = fontDialog.Font;
                this.ReloadFontDisplay();
            }
        }
        /// <summary>
        /// Loading the form is the first time the labels are filled, which is why the fonts must be
        /// set before the form is shown.
        /// </summary>
        private void FontSizeSettingFm_Load(object sender, EventArgs e)
        {
            this.ReloadFontDisplay();
        }
        private void btnSetting2_Click(object sender, EventArgs e)
        {
            FontDialog fontDialog = new FontDialog();
            fontDialog.Font = this.Font2;
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                this.Font2 = fontDialog.Font;
                this.ReloadFontDisplay();
            }
        }
        private void btnSetting3_Click(object sender, EventArgs e)
        {
            FontDialog fontDialog = new FontDialog();
            fontDialog.Font = this.Font3;
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                this.Font3 = fontDialog.Font;
                this.ReloadFontDisplay();
            }
        }
        private void btnSetting4_Click(object sender, EventArgs e)
        {
            FontDialog fontDialog = new FontDialog();
            fontDialog.Font = this.Font4;
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                this.Font4 = fontDialog.Font;
                this.ReloadFontDisplay();
            }
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Each level is saved as "name|size|bold|italic" with the flags as 1 or 0, the form
            // FontHelper.GetFont reads, so Arial at 10.5 pt, bold and not italic, becomes
            // "Arial|10.5|1|0". Underline and strikeout are
            // not written.
            UserEnv.UserConfig.WriteString("PrintBook", "PrintReport_FontArg1", this.Font1.Name + "|" + this.Font1.Size + "|" + ((this.Font1.Bold != false) ? 1 : 0) + "|" + ((this.Font1.Italic != false) ? 1 : 0), "FontArg1Note");
            // The other three fonts go to the same PrintBook section under keys numbered 2 to 4,
            // in the same format.
            UserEnv.UserConfig.WriteString("PrintBook", "PrintReport_FontArg2", this.Font2.Name + "|" + this.Font2.Size + "|" + ((this.Font2.Bold != false) ? 1 : 0) + "|" + ((this.Font2.Italic != false) ? 1 : 0), "FontArg2Note");
            UserEnv.UserConfig.WriteString("PrintBook", "PrintReport_FontArg3", this.Font3.Name + "|" + this.Font3.Size + "|" + ((this.Font3.Bold != false) ? 1 : 0) + "|" + ((this.Font3.Italic != false) ? 1 : 0), "FontArg3Note");
            UserEnv.UserConfig.WriteString("PrintBook", "PrintReport_FontArg4", this.Font4.Name + "|" + this.Font4.Size + "|" + ((this.Font4.Bold != false) ? 1 : 0) + "|" + ((this.Font4.Italic != false) ? 1 : 0), "FontArg4Note");
            // Setting the result to OK closes a form shown with ShowDialog and reports OK to the
            // caller. The settings are only written when this button is clicked.
            this.DialogResult = DialogResult.OK;
        }
    }
}
