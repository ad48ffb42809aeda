/*
 * A picture box that acts as a button and draws its Text over the base image. The text is centred
 * across the width and sits near the bottom edge, in TextColor when the control is enabled and in
 * gray when it is not. Setting Text triggers a repaint, so OnPaint always draws the current
 * string.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaRen.Extend.ControlEx
{
    /// <summary>
    /// Makes Click the event the designer picks by default for this control.
    /// </summary>
    [DefaultEvent("Click")]
    public class PictureButton : PictureBox
    {
        private string text;
        private IContainer components;

        /// <summary>
        /// 显示文本的颜色
        /// </summary>
        [Description("显示文本的颜色")]
        [Browsable(true)]
        public Color TextColor { get; set; }

        /// <summary>
        /// 要显示的文字
        /// </summary>
        [Description("显示的文本")]
        [Browsable(true)]
        public override string Text
        {
            get { return text; }
            set
            {
                text = value;
                // Invalidate queues a repaint so OnPaint draws the new text at once rather than on
                // some later repaint.
                Invalidate();
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public PictureButton()
        {
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
            BackgroundImageLayout = ImageLayout.Center;
            TextColor = Color.Black;

            InitializeComponent();
        }

        /// <summary>
        /// 重载OnPaint，绘制文本。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Size sz = e.Graphics.MeasureString(Text, Font).ToSize();
            // Example: Width 100 with text 40 wide gives x = 30, and Height 50 with text 12 high
            // gives y = 35, leaving a 3-pixel gap at the bottom.
            int x = (Width - sz.Width) / 2;
            int y = (Height - sz.Height) - 3;
            // Text larger than the control would give negative offsets, so it is pinned to the top
            // or left edge and the overflow is clipped.
            if (x < 0) x = 0;
            if (y < 0) y = 0;
            if (Enabled)
            {
                e.Graphics.DrawString(Text, Font, new SolidBrush(TextColor), x, y);
            }
            else
            {
                e.Graphics.DrawString(Text, Font, Brushes.Gray, x, y);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
