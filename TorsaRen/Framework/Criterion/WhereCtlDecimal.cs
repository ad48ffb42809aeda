/*
 * Edits a numeric filter condition: the inherited CompareCb picks a comparison, LowTb and TopTb
 * hold the lower and upper bounds, and LowCb and TopCb mark whether each bound is inclusive.
 * Changing the comparison enables only the inputs it uses. The WhereAtom getter reads the controls
 * into a new WhereNodeDecimal, and its setter writes a node back into them. Value and
 * GetRemWhereNode are built on WhereAtom. Bound text is normalized when either box loses focus.
 */
using System;
using TorsaRen.Extend;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 数值类型的查询控件
    /// </summary>
    [ToolboxItem(typeof(System.Drawing.Design.ToolboxItem))]
    public partial class WhereCtlDecimal : WhereCtlBase, ICanRemWhereControl
    {
        public WhereCtlDecimal()
        {
            InitializeComponent();

            // The blank Invalid entry lets the user select no condition. GetRemWhereNode treats
            // that choice as no filter.
            CompareCb.Items.Add(new KeyText<ValueCompare>(ValueCompare.Invalid, ""));
            CompareCb.Items.Add(new KeyText<ValueCompare>(ValueCompare.Equal, "等于"));
            CompareCb.Items.Add(new KeyText<ValueCompare>(ValueCompare.StartsWith, "开始于... "));
            CompareCb.Items.Add(new KeyText<ValueCompare>(ValueCompare.Contains, "区间"));
            CompareCb.Items.Add(new KeyText<ValueCompare>(ValueCompare.EndsWith, "结束于..."));
            CompareCb.Items.Add(new KeyText<ValueCompare>(ValueCompare.UnEqual, "不等于"));

            // Runs the enable logic with nothing selected, which falls into the Invalid case, so
            // all four bound inputs start disabled.
            CompareCb_SelectedIndexChanged(null, null);
        }


        protected override void _Resize()
        {
            base._Resize();
            // Skips layout while LowCb is still null, that is, before InitializeComponent has
            // created the bound controls.
            if (LowCb != null)
            {
                LowCb.Top = (this.Height - LowCb.Height) / 2;
                LowTb.Top = (this.Height - LowTb.Height) / 2;

                TopCb.Top = LowCb.Top;
                TopTb.Top = LowTb.Top;

                LowCb.Width = 15;
                LowTb.Width = 100;
                TopCb.Width = LowCb.Width;
                TopTb.Width = LowTb.Width;

                // Lays the row out left to right with fixed gaps. For example, if CompareCb ends
                // at x=212, then LowTb.Left=222, LowCb.Left=327, label2.Left=347, and with a
                // 17-pixel label2 TopTb.Left=369 and TopCb.Left=474.
                LowTb.Left = CompareCb.Left + CompareCb.Width + 10;
                LowCb.Left = LowTb.Left + LowTb.Width + 5;

                label2.Left = LowCb.Left + LowCb.Width + 5;

                TopTb.Left = label2.Left + label2.Width + 5;
                TopCb.Left = TopTb.Left + TopTb.Width + 5;
            }
        }


        /// <summary>
        /// 编辑的比较方式
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IWhereNode Value
        {
            get
            {
                return this.WhereAtom;
            }
            set
            {
                // Anything that is not a WhereNodeDecimal, including null, clears the selection
                // through the WhereAtom setter.
                WhereNodeDecimal wa = value as WhereNodeDecimal;
                if (wa != null)
                {
                    this.WhereAtom = wa;
                }
                else
                {
                    this.WhereAtom = null;
                }
            }
        }

        /// <summary>
        /// 编辑的比较方式
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WhereNodeDecimal WhereAtom
        {
            get
            {
                // Builds a new node on every read, so changing the returned node does not change
                // the controls.
                WhereNodeDecimal wb = new WhereNodeDecimal();
                wb.Bind = BindProperty;

                if (CompareCb.SelectedItem == null) wb.Compare = ValueCompare.Invalid;
                else wb.Compare = ((KeyText<ValueCompare>)CompareCb.SelectedItem).Key;

               // Unparsable text falls back to 0. CompareValue mirrors the lower bound, which is
               // what Equal and UnEqual use.
               wb.CompareValueLow = ExConvert.TryToDecimal(LowTb.Text, 0);
               wb.CompareValueTop = ExConvert.TryToDecimal(TopTb.Text, 0);
               wb.CompareValue = wb.CompareValueLow;
                wb.IncludeLow = LowCb.Checked;
                wb.IncludeTop= TopCb.Checked;

                return wb;
            }
            set
            {
                if (value == null)
                {
                    // Only the selection is cleared. The text boxes and check boxes keep their old
                    // contents.
                    CompareCb.SelectedIndex = -1;
                    return;
                }

                // If no item has the node's Compare key, the current selection is left unchanged.
                // Setting SelectedItem raises SelectedIndexChanged, which updates which inputs are
                // enabled.
                foreach (KeyText<ValueCompare> cb in CompareCb.Items)
                    if (cb.Key == value.Compare)
                    {
                        CompareCb.SelectedItem = cb;
                        break;
                    }

                // Equal and UnEqual carry their value in CompareValue, so it is copied into the
                // node's lower bound for LowTb to show. This changes the node that was passed in.
                if (value.Compare == ValueCompare.Equal || value.Compare == ValueCompare.UnEqual) value.CompareValueLow = value.CompareValue;

                LowTb.Text = value.CompareValueLow.ToString();
                TopTb.Text = value.CompareValueTop.ToString();

                LowCb.Checked = value.IncludeLow;
                TopCb.Checked = value.IncludeTop;
            }
        }

        /// <summary>
        /// 根据用户选择值, 获取要排除buffer的节点
        /// </summary>
        /// <returns></returns>
        public IWhereNode GetRemWhereNode()
        {
            WhereNodeDecimal v = WhereAtom;
            // An Invalid comparison, including having nothing selected, yields null instead of a
            // node.
            if (v.Compare == ValueCompare.Invalid) return null;

            return v;
        }

        private void CompareCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DesignMode) return;

            // A missing or non-KeyText selection is handled as Invalid.
            switch (CompareCb.SelectedItem as KeyText<ValueCompare> == null ? ValueCompare.Invalid : (CompareCb.SelectedItem as KeyText<ValueCompare>).Key)
            {
                case ValueCompare.Invalid:
                    LowTb.Enabled = false;
                    TopTb.Enabled = false;
                    LowCb.Enabled = false;
                    TopCb.Enabled = false;
                    break;
                case ValueCompare.Equal:
                    LowTb.Enabled = true;
                    TopTb.Enabled = false;
                    LowCb.Enabled = false;
                    TopCb.Enabled = false;
                    break;
                case ValueCompare.UnEqual:
                    LowTb.Enabled = true;
                    TopTb.Enabled = false;
                    LowCb.Enabled = false;
                    TopCb.Enabled = false;
                    break;
                // The labels tie each comparison to its bounds: StartsWith uses only the lower
                // bound, EndsWith only the upper bound, and Contains, labelled as a range, uses
                // both bounds with both inclusivity boxes.
                case ValueCompare.StartsWith:
                    LowTb.Enabled = true;
                    TopTb.Enabled = false;
                    LowCb.Enabled = true;
                    TopCb.Enabled = false;
                    break;
                case ValueCompare.Contains:
                    LowTb.Enabled = true;
                    TopTb.Enabled = true;
                    LowCb.Enabled = true;
                    TopCb.Enabled = true;
                    break;
                case ValueCompare.EndsWith:
                    LowTb.Enabled = false;
                    TopTb.Enabled = true;
                    LowCb.Enabled = false;
                    TopCb.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Both LowTb and TopTb use this handler, so sender is whichever box lost focus.
        /// </summary>
        private void LowTb_Leave(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            // The text is passed through ExMath.CutNumberString and then parsed with 0 as the
            // fallback, so the box always ends up showing a decimal.
            tb.Text =ExConvert.TryToDecimal(ExMath.CutNumberString(tb.Text), 0).ToString();
        }

        private void WhereCtlDecimal_Load(object sender, EventArgs e)
        {
            if (DesignMode== false) _Resize();
        }
    }
}
