/*
 * Presents a date condition as one row of controls: an operator list (CompareCb), a preset-period
 * list, two date pickers with inclusive check boxes, and back/forward buttons that shift the
 * range. The controls hold all state, and the WhereAtom property reads a WhereNodeDate from them
 * or writes one into them. Changing the operator enables only the inputs it uses. Every operator
 * change, preset change, date edit or check box toggle raises OnWhereChanged with the current
 * Value, so listeners see the condition after each edit.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Data.SqlClient; 
using System.ComponentModel;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;

namespace TorsaRen.Framework.Criterion
{ 
    [ToolboxItem(typeof(System.Drawing.Design.ToolboxItem))]
    public partial class WhereCtlDate : WhereCtlBase, ICanRemWhereControl
    {
 
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public WhereNodeDate WhereAtom {
            get
            {
                // Dates are cut to their date part, so any time of day on the pickers is dropped.
                // CompareValue always mirrors the low picker, which is the one Equal and UnEqual
                // use.
                WhereNodeDate d = new WhereNodeDate{Bind=this.BindProperty};
                if (CompareCb.SelectedItem == null)
                    d.Compare = DateCompare.Invalid;
                else
                    d.Compare = ((KeyText<DateCompare>)CompareCb.SelectedItem).Key;
                // The preset is the combo's raw index cast to the enum, so its order must match
                // the enum's members.
                d.CompareByNow = (DateCompareByNow)CompareByNowCb.SelectedIndex;
                d.CompareValueLow = LowDtp.Value.Date;
                d.CompareValueTop = TopDtp.Value.Date;
                d.CompareValue = LowDtp.Value.Date;
                d.IncludeLow  = LowCb.Checked;
                d.IncludeTop = TopCb.Checked;
                return d;
            }
            set
            {
                // A null node resets the operator to no selection and the preset to its first
                // entry, then refreshes which inputs are enabled.
                if (value == null)
                {
                    CompareCb.SelectedIndex = -1;
                    CompareByNowCb.SelectedIndex = 0;
                    CompareCb_SelectedIndexChanged(null, null);
                    return;
                }
                // If no operator item carries value.Compare, the current operator selection is
                // kept unchanged.
                foreach (KeyText<DateCompare> k in CompareCb.Items)
                    if (k.Key == value.Compare)
                    {
                        CompareCb.SelectedItem = k;
                        break;
                    }
                // 0 to 10 covers the eleven preset entries; any other value leaves the preset
                // selection as it is.
                if ((int)value.CompareByNow >= 0 && (int)value.CompareByNow <= 10)
                    CompareByNowCb.SelectedIndex = (int)value.CompareByNow;
                // Equal and UnEqual keep their single date in CompareValue, so it is copied into
                // CompareValueLow on the node passed in, which then fills the low picker.
                if (value.Compare == DateCompare.Equal || value.Compare == DateCompare.UnEqual)
                    value.CompareValueLow = value.CompareValue;
                ExDateTime.SetDateTimePickerValue(LowDtp, value.CompareValueLow.Date);
                ExDateTime.SetDateTimePickerValue(TopDtp, value.CompareValueTop.Date);
                LowCb.Checked = value.IncludeLow;
                TopCb.Checked = value.IncludeTop;
                // Called directly so the enabled state and the change notification follow the
                // loaded node, even when the selected index did not change and raised no event.
                this.CompareCb_SelectedIndexChanged(null, null);
            }
        }




        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IWhereNode Value
        {
            get
            {
                return WhereAtom;
            }
            set
            { 
                // Any value that is not a WhereNodeDate, null included, resets the control the
                // same way as a null node.
                if (value is WhereNodeDate)
                    WhereAtom = value as WhereNodeDate;
                else
                    WhereAtom = null;
            }
        }

        public WhereCtlDate()
        {
            this.InitializeComponent();
            // Item order sets the operator list's display order; Invalid is added first with empty
            // text and stands for "no condition".
            this.CompareCb.Items.Add(new KeyText<DateCompare>(DateCompare.Invalid, ""));
            this.CompareCb.Items.Add(new KeyText<DateCompare>(DateCompare.CompareByNow, "当前比较"));
            this.CompareCb.Items.Add(new KeyText<DateCompare>(DateCompare.Equal, "等于(=)"));
            this.CompareCb.Items.Add(new KeyText<DateCompare>(DateCompare.StartsWith, "不小于(>=)"));
            this.CompareCb.Items.Add(new KeyText<DateCompare>(DateCompare.Contains, "区间范围"));
            this.CompareCb.Items.Add(new KeyText<DateCompare>(DateCompare.EndsWith, "不大于(<=)"));
            this.CompareCb.Items.Add(new KeyText<DateCompare>(DateCompare.UnEqual, "!="));
            this.CompareByNowCb.SelectedIndex = 0;
            // Nothing is selected yet, so this disables every date input for the Invalid case.
            this.CompareCb_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Changing SelectedIndex raises SelectedIndexChanged, so the handlers update the enabled
        /// state and notify listeners. No handler runs for a list whose index is already at the
        /// target.
        /// </summary>
        public override void Clear()
        {
            this.CompareCb.SelectedIndex = -1;
            this.CompareByNowCb.SelectedIndex = 0;
        }

        void WhereDate_Load(object sender, EventArgs e)
        {
            // Outside the designer, the default range is the whole current month with both ends
            // inclusive. Each assignment raises ValueChanged and therefore a notification.
            if (!this.DesignMode)
            {
                this._Resize();
                this.LowCb.Checked = true;
                this.TopCb.Checked = true;
                this.LowDtp.Value = ExDateTime.getFirstDateOfMonth(DateTime.Now);
                this.TopDtp.Value = ExDateTime.getLastDateOfMonth(DateTime.Now);
            }
        }

        protected override void _Resize()
        {
            base._Resize();
            // Returns early while the child controls have not been created yet, for example if the
            // base calls this before InitializeComponent has run.
            if (LowCb == null)
                return;
            // Each control is centred vertically in the row height.
            this.LowCb.Top = (this.Height - this.LowCb.Height) / 2;
            this.TopCb.Top = this.LowCb.Top;
            this.LowDtp.Top = (this.Height - this.LowDtp.Height) / 2;
            this.TopDtp.Top = this.LowDtp.Top;
            this.PreviousBtn.Top = this.LowDtp.Top;
            this.NextBtn.Top = this.LowDtp.Top;
            this.PreviousBtn.Height = this.LowDtp.Height;
            this.NextBtn.Height = this.LowDtp.Height;
            this.LowCb.Width = 15;
            this.TopCb.Width = 15;
            this.LowDtp.Width = 112;
            this.TopDtp.Width = 112;
            this.PreviousBtn.Width = 30;
            this.NextBtn.Width = 30;
            // Places the controls left to right after the preset list, with fixed widths and
            // 5-pixel gaps (15 after the preset list). This overrides the designer positions.
            this.CompareByNowCb.Width = this.CompareCb.Width;
            this.PreviousBtn.Left = this.CompareByNowCb.Left + this.CompareByNowCb.Width + 15;
            this.LowDtp.Left = this.PreviousBtn.Left + this.PreviousBtn.Width + 5;
            this.LowCb.Left = this.LowDtp.Left + this.LowDtp.Width + 5;
            this.label2.Left = this.LowCb.Left + this.LowCb.Width + 5;
            this.TopDtp.Left = this.label2.Left + this.label2.Width + 5;
            this.TopCb.Left = this.TopDtp.Left + this.TopDtp.Width + 5;
            this.NextBtn.Left = this.TopCb.Left + this.TopCb.Width + 5;
        }

        /// <summary>
        /// Returns null when no operator is chosen, so an empty condition is not kept.
        /// </summary>
        public IWhereNode GetRemWhereNode()
        {
            WhereNodeDate d = this.WhereAtom;
            if (d.Compare == DateCompare.Invalid)
                return null;
            return d;
        }

        void CompareCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                KeyText<DateCompare> kt = this.CompareCb.SelectedItem as KeyText<DateCompare>;
                DateCompare d = kt == null ? DateCompare.Invalid : kt.Key;
                // The preset list is only usable for the CompareByNow operator.
                this.CompareByNowCb.Enabled = d == DateCompare.CompareByNow;
                switch (d)
                {
                    case DateCompare.CompareByNow:
                    case DateCompare.Invalid:
                        this.LowDtp.Enabled = false;
                        this.TopDtp.Enabled = false;
                        this.LowCb.Enabled = false;
                        this.TopCb.Enabled = false;
                        this.PreviousBtn.Enabled = false;
                        this.NextBtn.Enabled = false;
                        // For CompareByNow the pickers are filled from the selected preset. That
                        // handler sends its own notification before the one at the end of this
                        // method.
                        if (d == DateCompare.CompareByNow)
                            this.CompareByNowCb_SelectedIndexChanged(null, null);
                        break;
                    // StartsWith uses only the low bound and EndsWith only the high bound. Each
                    // bound comes with its inclusive check box.
                    case DateCompare.StartsWith:
                        this.LowDtp.Enabled = true;
                        this.TopDtp.Enabled = false;
                        this.LowCb.Enabled = true;
                        this.TopCb.Enabled = false;
                        this.PreviousBtn.Enabled = false;
                        this.NextBtn.Enabled = false;
                        break;
                    case DateCompare.EndsWith:
                        this.LowDtp.Enabled = false;
                        this.TopDtp.Enabled = true;
                        this.LowCb.Enabled = false;
                        this.TopCb.Enabled = true;
                        this.PreviousBtn.Enabled = false;
                        this.NextBtn.Enabled = false;
                        break;
                    // Only the range operator enables the back and forward buttons, which move
                    // both bounds together.
                    case DateCompare.Contains:
                        this.LowDtp.Enabled = true;
                        this.TopDtp.Enabled = true;
                        this.LowCb.Enabled = true;
                        this.TopCb.Enabled = true;
                        this.PreviousBtn.Enabled = true;
                        this.NextBtn.Enabled = true;
                        break;
                    // Equal and UnEqual use just the low picker; the inclusive boxes have no
                    // meaning for a single value.
                    case DateCompare.Equal:
                        this.LowDtp.Enabled = true;
                        this.TopDtp.Enabled = false;
                        this.LowCb.Enabled = false;
                        this.TopCb.Enabled = false;
                        this.PreviousBtn.Enabled = false;
                        this.NextBtn.Enabled = false;
                        break;
                    case DateCompare.UnEqual:
                        LowDtp.Enabled = true;
                        TopDtp.Enabled = false;
                        LowCb.Enabled = false;
                        TopCb.Enabled = false;
                        PreviousBtn.Enabled = false;
                        NextBtn.Enabled = false; 
                        break;
                }
                this.OnWhereChanged(this.Value);
            }
        }

        void CompareByNowCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                // Indexes 0 to 7 set both pickers to a calendar period. The three "..." entries (8
                // to 10) and no selection (-1) leave the pickers unchanged. Each picker assignment
                // also raises ValueChanged and its own notification.
                switch (CompareByNowCb.SelectedIndex)
                {
                    case 0://今天
                        this.LowDtp.Value = DateTime.Now.Date;
                        this.TopDtp.Value = DateTime.Now.Date;
                        break;
                    case 1://昨天
                        this.LowDtp.Value = DateTime.Now.Date.AddDays(-1);
                        this.TopDtp.Value = DateTime.Now.Date.AddDays(-1);
                        break;
                    case 2://本周
                        this.LowDtp.Value = ExDateTime.getFirstDateOfWeek(DateTime.Now);
                        this.TopDtp.Value = ExDateTime.getLastDateOfWeek(DateTime.Now);
                        break;
                    case 3://上周
                        // Seven days back from now lands in the previous week, whose first and
                        // last dates then bound the range.
                        this.LowDtp.Value = ExDateTime.getFirstDateOfWeek(DateTime.Now.AddDays(-7));
                        this.TopDtp.Value = ExDateTime.getLastDateOfWeek(DateTime.Now.AddDays(-7));
                        break;
                    case 4://本月
                        this.LowDtp.Value = ExDateTime.getFirstDateOfMonth(DateTime.Now);
                        this.TopDtp.Value = ExDateTime.getLastDateOfMonth(DateTime.Now);
                        break;
                    case 5://上月
                        this.LowDtp.Value = ExDateTime.getFirstDateOfMonth(DateTime.Now.AddMonths(-1));
                        this.TopDtp.Value = ExDateTime.getLastDateOfMonth(DateTime.Now.AddMonths(-1));
                        break;
                    case 6://本年
                        this.LowDtp.Value = ExDateTime.getFirstDateOfYear(DateTime.Now);
                        this.TopDtp.Value = ExDateTime.getLastDateOfYear(DateTime.Now);
                        break;
                    case 7://去年
                        this.LowDtp.Value = ExDateTime.getFirstDateOfYear(DateTime.Now.AddYears(-1));
                        this.TopDtp.Value = ExDateTime.getLastDateOfYear(DateTime.Now.AddYears(-1));
                        break;
                }
                this.OnWhereChanged(this.Value);
            }
        }

        /// <summary>
        /// Shared by both pickers and both inclusive check boxes, so any bound or inclusivity
        /// change notifies listeners.
        /// </summary>
        void LowDtp_ValueChanged(object sender, EventArgs e)
        {
            this.OnWhereChanged(this.Value);
        }

        /// <summary>
        /// Moves the range back by its own length. Ranges of whole months move by months, and other
        /// ranges move by days.
        /// </summary>
        void PreviousBtn_Click(object sender, EventArgs e)
        {
            DateTime lowDate = this.LowDtp.Value.Date;
            DateTime topDate = this.TopDtp.Value.Date;
            // A reversed range has no length to step by, so nothing happens.
            if (lowDate > topDate)//低位日期不应大于高位日期
                return;
            if (lowDate < new DateTime(1900,1,1))//不能小于1900年1月1日
                return;
            // A range that starts on a month's first day and ends on a month's last day counts as
            // whole months.
            if (lowDate == ExDateTime.getFirstDateOfMonth(lowDate) && topDate == ExDateTime.getLastDateOfMonth(topDate))
            {
                // m counts the months in the range, inclusive. Example: low in month 3 and top in
                // month 5 of the same year gives m = 5 − 3 + 1 = 3, so the new range runs from
                // month 12 of the previous year to month 2.
                int m = (topDate.Year * 12 + topDate.Month) - (lowDate.Year * 12 + lowDate.Month) + 1;
                if (m > 12)//如果间距大于1年，则不做动作
                    return;
                this.LowDtp.Value = lowDate.AddMonths(-m);
                // Snapping to the month's end is needed because AddMonths keeps the day number.
                // Stepping a 30-day month's last day into a 31-day month would otherwise stop on
                // the 30th.
                this.TopDtp.Value = ExDateTime.getLastDateOfMonth(topDate.AddMonths(-m));
            }
            else if (lowDate == ExDateTime.getFirstDateOfYear(lowDate) && topDate == ExDateTime.getLastDateOfYear(topDate))
            {
                int y = topDate.Year - lowDate.Year + 1;
                if (y > 100)   //如果间距大于100年，则不做动作
                    return;
                this.LowDtp.Value = lowDate.AddYears(-y);
                this.TopDtp.Value = ExDateTime.getLastDateOfYear(topDate.AddYears(-y));
            }
            else
            {
                // d is the inclusive day count. Example: a range from day 1 to day 7 gives d = 7,
                // so both bounds move back one week.
                int d = (topDate - lowDate).Days + 1;
                if (d <= 1000)  //如果间距大于1000天，则不做动作
                {
                    this.LowDtp.Value = lowDate.AddDays(-d);
                    this.TopDtp.Value = topDate.AddDays(-d);
                }
            }
        }

        /// <summary>
        /// Mirrors the back button, moving the range forward by its own length with the same month,
        /// year and day rules.
        /// </summary>
        void NextBtn_Click(object sender, EventArgs e)
        {
            DateTime lowDate = this.LowDtp.Value.Date;
            DateTime topDate = this.TopDtp.Value.Date;
            if (lowDate > topDate)//低位日期不应大于高位日期
                return;
            // Stops before stepping past the high limit; the back button uses a 1900 limit on the
            // low bound instead.
            if (topDate > new DateTime(9900,1,1))//不能大于9900年1月1日
                return;
            if (lowDate == ExDateTime.getFirstDateOfMonth(lowDate) && topDate == ExDateTime.getLastDateOfMonth(topDate))
            {
                // Same inclusive month count as the back button. Example: months 1 to 12 give m =
                // 12, so the range moves to the whole next year.
                int m = (topDate.Year * 12 + topDate.Month) - (lowDate.Year * 12 + lowDate.Month) + 1;
                if (m > 12)//如果间距大于1年，则不做动作
                    return;
                this.LowDtp.Value = lowDate.AddMonths(m);
                this.TopDtp.Value = ExDateTime.getLastDateOfMonth(topDate.AddMonths(m));
            }
            else if (lowDate == ExDateTime.getFirstDateOfYear(lowDate) && topDate == ExDateTime.getLastDateOfYear(topDate))
            {
                int y = topDate.Year - lowDate.Year + 1;
                if (y > 100)   //如果间距大于100年，则不做动作
                    return;
                this.LowDtp.Value = lowDate.AddYears(y);
                this.TopDtp.Value = ExDateTime.getLastDateOfYear(topDate.AddYears(y));
            }
            else
            {
                // Example: a single day (low equals top) gives d = 1, so both bounds advance by
                // one day.
                int d = (topDate - lowDate).Days + 1;
                if (d <= 1000)  //如果间距大于1000天，则不做动作
                {
                    this.LowDtp.Value = lowDate.AddDays(d);
                    this.TopDtp.Value = topDate.AddDays(d);
                }
            }
        
        }

    }

}
