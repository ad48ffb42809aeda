using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    /// <summary>
    /// 方案配置：界面、打印、导出、发布的视图配置
    /// Each view config is kept in the solution config buffer under its own key: StringValue
    /// holds the ValuesStr of its five items (squad, subject, teacher, classroom, resource)
    /// joined by ',', and Int32Value packs the font size, the text split and the three switches.
    /// Every get returns a new instance, so a change is kept only when it is assigned back.
    /// </summary>
    public class SolutionCfgMngImpl
    {
        private const string UICfgKey = "UICfg";
        private const string PrintCfgKey = "PrintCfg";
        private const string ExportCfgKey = "ExportCfg";
        private const string PublishCfgKey = "PublishCfg";
        private const string AllLikeUICfgKey = "AllLikeUICfg";

        private const int SplitShift = 8;
        private const int ColumnAtSectionsOrderBit = 0x10000;
        private const int SundayToEndBit = 0x20000;
        private const int ColumnAtPropertyBit = 0x40000;

        /// <summary>
        /// Items used when nothing is stored: a squad shows subject and teacher, a subject shows
        /// squad and teacher, a teacher shows squad and subject, a classroom shows squad, subject
        /// and teacher, and a resource shows squad and subject.
        /// </summary>
        private static readonly string[] DefaultItems = new string[] { "01100000", "10100000", "11000000", "11100000", "11000000" };

        public SolutionCfgMngImpl(ISolutionCfgRW cfgBuf)
        {
            this.CfgBuf = cfgBuf;
        }

        private ISolutionCfgRW CfgBuf { get; set; }

        /// <summary>
        /// 打印、导出、发布都使用界面配置
        /// </summary>
        public bool AllLikeUICfg
        {
            get
            {
                EnVCSolutionCfg cfg = this.CfgBuf[AllLikeUICfgKey];
                return cfg != null && cfg.BooleanValue;
            }
            set { this.CfgBuf[AllLikeUICfgKey] = new EnVCSolutionCfg { BooleanValue = value }; }
        }

        /// <summary>
        /// 界面配置
        /// </summary>
        public VcViewConfig UICfg
        {
            get { return this.GetCfg(UICfgKey); }
            set { this.SetCfg(UICfgKey, value); }
        }

        /// <summary>
        /// 打印配置
        /// </summary>
        public VcViewConfig PrintCfg
        {
            get { return this.AllLikeUICfg ? this.UICfg : this.GetCfg(PrintCfgKey); }
            set { this.SetCfg(PrintCfgKey, value); }
        }

        /// <summary>
        /// 导出配置
        /// </summary>
        public VcViewConfig ExportCfg
        {
            get { return this.AllLikeUICfg ? this.UICfg : this.GetCfg(ExportCfgKey); }
            set { this.SetCfg(ExportCfgKey, value); }
        }

        /// <summary>
        /// 发布配置
        /// </summary>
        public VcViewConfig PublishCfg
        {
            get { return this.AllLikeUICfg ? this.UICfg : this.GetCfg(PublishCfgKey); }
        }

        private VcViewConfig GetCfg(string key)
        {
            EnVCSolutionCfg cfg = this.CfgBuf[key];
            string[] items = (cfg == null || string.IsNullOrEmpty(cfg.StringValue)) ? DefaultItems : cfg.StringValue.Split(',');
            int flags = (cfg == null) ? VcViewConfig.FontSizeDef | ((int)ViewTextSplit.NewLine << SplitShift) : cfg.Int32Value;
            VcViewConfig value = new VcViewConfig
            {
                FontSizeCfg = flags & 0xFF,
                SplitOfProperty = (ViewTextSplit)((flags >> SplitShift) & 0xFF),
                IsColumnAtSectionsOrder = (flags & ColumnAtSectionsOrderBit) != 0,
                IsSundayToEnd = (flags & SundayToEndBit) != 0,
                IsColumnAtProperty = (flags & ColumnAtPropertyBit) != 0
            };
            for (int i = 0; i < DefaultItems.Length; i++)
                value[(ViewDataKind)i] = new VcViewConfigItem(i < items.Length ? items[i] : DefaultItems[i]) { ConfigTo = (ViewDataKind)i };
            return value;
        }

        private void SetCfg(string key, VcViewConfig value)
        {
            string[] items = new string[DefaultItems.Length];
            for (int i = 0; i < items.Length; i++)
                items[i] = (value[(ViewDataKind)i] == null) ? DefaultItems[i] : value[(ViewDataKind)i].ValuesStr;
            this.CfgBuf[key] = new EnVCSolutionCfg
            {
                StringValue = string.Join(",", items),
                Int32Value = (value.FontSizeCfg & 0xFF) | ((int)value.SplitOfProperty << SplitShift)
                    | (value.IsColumnAtSectionsOrder ? ColumnAtSectionsOrderBit : 0)
                    | (value.IsSundayToEnd ? SundayToEndBit : 0)
                    | (value.IsColumnAtProperty ? ColumnAtPropertyBit : 0)
            };
        }
    }
}
