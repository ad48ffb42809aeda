/*
 * Holds the colours used to paint timetable views for each rule level, plus focus and drag
 * highlight colours. The constructor first applies the red-green default palette and then
 * overrides it from the configuration. As a result, absent entries keep their defaults. SaveColor
 * writes the nine colours as one comma-separated list of ARGB integers, and LoadColor reads them
 * back in the same order. RuleToColor and AdvantageToColor turn a rule level into a background or
 * a foreground colour.
 */
namespace CalnoVia.MINEREX.Model
{
    using TorsaRen.Extend;
    using TorsaRen.Framework.Config;
    using System.Drawing;

    /// <summary>
    /// 视图颜色设置(需与规则颜色设置对替)
    /// </summary>
    public class VcViewColorConfig
    {
        /// <summary>
        /// 配置文件
        /// </summary>
        IConfig Config { get; set; }

        /// <summary>
        /// Static and not readonly, so these are shared by every instance and by both
        /// rule-to-colour methods.
        /// </summary>
        public static Color DefaultBackColor = Color.White;
        public static Color DefaultForeColor = Color.Black;
        /// <summary>
        /// 冲突色
        /// </summary>
        public Color ClashColor { get; set; }
        /// <summary>
        /// 出错色
        /// </summary>
        public Color RuleEstop { get; set; }
        /// <summary>
        /// 不良色
        /// </summary>
        public Color RuleIll { get; set; }
        /// <summary>
        /// 一般色
        /// </summary>
        public Color RuleFine { get; set; }
        /// <summary>
        /// 完美颜色(白色则用默认颜色)
        /// </summary>
        public Color RuleBest { get; set; }
        /// <summary>
        /// 聚焦色
        /// </summary>
        public Color FocusedBackColor { get; set; }
        /// <summary>
        /// 类聚焦色
        /// </summary>
        public Color LikeFocusedBackColor { get; set; }
        /// <summary>
        /// 拖动触发框
        /// </summary>
        public Color DropSourceActs { get; set; }
        /// <summary>
        /// 拖动触发框
        /// </summary>
        public Color DropTargetActs { get; set; }

        public VcViewColorConfig(IConfig config)
        {
            Config = config;
            // Defaults must come first: LoadColor passes each current colour's ARGB as the
            // fallback for its entry.
            LoadDefaultColor_RG();
            LoadColor();
        }

        /// <summary>
        /// Copies the nine colours only; Config stays this instance's own, and value is
        /// dereferenced so it must not be null.
        /// </summary>
        public void SetValue(VcViewColorConfig value)
        {
            this.ClashColor = value.ClashColor;
            this.RuleEstop = value.RuleEstop;
            this.RuleIll = value.RuleIll;
            this.RuleFine = value.RuleFine;
            this.RuleBest = value.RuleBest;
            this.FocusedBackColor = value.FocusedBackColor;
            this.LikeFocusedBackColor = value.LikeFocusedBackColor;
            this.DropSourceActs = value.DropSourceActs;
            this.DropTargetActs = value.DropTargetActs;
        }

        public void LoadDefaultColor_RG()
        {
            ClashColor = Color.FromArgb(255, 192, 0);
            RuleEstop = Color.FromArgb(255, 0, 0);
            RuleIll = Color.FromArgb(255, 128, 128);
            RuleFine = Color.FromArgb(128, 192, 128);
            RuleBest = Color.FromArgb(0, 192, 0);

            FocusedBackColor = Color.FromArgb(128, 128, 128);
            LikeFocusedBackColor = Color.FromArgb(225, 225, 225);
            // Color is a struct, so these copy the current values; changing RuleEstop later leaves
            // DropSourceActs as it was.
            DropSourceActs = RuleEstop;
            DropTargetActs = RuleBest;
        }

        /// <summary>
        /// Same as the red-green palette except the clash, fine and best colours, which move to the
        /// blue side.
        /// </summary>
        public void LoadDefaultColor_RB()
        {
            ClashColor = Color.FromArgb(255, 0, 192);
            RuleEstop = Color.FromArgb(255, 0, 0);
            RuleIll = Color.FromArgb(255, 128, 128);
            RuleFine = Color.FromArgb(128, 128, 192);
            RuleBest = Color.FromArgb(0, 0, 192);

            FocusedBackColor = Color.FromArgb(128,128,128);
            LikeFocusedBackColor = Color.FromArgb(225, 225, 225);
            DropSourceActs = RuleEstop;
            DropTargetActs = RuleBest;
        }

