/*
 * Draws a push button by hand: a white face under a fill-color gradient, a shadow strip along the
 * bottom and right edges, a dotted focus box and centered text, then raises AfterPaint so others
 * can draw on top. Mouse handlers set a private state whose setter repaints, and painting tells
 * only the pressed state apart, shifting the face 2 px down and right. ReadOnly turns off state
 * tracking, the focus box and the tooltip. The tooltip text comes from Text, and the tooltip is
 * created on first hover and kept in the components container for disposal.
 */
using System.Drawing.Drawing2D;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace TorsaRen.Extend.ControlEx
{

    /// <summary>
    /// 鼠标行为
    /// </summary>
    public enum MouseActionType
    {
        /// <summary>
        /// 移上
        /// </summary>
        Hover,
        /// <summary>
        /// 单击
        /// </summary>
        Click,
        /// <summary>
        /// 无
        /// </summary>
        None
    }
    /// <summary>
    /// 带阴影的按钮
    /// </summary>
    public class ShadowButton : Button
    {
        /// <summary>
        /// Current mouse state; it is changed only through the MouseActionType property so that
        /// each change triggers a repaint.
        /// </summary>
        private MouseActionType mouseActionType;
        private Color fillColor = SystemColors.Control;
        private Color shadowColor = Color.DeepSkyBlue;
        private bool readOnly = false;
        /// <summary>
        /// Created in InitializeComponent; the lazily made ToolTip is added here and disposed with
        /// the button.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Raised at the end of OnPaint with the same PaintEventArgs, so handlers draw over the
        /// finished button.
        /// </summary>
        public event PaintEventHandler AfterPaint;
        private MouseActionType MouseActionType
        {
            get
            {
                return mouseActionType;
            }
            set
            {
                mouseActionType = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Refreshed from Text on every TextChanged; while it is empty the hover tooltip never
        /// shows.
        /// </summary>
        private string ToolTipText { get; set; }
        private ToolTip ToolTip { get; set; }


        /// <summary>
        /// 填充的颜色
        /// </summary>
        [Description("填充的颜色")]
        public Color FillColor
        {
            get
            {
                return fillColor;
            }
            set
            {
                fillColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 阴影的颜色
        /// </summary>
        [Description("阴影的颜色")]
        public Color ShadowColor
        {
            get
            {
                return shadowColor;
            }
            set
            {
                shadowColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Blocks mouse state changes, the tooltip and the focus box; the setter does not repaint.
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        public ShadowButton()
        {
            // Must run first, because the hover handler adds the tooltip to the container it
            // creates.
            InitializeComponent();
            //下面这行主要解决闪烁
            SetStyle(ControlStyles.UserPaint, true);
            //注册鼠标事件
            MouseDown += new MouseEventHandler(btn_MouseDown);
            MouseUp += new MouseEventHandler(btn_MouseUp);
            MouseEnter += new EventHandler(btn_MouseEnter);
            MouseLeave += new EventHandler(btn_MouseLeave);
            MouseHover += new EventHandler(btn_MouseHover);
            TextChanged += Text_Changed;
        }
        #region 鼠标事件

        void btn_MouseDown(object sender, EventArgs e)
        {
            if (!readOnly)
                MouseActionType = MouseActionType.Click;
        }

        void btn_MouseUp(object sender, EventArgs e)
        {
            if (!readOnly)
                MouseActionType = MouseActionType.None;
        }

        void btn_MouseEnter(object sender, EventArgs e)
        {
            if (!readOnly)
                MouseActionType = MouseActionType.Hover;
        }

        void btn_MouseLeave(object sender, EventArgs e)
        {
            if (!readOnly)
                MouseActionType = MouseActionType.None;
            // The next hover reactivates this same instance instead of creating another.
            if (ToolTip != null)
                ToolTip.Active = false;
        }
        #endregion

        private void Text_Changed(object sender, EventArgs e)
        {
            string text = Text;
            ExString.SafeCut(ref text, ":");
            ToolTipText = text;
        }

        private void btn_MouseHover(object sender, EventArgs e)
        {
            if (!readOnly && !string.IsNullOrEmpty(ToolTipText))
            {
                // Cursor position in client coordinates; the tooltip appears 22 px below it for
                // 10000 ms.
                Point p = this.PointToClient(Control.MousePosition);
                if (ToolTip==null)
                {
                    ToolTip = new ToolTip();
                    components.Add(ToolTip);
                }
                else
                    ToolTip.Active = true;
                ToolTip.Show(ToolTipText, this, p.X, p.Y + 22, 10000);
            }
        }
        #region 重写OnPaint
        /// <summary>
        /// 重写OnPaint事件
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            //填充
            e.Graphics.FillRectangle(new System.Drawing.SolidBrush(Parent.BackColor), e.ClipRectangle);
            // The face is always 4 px smaller than the control, which leaves room for the shadow;
            // for 125x29 it is 121x25 at (0,0), or at (2,2) while pressed.
            Rectangle rect;
            if (MouseActionType == MouseActionType.Click)
                rect = new Rectangle(2, 2, Width - 4, Height - 4);
            else
                rect = new Rectangle(0, 0, Width - 4, Height - 4);
            // The white base shows through as the gradient's alpha fades, so the face runs from
            // FillColor at the top to white at the bottom.
            e.Graphics.FillRectangle(new System.Drawing.SolidBrush(Color.White), rect);
            LinearGradientFill(e.Graphics, rect, FillColor, LinearGradientMode.Vertical);
            //绘制阴影部分
            //横向阴影
            Rectangle r1 = new Rectangle(4, rect.Top + rect.Height, Width - 4, 4 - rect.Top);
            // The bottom strip is 4 - rect.Top high: at 125x29 the normal face gives (4,25,121,4)
            // and the pressed face gives (4,27,121,2), so the shadow thins as the face moves onto
            // it.
            e.Graphics.FillRectangle(new System.Drawing.SolidBrush(ShadowColor), r1);
            //纵向阴影
            Rectangle r2 = new Rectangle(rect.Left + rect.Width, 4, Width - rect.Left - rect.Width, Height - 4);
            // The right strip runs from the face's right edge to the control edge: (121,4,4,25)
            // normally and (123,4,2,25) when pressed.
            e.Graphics.FillRectangle(new System.Drawing.SolidBrush(ShadowColor), r2);
            if (!readOnly && Focused)
            {
                System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
                //将这个画笔设置成虚线的
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;//表示点
                // Dotted focus box inset 2 px inside the face.
                e.Graphics.DrawRectangle(pen, new Rectangle(rect.X + 2, rect.Y + 2, rect.Width - 4, rect.Height - 4));
            }
            //绘制文本部分
            string text = Text;
            text=ExString.SafeCut(ref text, ":");
            Size textSize = e.Graphics.MeasureString(text, Font).ToSize();
            //得到文本绘制的位置
            int txtX = (Width - textSize.Width) / 2;
            // Text is centered across the full width but vertically within Height - 4; for
            // example, at 125x29 a 40x12 text lands at (42, 6).
            int txtY = (Height - 4 - textSize.Height) / 2;
            if (Enabled)
                e.Graphics.DrawString(text, this.Font, new System.Drawing.SolidBrush(ForeColor), txtX, txtY);
            else
                e.Graphics.DrawString(text, this.Font, System.Drawing.Brushes.Gray, txtX, txtY);
            if (AfterPaint!=null)
                AfterPaint(this,e);
        }
        #endregion

        #region 线性渐变填充
        /// <summary>
        /// Fills rect with a gradient from fully opaque clr to fully transparent clr; with Vertical
        /// mode the opaque end is at the top.
        /// </summary>
        private void LinearGradientFill(System.Drawing.Graphics g, System.Drawing.Rectangle rect, System.Drawing.Color clr, LinearGradientMode mode)
        {
            //渐变矩形
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddRectangle(rect);
            System.Drawing.Drawing2D.LinearGradientBrush lgb = new System.Drawing.Drawing2D.LinearGradientBrush(rect, System.Drawing.Color.FromArgb(255, clr), System.Drawing.Color.FromArgb(0, clr), mode);
            //用线性渐变笔刷填充矩形
            g.FillPath(lgb, gp);
        }

        #endregion

        #region 重写dispose方法
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
