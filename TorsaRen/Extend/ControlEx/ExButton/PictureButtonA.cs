using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaRen.Extend.ControlEx.ExButton
{
    /// <summary>
    /// Picture button that shows its image in the area left by ImagePadding and draws LabelText
    /// centred at the bottom in ForeColor, or grey when disabled.
    /// </summary>
    [DefaultEvent("Click")]
    public class PictureButtonA : PictureBox
    {
        private string labelText;

        /// <summary>
        /// 显示在图片下方的文字
        /// </summary>
        [Description("显示在图片下方的文字")]
        [Browsable(true)]
        public string LabelText
        {
            get { return labelText; }
            set
            {
                labelText = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 图片的边距
        /// </summary>
        [Description("图片的边距")]
        [Browsable(true)]
        public Padding ImagePadding
        {
            get { return Padding; }
            set { Padding = value; }
        }

        /// <summary>
        /// 图片的显示方式
        /// </summary>
        [Description("图片的显示方式")]
        [Browsable(true)]
        public PictureBoxSizeMode ImageSizeMode
        {
            get { return SizeMode; }
            set { SizeMode = value; }
        }

        public PictureButtonA()
        {
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
        }

        protected override void OnForeColorChanged(System.EventArgs e)
        {
            base.OnForeColorChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (string.IsNullOrEmpty(LabelText))
                return;
            string text = LabelText.TrimEnd();
            Size sz = e.Graphics.MeasureString(text, Font).ToSize();
            int x = (Width - sz.Width) / 2;
            int y = Height - sz.Height - 3;
            if (x < 0) x = 0;
            if (y < 0) y = 0;
            using (Brush brush = new SolidBrush(Enabled ? ForeColor : Color.Gray))
                e.Graphics.DrawString(text, Font, brush, x, y);
        }
    }
}