        public void LoadColor()
        {
            // The order of the cuts below must match SaveColor exactly; each piece goes through
            // TryToInt32 with the current colour's ARGB as the fallback.
            string value = Config.ReadString("ColorConfig", "ColorConfig");
            if (!string.IsNullOrEmpty(value))
            {
                this.ClashColor = Color.FromArgb(ExString.SafeCut(ref value, ",").TryToInt32(this.ClashColor.ToArgb()));
                this.RuleEstop = Color.FromArgb(ExString.SafeCut(ref value, ",").TryToInt32(this.RuleEstop.ToArgb()));
                this.RuleIll = Color.FromArgb(ExString.SafeCut(ref value, ",").TryToInt32(this.RuleIll.ToArgb()));
                this.RuleFine = Color.FromArgb(ExString.SafeCut(ref value, ",").TryToInt32(this.RuleFine.ToArgb()));
                this.RuleBest = Color.FromArgb(ExString.SafeCut(ref value, ",").TryToInt32(this.RuleBest.ToArgb()));
                this.FocusedBackColor = Color.FromArgb(ExString.SafeCut(ref value, ",").TryToInt32(this.FocusedBackColor.ToArgb()));
                this.LikeFocusedBackColor = Color.FromArgb(ExString.SafeCut(ref value, ",").TryToInt32(this.LikeFocusedBackColor.ToArgb()));
                this.DropSourceActs = Color.FromArgb(ExString.SafeCut(ref value, ",").TryToInt32(this.DropSourceActs.ToArgb()));
                this.DropTargetActs = Color.FromArgb(ExString.SafeCut(ref value, ",").TryToInt32(this.DropTargetActs.ToArgb()));
            }
        }

        public void SaveColor()
        {
            // ToArgb packs alpha, red, green and blue into one signed int; the default clash
            // colour (255,192,0) with alpha 255 is 0xFFFFC000, saved as -16384.
            string colorConfig = this.ClashColor.ToArgb().ToString();
            colorConfig += "," + this.RuleEstop.ToArgb();
            colorConfig += "," + this.RuleIll.ToArgb();
            colorConfig += "," + this.RuleFine.ToArgb();
            colorConfig += "," + this.RuleBest.ToArgb();
            colorConfig += "," + this.FocusedBackColor.ToArgb();
            colorConfig += "," + this.LikeFocusedBackColor.ToArgb();
            colorConfig += "," + this.DropSourceActs.ToArgb();
            colorConfig += "," + this.DropTargetActs.ToArgb();

            // The colours reach the configuration only through this call; the property setters
            // change the in-memory values alone.
            Config.WriteString("ColorConfig", "ColorConfig", colorConfig);
        }

        public Color RuleToColor(AbsRule rule)
        {
            switch (rule)
            {
                // PreEdit shares the error colour; Common and any unlisted level use the default
                // background rather than a configured colour.
                case AbsRule.PreEdit:
                case AbsRule.Estop: return RuleEstop;
                case AbsRule.Ill: return RuleIll;
                case AbsRule.Common: return DefaultBackColor;
                case AbsRule.Fine: return RuleFine;
                case AbsRule.Best: return RuleBest;
                default: return DefaultBackColor;
            }
        }

        public Color AdvantageToColor(AbsRule rule)
        {
            switch (rule)
            {
                // Mirrors RuleToColor except that Common and unlisted levels get the default
                // foreground colour.
                case AbsRule.PreEdit:
                case AbsRule.Estop: return RuleEstop;
                case AbsRule.Ill: return RuleIll;
                case AbsRule.Common: return DefaultForeColor;
                case AbsRule.Fine: return RuleFine;
                case AbsRule.Best: return RuleBest;
                default: return DefaultForeColor;
            }
        }

        public VcViewColorConfig Clone()
        {
            // Color is a value type, so the copy's colours are independent, while Config is the
            // same reference.
            return this.MemberwiseClone() as VcViewColorConfig;
        }
    }
}
