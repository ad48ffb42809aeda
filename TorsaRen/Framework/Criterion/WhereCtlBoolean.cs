/*
 * Boolean search condition control whose combo offers a blank Invalid entry plus IsTrue and
 * IsFalse. Each selection change raises WhereChanged with a node that WhereAtom builds fresh from
 * the selection and BindProperty; Value wraps WhereAtom for the IWhereNode interface.
 * GetRemWhereNode returns that node only when a real comparison is chosen, and _Resize stretches
 * the combo to the right edge.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 布尔类型的查询条件组件
    /// </summary>
    [ToolboxItem(typeof(ToolboxItem))]
    public partial class WhereCtlBoolean : WhereCtlBase, ICanRemWhereControl, IWhereControl
    {
        private void CompareCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnWhereChanged(Value);
        }

        #region  构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public WhereCtlBoolean()
        {
            // Runs this class's designer code after the base constructor has built the combo,
            // hooking SelectedIndexChanged and Load.
            InitializeComponent();

            CompareCb.Items.Add(new KeyText<BooleanCompare>(BooleanCompare.Invalid, ""));
            CompareCb.Items.Add(new KeyText<BooleanCompare>(BooleanCompare.IsTrue, "空"));
            CompareCb.Items.Add(new KeyText<BooleanCompare>(BooleanCompare.IsFalse, "非"));
        }

        #endregion
        #region  设置当然WhereNode节点

        /// <summary>
        /// 节点的属性
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public WhereNodeBoolean WhereAtom
        {
            get
            {
                // A new node is built on each read, so changes to the returned object do not reach
                // the control.
                var node = new WhereNodeBoolean { Bind = BindProperty };

                if (CompareCb.SelectedItem == null)
                    node.Compare = BooleanCompare.Invalid;
                else
                    node.Compare = ((KeyText<BooleanCompare>)CompareCb.SelectedItem).Key;

                return node;
            }
            set
            {
                if (value == null)
                {
                    // Changing the selection fires SelectedIndexChanged, so assigning here can
                    // also raise WhereChanged.
                    CompareCb.SelectedIndex = -1; 
                    return;
                }

                //设置-比较方法 
                foreach (KeyText<BooleanCompare> item in CompareCb.Items)
                    if (item.Key == value.Compare)
                    {
                        // Only a matching key selects an item; with no match the previous
                        // selection stays.
                        CompareCb.SelectedItem = item;
                        break;
                    }
            }
        }
        #endregion

        #region  设置Where节点

        /// <summary>
        /// 节点的属性
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IWhereNode Value
        {
            get
            {
                return WhereAtom;
            }
            set
            {
                // Any other node type, or null, clears the selection.
                if (value is WhereNodeBoolean)
                    WhereAtom = value as WhereNodeBoolean;
                else
                    WhereAtom = null;
            }
        }
        #endregion


        #region  大小改变时
        /// <summary>
        /// 大小改变
        /// </summary>
        protected override void _Resize()
        {
            base._Resize();

            // Example: width 180 with combo Left 88 leaves 180 - 88 - 12 = 80 pixels.
            if (CompareCb != null)
                CompareCb.Width = Width - CompareCb.Left - 12;
        }
        #endregion

        #region  获取记忆的查询节点
        /// <summary>
        /// 有效时返回查询节点，否则返回null
        /// </summary>
        public IWhereNode GetRemWhereNode()
        {
            WhereNodeBoolean node = WhereAtom;

            // Invalid covers both no selection and the blank entry, so neither yields a node.
            if (node.Compare == BooleanCompare.Invalid)
                return null;

            return node;
        }
        #endregion

        void WhereCtlBoolean_Load(object sender, EventArgs e)
        {
            // The base Load handler also calls _Resize, so layout runs twice on load, reaching
            // this override both times.
            if (!DesignMode)
                _Resize();
        }
    }
}
