/*
 * A WinForms user control that pairs a toolbar with child condition controls to build, run and
 * remember query conditions. The Where property collects a WhereList from the child controls
 * through WhereListApply and adds the row limit chosen in MaxResultCountCb; QueryTs_Click passes
 * that list to Query subscribers. Assigning WhereRem fills WhereCb with stored WhereRemItem
 * entries for this control's Key and selects the default one, which raises SelectedIndexChanged so
 * SetValue pushes the stored nodes into the child IWhereControl instances. Save, delete and
 * default actions go back through the same store, and the Load event builds the row-limit choices
 * and the tab order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Framework;
using TorsaRen.Framework.Criterion;
using TorsaRen.Extend.ControlEx;
namespace TorsaRen.Framework.Criterion {
    /// <summary>
    /// 查询条件(WhereList)配置界面
    /// </summary>
    [ToolboxItemAttribute(typeof(System.Drawing.Design.ToolboxItem))]
    [DesignerAttribute("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    [DefaultEvent("Query")]
    public class WhereEdit : UserControl {
        #region ----属性、事件----
        /// <summary>
        /// 查询事件
        /// </summary>
        public event EventHandler<WhereEventArgs> Query;
        /// <summary>
        /// 查询异常事件,为null时提示错误信息
        /// </summary>
        public event EventHandler<QueryExceptionEventArgs> QueryExceptionHandler;
        /// <summary>
        /// 保存前事件,参数为要保存的WhereList
        /// </summary>
        public event EventHandler<WhereEventArgs> BeforeSaveRemWhere;
        /// <summary>
        /// 加载后事件,参数为当前的WhereList，控件不会为null，如无WhereRem参数中的WhereList为空
        /// </summary>
        public event EventHandler<WhereEventArgs> AfterLoadRemWhere;
        /// <summary>
        /// 默认的查询时延时
        /// </summary>
        public static int DefaultQuerySleep = 500;
        /// <summary>
        /// 查询时延时
        /// </summary>
        [Description("查询时延时")]
        public int QuerySleep { get; set; }
        /// <summary>
        /// 默认返回数据行
        /// </summary>
        [Description("默认返回数据行")]
        public int DefaultResults { get; set; }
        /// <summary>
        /// 控制远程查询条件
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(
            System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public IWhereRem WhereRem {
            get { return rem; }
            set {
                // Setting the same store again does nothing, so the combo keeps its current
                // selection and the controls keep their values.
                if (rem != value) {
                    rem = value;
                    InitWhereCb();
                    // The focus request is posted to the message queue, so it runs only after the
                    // selected item's values have been applied. Reading Handle creates the window
                    // handle if it does not exist yet.
                    if (WhereCb.SelectedItem != null) ExWinFm.PostMessage(this.Handle, WHERE_PE_SETDEFAULTFOCUSMESSAGE, IntPtr.Zero, IntPtr.Zero);
                    SetControlEnabled();
                }
            }
        }
        /// <summary>
        /// Backing field of WhereRem; null disables the whole saved-condition toolbar through
        /// SetControlEnabled.
        /// </summary>
        private IWhereRem rem;
        /// <summary>
        /// 当前键
        /// </summary>
        string Key {
            // The key is computed once from ControlRem and cached. Every list, save, delete and
            // set-default call passes it, so stored conditions are scoped to this control.
            get {
                if (string.IsNullOrEmpty(key))
                    key = ControlRem.GetControlHashCode(this);
                return key;
            }
        }
        private string key;
        /// <summary>
        /// 获取或设置Where
        /// </summary>
        public WhereList Where {
            get {
                var list = WhereListApply.GetWhereList(this);
                var mstr = MaxResultCountCb.SelectedItem == null ? null : MaxResultCountCb.SelectedItem.ToString();
                // Items are left-padded to width 8, so the text is trimmed before it is converted.
                // 0 is the fallback passed for text that does not convert, such as the 全部 item.
                list.MaxResults = ExConvert.TryToInt32(ExString.SafeTrim(mstr), 0);
                return list;
            }
        }
        #endregion
        #region ----构造及窗体加载----
        public WhereEdit() {
            // QuerySleep is taken from the static default at construction, so changing
            // DefaultQuerySleep later affects only controls created afterwards.
            QuerySleep = DefaultQuerySleep;
            InitializeComponent();
        }
        /// <summary>
        /// Selecting, labelling and saving need a store. Delete and set-default also need a
        /// selected item, and their click handlers rely on that to find a non-null item.
        /// </summary>
        void SetControlEnabled() {
            WhereCb.Enabled = rem != null;
            WhereLabel.Enabled = WhereCb.Enabled;
            SaveTs.Enabled = WhereCb.Enabled;
            DeleteTs.Enabled = SaveTs.Enabled && WhereCb.SelectedItem != null;
            DefaultTs.Enabled = SaveTs.Enabled && WhereCb.SelectedItem != null;
        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        private void WherePanelUc_Load(object sender, EventArgs e) {
            // On the first Load only, the full height is recorded for collapse and expand, and the
            // tab order is fixed. Later Load events skip this step.
            if (!IsReload) {
                HeightRem = this.Height;
                SetTabIndex();
                IsReload = true;
            }
            DataCountTs.Text = "";
            // The previous index is kept so the user's row-limit choice survives when the items
            // are rebuilt.
            var midx = MaxResultCountCb.SelectedIndex;
            MaxResultCountCb.Items.Clear();
            if (DefaultResults > 0) MaxResultCountCb.Items.Add(ExString.ToUniform_LFill(DefaultResults, 8, ' '));
            else MaxResultCountCb.Items.Add("全部");
            // With DefaultResults 0 the list becomes 全部, 100, 200, 400, 800, 1600, and index 0
            // means all rows. With DefaultResults 100 it becomes 100, 200, 400, 800, 1600, 3200,
            // 全部.
            int midx1 = DefaultResults > 0 ? DefaultResults : 50;
            for (int i = 0; i < 5; i++) {
                midx1 = midx1 * 2;
                MaxResultCountCb.Items.Add(ExString.ToUniform_LFill(midx1, 8, ' '));
            }
            if (DefaultResults > 0) MaxResultCountCb.Items.Add("全部");
            MaxResultCountCb.SelectedIndex = midx == -1 ? 0 : midx;
            SetControlEnabled();
        }
        //默认焦点消息
        const int WHERE_PE_SETDEFAULTFOCUSMESSAGE = 1624;
        protected override void WndProc(ref Message m) {
            // The focus message is consumed here and is not passed to the base procedure.
            if (m.Msg == WHERE_PE_SETDEFAULTFOCUSMESSAGE) {
                SetDefaultFocus();
            } else {
                base.WndProc(ref m);
            }
        }
        void SetDefaultFocus() {
            SortedDictionary<long, WhereCtlString> list = new SortedDictionary<long, WhereCtlString>();
            foreach (System.Windows.Forms.Control cl in this.Controls) {
                if (cl is WhereCtlString)
                    list.Add((long)(cl.Left * Int16.MaxValue + cl.Top), cl as WhereCtlString);
            }
            foreach (var ctl in list.Values) {
                // Only the first control in that order whose Value reports Enabled gets focus. If
                // none qualifies, focus is left unchanged.
                if (ctl.Value.Enabled) {
                    ctl.SetFocus();
                    return;
                }
            }
        }
        void SetTabIndex() {
            SortedDictionary<long, System.Windows.Forms.Control> list = new SortedDictionary<long, System.Windows.Forms.Control>();
            foreach (System.Windows.Forms.Control cl in this.Controls) {
                // Tab order uses the same column-then-row key as SetDefaultFocus, and it covers
                // every child with TabStop set, including the toolbar.
                if (cl.TabStop) list.Add((long)(cl.Left * Int16.MaxValue + cl.Top), cl);
            }
            int tabIndex = 0;
            foreach (var ctl in list.Values) {
                ctl.TabIndex = tabIndex;
                tabIndex++;
            }
        }
        void InitWhereCb() {
            WhereCb.Items.Clear();
            if (rem == null) {
                WhereCb.Items.Clear();
                return;
            }
            var list = rem.ListWhereRemItems(Key);
            if (list != null && list.Count > 0) {
                for (int i = 0; i < list.Count; i++) {
                    // Unnamed entries get a name built from their list index, so every item can be
                    // shown and later looked up by name.
                    if (string.IsNullOrEmpty(list[i].Name)) list[i].Name = "条件" + i;
                }
                WhereCb.Items.AddRange(ExIList.ToArray(list));
                foreach (var item in list) {
                    if (item.IsDefault) {
                        // Selecting the default raises SelectedIndexChanged, which loads that item
                        // into the controls. If no item is marked default, nothing is selected and
                        // the controls are not changed.
                        WhereCb.SelectedItem = item;
                        return;
                    }
                }
            }
        }
        #endregion
        #region   ----按钮事件----
        /// <summary>
        /// 执行查询
        /// </summary>
        public void DoQuery() {
            // DoQuery runs the same path as the toolbar button, with null event arguments.
            QueryTs_Click(this, null);
        }
        /// <summary>
        /// 查询
        /// </summary>
        void QueryTs_Click(object sender, EventArgs e) {
            if (Query != null) {
                WhereEventArgs arg = new WhereEventArgs();
                arg.Value = Where;
                // -1 means no count was reported. A handler sets ResultCount to a value of 0 or
                // more to have it shown in DataCountTs.
                arg.ResultCount = -1;
                // The control is disabled for the duration of the query so it cannot be started
                // again, and the finally block re-enables it on success or failure.
                this.Enabled = false;
                try {
                    var dt1 = DateTime.Now;
                    Query(this, arg);
                    // The UI thread is padded so the query takes at least QuerySleep milliseconds.
                    // For example, a 120 ms query with QuerySleep 500 then sleeps 380 ms.
                    if (QuerySleep > 0) {
                        var ts = DateTime.Now - dt1;
                        if (ts.TotalMilliseconds < QuerySleep)
                            System.Threading.Thread.Sleep(QuerySleep - (int)ts.TotalMilliseconds);
                    }
                    DataCountTs.Text = arg.ResultCount >= 0 ? "数据行:" + arg.ResultCount : "";
                    return;
                } catch (Exception ex) {
                    // When no exception handler is subscribed, the message is shown to the user.
                    // The row count label is not updated on failure.
                    if (QueryExceptionHandler == null)
                        ExUI.ShowErrInfo("查询发生异常:" + ex.Message);
                    else {
                        QueryExceptionEventArgs e1 = new QueryExceptionEventArgs();
                        e1.Value = ex;
                        QueryExceptionHandler(this, e1);
                    }
                } finally {
                    this.Enabled = true;
                }
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        void SaveTs_Click(object sender, EventArgs e) {

            var name = WhereCb.SelectedItem == null ? "" : (WhereCb.SelectedItem as WhereRemItem).Name;
            // The prompt is prefilled with the selected item's name. An empty result or cancel
            // leaves everything unchanged.
            name = InputStringFm.GetInputString("请输入查询条件", name);
            if (!string.IsNullOrEmpty(name)) {
                name = ExString.SafeTrim(name);
                // The lambda matches entries by exact name. A match is updated in place, so saving
                // under an existing name overwrites it instead of adding a second entry.
                var item = TelriRio2.FirstOrDefault(WhereCb.Items, x => (x as WhereRemItem).Name == name) as WhereRemItem;
                if (item == null) item = new WhereRemItem();
                item.Name = name;
                item.Key = Key;
                // The index is stored rather than the row count, so restoring it depends on the
                // item list that Load builds.
                item.MaxResultIdx = MaxResultCountCb.SelectedIndex;
                item.Where = WhereListApply.GetRemWhereList(this);
                if (BeforeSaveRemWhere != null) {
                    WhereEventArgs arg = new WhereEventArgs();
                    // The handler receives the same WhereList instance that is saved, so changes
                    // it makes are stored.
                    arg.Value = item.Where;
                    BeforeSaveRemWhere(this, arg);
                }
                var result = WhereRem.Save(item);
                if (!result.Key) {
                    ExUI.ShowErrInfo("保存失败：" + result.Text);
                } else {
                    if (WhereCb.Items.IndexOf(item) < 0) WhereCb.Items.Add(item);
                    // The handler is detached while the saved item is selected, so SetValue does
                    // not reload the controls from the item that was just written.
                    WhereCb.SelectedIndexChanged -= WhereCb_SelectedIndexChanged;
                    WhereCb.SelectedItem = item;
                    WhereCb.SelectedIndexChanged += WhereCb_SelectedIndexChanged;
                    SetControlEnabled();
                }

            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        void DeleteTs_Click(object sender, EventArgs e) {
            var item = WhereCb.SelectedItem as WhereRemItem;
            // Entries are deleted by key and name, which matches how they were listed and saved.
            WhereRem.Delete(Key, item.Name);
            WhereCb.Items.Remove(item);
            SetControlEnabled();
        }
        /// <summary>
        /// 条件发生改变
        /// </summary>
        void WhereCb_SelectedIndexChanged(object sender, EventArgs e) {
            WhereRemItem wri = WhereCb.SelectedItem == null ? null : WhereCb.SelectedItem as WhereRemItem;
            SetValue(wri);
            SetControlEnabled();
        }
        /// <summary>
        /// 设置默认
        /// </summary>
        void DefaultTs_Click(object sender, EventArgs e) {
            var item = WhereCb.SelectedItem as WhereRemItem;
            // The default is set by key and name in the store. The next time WhereRem is assigned,
            // InitWhereCb selects the item whose IsDefault is set.
            var rtn = WhereRem.SetDefault(Key, item.Name);
            if (rtn.Key) {
                ExUI.ShowInfo("[" + item.Name + "]已成功设置为缺省。");
            } else {
                ExUI.ShowErrInfo("设置缺省失败:" + rtn.Text);
            }

        }

        void SetValue(WhereRemItem values) {
            if (values == null) {
                // Clearing a selection gives listeners an empty WhereList and then sets every
                // condition control to null.
                if (AfterLoadRemWhere != null) {
                    WhereEventArgs arg = new WhereEventArgs();
                    arg.Value = new WhereList();
                    AfterLoadRemWhere(this, arg);
                }
                foreach (System.Windows.Forms.Control cl in this.Controls) {
                    if (cl is IWhereControl)
                        (cl as IWhereControl).Value = null;
                }
            } else {
                // AfterLoadRemWhere sees the stored list before it is applied, so a handler can
                // adjust the nodes first.
                if (AfterLoadRemWhere != null) {
                    WhereEventArgs arg = new WhereEventArgs();
                    arg.Value = values.Where;
                    AfterLoadRemWhere(this, arg);
                }
                // The stored row-limit index is applied only when it fits the current combo items.
                if (values.MaxResultIdx >= 0 && values.MaxResultIdx < MaxResultCountCb.Items.Count)
                    MaxResultCountCb.SelectedIndex = values.MaxResultIdx;
                foreach (System.Windows.Forms.Control cl in this.Controls) {
                    if (cl is IWhereControl) {
                        IWhereControl swc = cl as IWhereControl;
                        IWhereNode node = swc.Value;
                        // The node the control currently reports acts as a template. Its type and
                        // Bind must both match a stored node; otherwise the control is left at
                        // null.
                        if (node != null && !string.IsNullOrEmpty(node.Bind)) {
                            swc.Value = null;
                            foreach (IWhereNode sw in values.Where) {
                                if (node.GetType() == sw.GetType() && node.Bind == sw.Bind) {
                                    swc.Value = sw;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region --隐藏--
        /// <summary>
        /// 折叠展开
        /// </summary>
        private void toolStrip1_DoubleClick(object sender, EventArgs e) {
            // The toolbar alternates between collapsed to its own height and the height recorded
            // at first Load; the designer is left untouched.
            if (!this.DesignMode) {
                if (Height == toolStrip1.Height) {
                    Height = HeightRem;
                } else {
                    this.Height = toolStrip1.Height;
                }
            }
        }
        private System.ComponentModel.IContainer components;

        private ToolStrip toolStrip1;
        private ToolStripLabel WhereLabel;
        private ToolStripComboBox WhereCb;
        private ToolStripLabel toolStripLabel2;
        private ToolStripButton SaveTs;
        private ToolStripButton DeleteTs;
        private ToolStripButton QueryTs;
        private ToolStripButton DefaultTs;
        private ToolStripLabel toolStripLabel1;
        private ToolStripLabel DataCountTs;
        private ToolStripLabel toolStripLabel3;
        private ToolStripComboBox MaxResultCountCb;
        /// <summary>
        /// Set after the first Load so that measuring the height and ordering tabs happen only
        /// once.
        /// </summary>
        private bool IsReload;
        /// <summary>
        /// Full height captured at first Load and restored when the control is expanded.
        /// </summary>
        private int HeightRem;
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 组件设计器生成的代码

        /// <summary>
        /// Builds the toolbar and wires Load, the double-click, the combo change and the four
        /// button handlers. The toolbar is the only child created here; condition controls are
        /// added as further children.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WhereEdit));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.WhereLabel = new System.Windows.Forms.ToolStripLabel();
            this.WhereCb = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.SaveTs = new System.Windows.Forms.ToolStripButton();
            this.DeleteTs = new System.Windows.Forms.ToolStripButton();
            this.DefaultTs = new System.Windows.Forms.ToolStripButton();
            this.MaxResultCountCb = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.QueryTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.DataCountTs = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // toolStrip1
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.Gainsboro;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.WhereLabel,
            this.WhereCb,
            this.toolStripLabel2,
            this.SaveTs,
            this.DeleteTs,
            this.DefaultTs,
            this.MaxResultCountCb,
            this.toolStripLabel1,
            this.QueryTs,
            this.toolStripLabel3,
            this.DataCountTs});
            this.toolStrip1.Location = new System.Drawing.Point(1, 1);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(699, 30);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.DoubleClick += new System.EventHandler(this.toolStrip1_DoubleClick);
            // WhereLabel
            this.WhereLabel.AutoSize = false;
            this.WhereLabel.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.WhereLabel.ForeColor = System.Drawing.Color.Indigo;
            this.WhereLabel.Name = "WhereLabel";
            this.WhereLabel.Size = new System.Drawing.Size(58, 30);
            this.WhereLabel.Text = "查询条件";
            // WhereCb
            this.WhereCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.WhereCb.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.WhereCb.Name = "WhereCb";
            this.WhereCb.Size = new System.Drawing.Size(180, 30);
            this.WhereCb.SelectedIndexChanged += new System.EventHandler(this.WhereCb_SelectedIndexChanged);
            // toolStripLabel2
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(11, 27);
            this.toolStripLabel2.Text = "  ";
            // SaveTs
            this.SaveTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SaveTs.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SaveTs.ForeColor = System.Drawing.Color.Indigo;
            this.SaveTs.Image = ((System.Drawing.Image)(resources.GetObject("SaveTs.Image")));
            this.SaveTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveTs.Name = "SaveTs";
            this.SaveTs.Size = new System.Drawing.Size(39, 27);
            this.SaveTs.Text = "保存";
            this.SaveTs.Click += new System.EventHandler(this.SaveTs_Click);
            // DeleteTs
            this.DeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteTs.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DeleteTs.ForeColor = System.Drawing.Color.Indigo;
            this.DeleteTs.Image = ((System.Drawing.Image)(resources.GetObject("DeleteTs.Image")));
            this.DeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteTs.Name = "DeleteTs";
            this.DeleteTs.Size = new System.Drawing.Size(39, 27);
            this.DeleteTs.Text = "删除";
            this.DeleteTs.Click += new System.EventHandler(this.DeleteTs_Click);
            // DefaultTs
            this.DefaultTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DefaultTs.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.DefaultTs.ForeColor = System.Drawing.Color.Indigo;
            this.DefaultTs.Image = ((System.Drawing.Image)(resources.GetObject("DefaultTs.Image")));
            this.DefaultTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DefaultTs.Name = "DefaultTs";
            this.DefaultTs.Size = new System.Drawing.Size(39, 27);
            this.DefaultTs.Text = "缺省";
            this.DefaultTs.Click += new System.EventHandler(this.DefaultTs_Click);
            // MaxResultCountCb
            this.MaxResultCountCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MaxResultCountCb.Name = "MaxResultCountCb";
            this.MaxResultCountCb.Size = new System.Drawing.Size(75, 30);
            this.MaxResultCountCb.ToolTipText = "返回行数";
            // toolStripLabel1
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(11, 27);
            this.toolStripLabel1.Text = "  ";
            // QueryTs
            this.QueryTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.QueryTs.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.QueryTs.ForeColor = System.Drawing.Color.RoyalBlue;
            this.QueryTs.Image = ((System.Drawing.Image)(resources.GetObject("QueryTs.Image")));
            this.QueryTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.QueryTs.Name = "QueryTs";
            this.QueryTs.Size = new System.Drawing.Size(71, 27);
            this.QueryTs.Text = "查询(F3)";
            this.QueryTs.Click += new System.EventHandler(this.QueryTs_Click);
            // toolStripLabel3
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(11, 27);
            this.toolStripLabel3.Text = "  ";
            // DataCountTs
            this.DataCountTs.ForeColor = System.Drawing.Color.Indigo;
            this.DataCountTs.Name = "DataCountTs";
            this.DataCountTs.Size = new System.Drawing.Size(71, 27);
            this.DataCountTs.Text = "DataCountTs";
            // WherePanelUc
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Name = "WherePanelUc";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(701, 227);
            this.Load += new System.EventHandler(this.WherePanelUc_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
