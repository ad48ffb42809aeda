/*
 * A WinForms query-criterion control that combines the compare combo box from its base class with
 * a code text box and a "..." button, and turns them into a WhereNodeTreeCode. Reading WhereAtom
 * builds a new node each time from the selected comparison and the text. Writing it selects the
 * matching combo item and copies the text into the box. The button is shown only while SelectClick
 * has subscribers, and clicking it raises that event and copies the returned Code into the text
 * box. The text box is enabled only when a comparison other than Invalid is selected, and pressing
 * Enter in it raises EnterKeyDown.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
    [DefaultEvent("SelectClick")]
	[ToolboxItem(typeof(ToolboxItem))]
	public partial class WhereCtlTreeCode : WhereCtlBase, ICanRemWhereControl, IWhereControl
    {
        IContainer components = null;
        private Button SelectCodeBtn;
        private TextBox CodeTb;

        #region 自定义事件
        private event EventHandler<WhereCodeEventArgsTree> _SelectClick;
        /// <summary>
        /// Adding or removing a handler recomputes the button's visibility, so the "..." button
        /// appears when the first handler is attached and hides again when the last one is removed.
        /// </summary>
        public event EventHandler<WhereCodeEventArgsTree> SelectClick
        {
            add
            {
                _SelectClick += value;
                SetControlEnabled();
            }
            remove
            {
                _SelectClick -= value;
                SetControlEnabled();
            }
        }

        private event EventHandler _EnterKeyDown;
        /// <summary>
        /// Enter查询事件
        /// </summary>
        public event EventHandler EnterKeyDown
        {
            add { _EnterKeyDown += value; }
            remove { _EnterKeyDown -= value; }
        }
        #endregion

        #region 属性
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new IWhereNode Value
        {
            get
            {
                return WhereAtom;
            }
            // Any value that is not a WhereNodeTreeCode is passed on as null, which clears the
            // comparison selection but leaves the text box as it was.
            set
            {
                if (value is WhereNodeTreeCode)
                    WhereAtom = value as WhereNodeTreeCode;
                else
                    WhereAtom = null;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public WhereNodeTreeCode WhereAtom
        {
            get
            {
                // Each read builds a new node, so changing the returned node does not change the
                // control. With no item selected, Compare becomes Invalid.
                var where = new WhereNodeTreeCode() { Bind = BindProperty };

                if (CompareCb.SelectedItem == null)
                    where.Compare = TreeCodeCompare.Invalid;
                else
                    where.Compare = ((KeyText<TreeCodeCompare>)CompareCb.SelectedItem).Key;

                where.CompareValue = CodeTb.Text;
                return where;
            }
            set
            {
                // When the value is null, only the comparison is cleared. If value.Compare matches
                // no item, the old selection stays, but the text is still overwritten.
                if (value == null)
                {
                    CompareCb.SelectedIndex = -1;
                    return;
                }

                foreach (KeyText<TreeCodeCompare> item in CompareCb.Items)
                {
                    if (item.Key == value.Compare)
                    {
                        CompareCb.SelectedItem = item;
                        break;
                    }
                }

                CodeTb.Text = value.CompareValue;
            }
        }
        #endregion


        public WhereCtlTreeCode()
		{
            InitializeComponent();
			// The Invalid entry has empty text and serves as the explicit "no condition" choice.
			// GetRemWhereNode returns null for it.
			CompareCb.Items.Add(new KeyText<TreeCodeCompare>(TreeCodeCompare.Invalid, ""));
			CompareCb.Items.Add(new KeyText<TreeCodeCompare>(TreeCodeCompare.Include, S.EI(-15064)));
			CompareCb.Items.Add(new KeyText<TreeCodeCompare>(TreeCodeCompare.Equal, S.EI(-15050)));
			CompareCb.Items.Add(new KeyText<TreeCodeCompare>(TreeCodeCompare.UnInclude, S.EI(-15030)));

			// Called directly to set the text box's starting state. Because nothing is selected
			// yet, the text box starts disabled outside design mode.
			cbCompare_SelectedIndexChanged(null, null);
		}

        protected override void _Resize()
        {
            base._Resize();
            if (CodeTb != null)
            {
                // Centres the box vertically and fills the space between the combo and the button.
                // For example, if the combo ends at 168 in a 345-wide control with a 28-wide
                // button, Left is 178 and Width is 345-178-28-8 = 131. The width never goes below
                // 30.
                CodeTb.Top = (this.Height - CodeTb.Height) / 2;
                CodeTb.Left = CompareCb.Left + CompareCb.Width + 10;
                int CodeTbW = this.Width - CodeTb.Left - SelectCodeBtn.Width - 8;
                CodeTb.Width = CodeTbW > 30 ? CodeTbW : 30;

            }
        }

        /// <summary>
        /// 获取逆向查询条件
        /// 选项为 Invalid 时返回 Null
        /// </summary>
        /// <returns>逆向查询条件</returns>
        public IWhereNode GetRemWhereNode()
        {
            WhereNodeTreeCode Node = WhereAtom;
            // Returning null for Invalid lets callers leave this criterion out.
            if (Node.Compare != TreeCodeCompare.Invalid) return Node;
            return null;
        }

        private void cbCompare_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped in design mode, so the designer does not disable the text box.
            if (!this.DesignMode)
                CodeTb.Enabled = CompareCb.SelectedItem != null && ((KeyText<TreeCodeCompare>)CompareCb.SelectedItem).Key != TreeCodeCompare.Invalid;
        }

        private void SelectCodeBtn_Click(object sender, EventArgs e)
        {
            // Handlers fill in ecea.Code. Whatever Code holds after they return replaces the text.
            if (_SelectClick != null)
            {
                WhereCodeEventArgsTree ecea = new WhereCodeEventArgsTree();
                _SelectClick(this, ecea);
                CodeTb.Text = ecea.Code;
            }
        }

        private void SetControlEnabled()
        {
            // The button is visible only while at least one handler is in the invocation list.
            SelectCodeBtn.Visible = _SelectClick != null && _SelectClick.GetInvocationList().Length > 0;
        }

        private void WhereCode_Tree_Load(object sender, EventArgs e)
        {
            SetControlEnabled();
        }

        public void SetFocus()
        {
            if (CompareCb.SelectedItem != null)
                CodeTb.Focus();
        }

        private void CodeTb_KeyDown(object sender, KeyEventArgs e)
        {
            // Value builds a new node on each read. Enter is forwarded only when that node reports
            // Enabled and a handler exists, and the KeyEventArgs is passed on as the event data.
            if (e.KeyCode == Keys.Enter && Value.Enabled && _EnterKeyDown != null)
                _EnterKeyDown(this, e);
        }

        /// <summary>
        /// 选中包含项并给查询文本框赋值
        /// </summary>
        /// <param name="value"></param>
        public void SetValueEquals(string value)
        {
            // If no Include item is found, the previous selection stays, but the text is always
            // assigned.
            foreach (KeyText<TreeCodeCompare> item in CompareCb.Items)
            {
                if (item.Key == TreeCodeCompare.Include)
                {
                    CompareCb.SelectedItem = item;
                    break;
                }
            }

            CodeTb.Text = value;
        }

        private void WhereCtlCodeTree_Load(object sender, EventArgs e)
        {
            // Lays out the children once on load, using the size the control has at that point.
            if (!this.DesignMode)
                _Resize();
        }
    }
}
