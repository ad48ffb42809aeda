/*
 * Shows a caption label next to an editable combo box. Pressing Enter or choosing an entry from
 * the drop-down raises Query with a WhereList that holds one multi-attribute string node built
 * from BindProperty and the trimmed text. Each non-empty query text is moved or added to the top
 * of the drop-down as a remembered entry, with the list capped at MaxRemItems. While Query runs
 * the control is disabled and lasts at least QuerySleep milliseconds. Exceptions go to
 * QueryExceptionHandler or to an error message box.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using TorsaRen.Extend;
using System.ComponentModel;
using System.Drawing.Design;

namespace TorsaRen.Framework.Criterion
{
    [ToolboxItem(typeof(System.Drawing.Design.ToolboxItem))]
    [DefaultEvent("Query")]
    public partial class WhereCtlFilter : UserControl
    {
        private int _MaxEditWidth = 0;

        [Description("显示的文本")]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return label1.Text;
            }
            set
            {
                label1.Text = value;
            }
        }

        [Description("文本预留的空间")]
        public int TextSectionLength
        {
            get { return label1.Width; }
            // Changing the caption width moves and resizes the combo box straight away.
            set { label1.Width = value;  _Resize(); }
        }
        [Description("文本对齐方式")]
        public WhereContentAlignment TextAlign
        {
            // The two alignment enums are converted by casting their numeric values.
            get { return (WhereContentAlignment)label1.TextAlign; }
            set { label1.TextAlign = (ContentAlignment)value; }
        }

        [Description("输入框最大宽度")]
        public int MaxEditWidth
        {
            get { return _MaxEditWidth; }
            // A value of 0 or less means the edit box has no width limit.
            set { _MaxEditWidth = value; _Resize(); }
        }

        [Description("绑定的属性, 为用','分隔的字符串")]
        public string BindProperty { get; set; }
        [Description("查询时延时")]
        public int QuerySleep { get; set; }
        [Description("最大返回数据行")]
        public int MaxResults { get; set; }
        [Description("最大记忆行")]
        public int MaxRemItems { get; set; }

        public WhereCtlFilter()
        {
            // These defaults are set before InitializeComponent. MaxDropDownItems is copied from
            // MaxRemItems only here, so changing MaxRemItems later does not affect it.
            QuerySleep = 500;
            MaxRemItems = 10;

            InitializeComponent();
            if (MaxRemItems > 0) CompareCb.MaxDropDownItems = MaxRemItems;
        }
        private void WhereControlFilter_Load(object sender, EventArgs e)
        {
            if (this.DesignMode == false) _Resize();
        }

        private void _Resize()
        {
            if (CompareCb != null)
            {
                // For example, with Width 215 and a caption 83 pixels wide, Left is 88 and width
                // is 215-88-5=122. With MaxEditWidth set to 100, the width becomes 100.
                CompareCb.Left = label1.Width + 5;
                CompareCb.Top = (this.Height - CompareCb.Height) / 2;

                int width = this.Width - CompareCb.Left - 5;
                if (MaxEditWidth > 0 && width > MaxEditWidth) width = MaxEditWidth;

                CompareCb.Width = width;
            }
        }

        private void CompareCb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                DoQuery();
            }
        }

        /// <summary>
        /// 开始查询
        /// </summary>
        public void DoQuery()
        {
            // Does nothing unless Query has a subscriber, so the text is neither remembered nor
            // queried without one.
            if (this.Query != null)
            {
                Application.DoEvents();
                //执行查询动作
                string whereString = CompareCb.Text.SafeTrim();
                // Empty text is not remembered but is still queried, as an empty string.
                if (!string.IsNullOrEmpty(whereString)) UpdateRemItem(whereString);

                WhereEventArgs e = new WhereEventArgs();
                e.Value = new WhereList(MaxResults) { new WhereNodeStringMultiattribute(BindProperty, whereString) };
                // ResultCount starts at -1 before the handlers run.
                e.ResultCount = -1;
                this.Enabled = false;
                try
                {
                    DateTime dt = DateTime.Now;
                    this.Query(this, e);
                    // Pads the query to a minimum length. If the handlers take 120 ms and
                    // QuerySleep is 500, the thread sleeps another 380 ms while the control stays
                    // disabled.
                    if (QuerySleep > 0)
                    {
                        TimeSpan ts = DateTime.Now - dt;
                        if (ts.TotalMilliseconds < QuerySleep)
                        {
                            System.Threading.Thread.Sleep(QuerySleep - (int)ts.TotalMilliseconds);
                        }
                    }
                }
                catch (Exception exp)
                {
                    if (this.QueryExceptionHandler == null)
                        ExUI.ShowErrInfo("查询出现异常: " + exp.Message);
                    else
                    {
                        QueryExceptionEventArgs q = new QueryExceptionEventArgs();
                        q.Value = exp;
                        this.QueryExceptionHandler(this, q);
                    }
                }
                finally
                {
                    // Runs after both success and failure, so the control is always re-enabled and
                    // focus returns to the combo box.
                    this.Enabled = true;

                    CompareCb.Focus();
                    CompareCb.SelectionStart = CompareCb.SelectedText.Length;
                    CompareCb.SelectionLength = 0;
                }
            }
        }



        /// <summary>
        /// 更新记忆条目
        /// </summary>
        /// <param name="whereString"></param>
        private void UpdateRemItem(string whereString)
        {
            // Scans from the last item to the first. If no match is found the loop leaves
            // tempIndex at -1, which triggers the insert below.
            int tempIndex = CompareCb.Items.Count - 1;
            for (; tempIndex >= 0; tempIndex--)
                if (CompareCb.Items[tempIndex].ToString() == whereString)
                {
                    CompareCb.Items.RemoveAt(tempIndex);
                    CompareCb.Items.Insert(0, whereString);

                    // The handler is detached while index 0 is selected, because that change would
                    // otherwise call DoQuery again from inside DoQuery.
                    CompareCb.SelectedIndexChanged -= new EventHandler(CompareCb_SelectedIndexChanged);
                    CompareCb.SelectedIndex = 0;
                    CompareCb.SelectedIndexChanged += new EventHandler(CompareCb_SelectedIndexChanged);
                    break;
                }

            if (tempIndex < 0)
                CompareCb.Items.Insert(0, whereString);

            // Each call adds at most one item, so removing a single item keeps the count within
            // the cap. For example, 10 items with MaxRemItems 10 plus a new string gives 11, and
            // the oldest is dropped.
            if (MaxRemItems > 0 && CompareCb.Items.Count > MaxRemItems)
                CompareCb.Items.RemoveAt(CompareCb.Items.Count - 1);
        }

        private void CompareCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a remembered entry from the drop-down runs the query at once.
            DoQuery();
        }

        /// <summary>
        /// 查询事件
        /// </summary>
        [Description("查询动作事件")]
        public event EventHandler<WhereEventArgs> Query;

        /// <summary>
        /// 查询出现异常
        /// </summary>
        [Description("未指定该事件时, 系统会弹出异常信息, 若指定事件本身不再弹出信息")]
        public event EventHandler<QueryExceptionEventArgs> QueryExceptionHandler;

        private void WhereCtlFilter_Resize(object sender, EventArgs e)
        {
            _Resize();
        }
    }
}
