using System.Windows.Forms;

namespace TorsaRen.Extend.ControlEx
{
    /// <summary>
    /// 双缓冲绘制的DataGridView，减少滚动和刷新时的闪烁
    /// </summary>
    public class ExDataGridView : DataGridView
    {
        public ExDataGridView()
        {
            DoubleBuffered = true;
        }
    }
}
