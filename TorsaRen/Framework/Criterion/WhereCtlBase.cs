/*
 * Base WinForms control for one search condition: a label on the left shows Text and a comparison
 * combo box sits to its right. Derived controls fill the combo, build a condition node from its
 * selection and pass it to OnWhereChanged, which raises WhereChanged. _Resize lays out the combo
 * and runs on Resize, on Load outside design mode, and whenever TextSectionLength changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace TorsaRen.Framework.Criterion
{
	/// <summary>
	/// 组件的基类
	/// </summary>
	/// <remarks>20070419新增。</remarks>
	[System.ComponentModel.DefaultEvent("WhereChanged")]
    [ToolboxItem(false)]
    [Browsable(false)]
	public partial class WhereCtlBase : UserControl
	{
        /// <summary>
        /// 比较下拉框的宽度
        /// </summary>
        public const int cComboBoxWidth = 80;

        /// <summary>
        /// 构造函数
        /// </summary>
		public WhereCtlBase()
		{
			InitializeComponent();
		}

		#region  设置文本
		/// <summary >
		/// 显示的文本
		/// </summary >
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Description("显示的文本")]
        public override string Text
        {
			// The text lives only in the label, so this override replaces the control's own Text
			// and is what the designer serializes.
			get { return label1.Text; }
			set { label1.Text = value; }
		}

		#endregion

        #region  设置文本预留的空间
        /// <summary>
        /// 文本预留的空间
        /// </summary>
        [Description("文本预留的空间")]
        public int TextSectionLength
        {
            get { return label1.Width; }
            set
            {
                label1.Width = value;
                // Re-lays out at once, because the combo's Left depends on the label width.
                _Resize();
            }
        }
        #endregion

        #region  文本的对齐方式
        /// <summary>
        /// 文本的对齐方式
        /// </summary>
        [Description("文本对齐方式")]
        public WhereContentAlignment TextAlign
        {
            // Both casts go by underlying numeric value, so each WhereContentAlignment member must
            // carry the same number as its ContentAlignment counterpart.
            get { return (WhereContentAlignment)label1.TextAlign; }
            set { label1.TextAlign = (ContentAlignment)value; }
        }
        #endregion

        #region  绑定属性
        private string FBindProperty;
        /// <summary>
        /// 绑定的属性
        /// </summary>
        [Description("绑定的属性")]
        public string BindProperty
        {
            get { return FBindProperty; }
            set { FBindProperty = value; }
        }
        #endregion

		#region  清空内容
		/// <summary>
		/// 清空内容
		/// </summary>
		public virtual void Clear()
		{
			// Index -1 deselects, so derived getters then see a null SelectedItem.
			CompareCb.SelectedIndex = -1;
		}
		#endregion

		#region  控件大小改变时
		/// <summary>
		/// 控件大小改变时
		/// </summary>
		private void WhereControlBase_Resize(object sender, EventArgs e)
		{
			_Resize();
		}
        /// <summary>
        /// 内部使用
        /// </summary>
		protected virtual void _Resize()
		{
			if (CompareCb != null)
			{
				// Example: label width 83, control height 25 and combo height 20 give Left 88 and
				// Top 2, the designer's starting location. Derived classes may widen the combo
				// after calling this.
				CompareCb.Width = cComboBoxWidth;
				CompareCb.Left = label1.Width + 5;
                CompareCb.Top = (Height - CompareCb.Height) / 2;
			}
		}
		#endregion

		#region  载入
		/// <summary>
		/// 载入
		/// </summary>
		private void WhereControlBase_Load(object sender, EventArgs e)
		{
			if (!DesignMode)
			_Resize();
		}
		#endregion

		#region  事件:WhereChanged
        //----事件定义
        
        /// <summary>
        /// 查询条件改变时
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1070:DoNotDeclareEventsInTerfaces")]
		public event EventHandler<WhereNodeEventArgs> WhereChanged;
        //----激发事件 
        [SuppressMessage("Microsoft.Design", "CA1062:Validateargumentsofpubliccontractmethods", MessageId = "0")]
        protected void OnWhereChanged(IWhereNode whereNode)
		{
			// With no subscribers the event field is null, and invoking it would throw.
			if (WhereChanged != null)
				WhereChanged(this, new WhereNodeEventArgs { Value = whereNode });
		}
		#endregion
        
        #region  dispose
        /// <summary>
        /// 释放
        /// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}
        #endregion
    }
}
