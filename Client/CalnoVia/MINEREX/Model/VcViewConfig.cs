/*
 * Describes how timetable cells are labelled. VcViewConfig keeps layout flags, the property
 * separator and one VcViewConfigItem per entity kind in a five-slot array, reachable by kind or by
 * entity type. Each item records, per data kind, whether that kind is Invalid, shown by Name or by
 * ShortName, and converts to and from an eight-character digit string. WSServerInfo carries server
 * status and a key/value parameter list whose keys are lowered before comparison.
 */
namespace CalnoVia.MINEREX.Model
{
    using TorsaRen.Extend;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 视图配置
    /// </summary>
    [Serializable]
    public class VcViewConfig
    {
        public bool IsColumnAtSectionsOrder { get; set; }
        private bool _IsSundayToEnd;
        public bool IsSundayToEnd
        {
            get { return true; }
            set { _IsSundayToEnd = value; }
        }
        public bool IsColumnAtProperty { get; set; }
        public ViewTextSplit SplitOfProperty { get; set; }
        public string GetSplitOfPropertyStr(string newLineStr)
        {
            // Callers pass a placeholder naming the separator; the configured one is returned.
            switch (SplitOfProperty)
            {
                case ViewTextSplit.Blank: return " ";
                case ViewTextSplit.Semicolon: return "; ";
                case ViewTextSplit.Comma: return ", ";
                case ViewTextSplit.ShortHorizontal: return "-";
                // Unlisted settings get Environment.NewLine.
                default: return Environment.NewLine;
            }
        }
        public int FontSizeCfg { get; set; }

        public const int FontSizeDef = 10;
        public const int FontSizeMax = 20;

        /// <summary>
        /// Five slots, created on the first write through either indexer; until then both getters
        /// return null.
        /// </summary>
        VcViewConfigItem[] Value = null;
        public VcViewConfigItem this[ViewDataKind idx]
        {
            get
            {
                if (Value == null) return null;
                // The slot is the enum's integer value, so a kind numbered 5 or higher throws
                // IndexOutOfRangeException.
                return Value[(int)idx];
            }
            set
            {
                if (Value == null)
                    Value = new VcViewConfigItem[5];
                Value[(int)idx] = value;
            }
        }

        public VcViewConfigItem this[Type idxType]
        {
            get
            {
                if (Value == null) return null;
                // An exact type or any subclass matches, tested in this order with the first hit
                // winning; an unmatched type reads as null. Slots 0–4 go squad, subject, teacher,
                // classroom, resource, so the enum indexer agrees with this one only where the
                // kinds' integers match those positions.
                if (idxType == typeof(EnVCSquad) || idxType.IsSubclassOf(typeof(EnVCSquad))) return Value[0];
                if (idxType == typeof(EnVCSubject) || idxType.IsSubclassOf(typeof(EnVCSubject))) return Value[1];
                if (idxType == typeof(EnVCTeacher) || idxType.IsSubclassOf(typeof(EnVCTeacher))) return Value[2];
                if (idxType == typeof(EnVCClassroom) || idxType.IsSubclassOf(typeof(EnVCClassroom))) return Value[3];
                if (idxType == typeof(EnVCResource) || idxType.IsSubclassOf(typeof(EnVCResource))) return Value[4];
                return null;
            }
            set
            {
                if (Value == null)
                    Value = new VcViewConfigItem[5];
                // An unmatched type changes nothing beyond creating the array.
                if (idxType == typeof(EnVCSquad) || idxType.IsSubclassOf(typeof(EnVCSquad)))
                {
                    Value[0] = value;
                    return;
                }
                if (idxType == typeof(EnVCSubject) || idxType.IsSubclassOf(typeof(EnVCSubject)))
                {
                    Value[1] = value;
                    return;
                }
                if (idxType == typeof(EnVCTeacher) || idxType.IsSubclassOf(typeof(EnVCTeacher)))
                {
                    Value[2] = value;
                    return;
                }
                if (idxType == typeof(EnVCClassroom) || idxType.IsSubclassOf(typeof(EnVCClassroom)))
                {
                    Value[3] = value;
                    return;
                }
                if (idxType == typeof(EnVCResource) || idxType.IsSubclassOf(typeof(EnVCResource)))
                    Value[4] = value;
            }
        }

        public VcViewConfig Clone()
        {
            // MemberwiseClone copies the flags and settings; the item array is then rebuilt from
            // item clones so edits to the copy's items don't reach this instance, and null slots
            // stay null.
            VcViewConfig re = this.MemberwiseClone() as VcViewConfig;
            if (Value != null)
            {
                re.Value = new VcViewConfigItem[Value.Length];
                for (int i = 0; i < Value.Length; i++)
                    re.Value[i] = Value[i]?.Clone();
            }
            return re;
        }
    }

    /// <summary>
    /// 视图配置
    /// </summary>
    [Serializable]
    public class VcViewConfigItem
    {
        public ViewDataKind ConfigTo { get; set; }

        /// <summary>
        /// Six slots indexed by ViewDataKind, created on the first indexer write; the getter
        /// answers Invalid until then.
        /// </summary>
        ViewPropertyKind[] Value = null;
        public ViewPropertyKind this[ViewDataKind idx]
        {
            get
            {
                if (Value == null) return ViewPropertyKind.Invalid;
                return Value[(int)idx];
            }
            set
            {
                if (Value == null)
                    Value = new ViewPropertyKind[6];
                Value[(int)idx] = value;
            }
        }

        public ViewPropertyKind Squad { get { return this[ViewDataKind.Squad]; } set { this[ViewDataKind.Squad] = value; } }
        public ViewPropertyKind Subject { get { return this[ViewDataKind.Subject]; } set { this[ViewDataKind.Subject] = value; } }
        public ViewPropertyKind Teacher { get { return this[ViewDataKind.Teacher]; } set { this[ViewDataKind.Teacher] = value; } }
        public ViewPropertyKind Classroom { get { return this[ViewDataKind.Classroom]; } set { this[ViewDataKind.Classroom] = value; } }
        public ViewPropertyKind ClassTime { get { return this[ViewDataKind.ClassTime]; } set { this[ViewDataKind.ClassTime] = value; } }
        public ViewPropertyKind Resource { get { return this[ViewDataKind.Resource]; } set { this[ViewDataKind.Resource] = value; } }


        public ViewPropertyKind EstopRemark { get; set; }
        public ViewPropertyKind SelfStudySubject{ get; set; }

        /// <summary>
        /// 显示的文本有几行
        /// </summary>
        public int TextLineCount
        {
            get
            {
                int lineCount = 0;
                // Value must exist here, which the string constructor or an earlier indexer write
                // ensures; after the parameterless constructor alone it is null and this throws.
                for (int i = 0; i < this.Value.Length; i++)
                {
                    // ClassTime never adds a line. Two non-Invalid kinds besides ClassTime give 2,
                    // and none gives 1, so at least one line is reserved.
                    if (this.Value[i] != ViewPropertyKind.Invalid && i != (int)ViewDataKind.ClassTime)
                    {
                        lineCount++;
                    }
                }
                if (lineCount == 0)
                    return 1;
                return lineCount;
            }
        }

        /// <summary>
        /// 获取字符串化
        /// </summary>
        public string ValuesStr
        {
            get
            {
                // Eight characters: positions 0–5 mirror the six slots, 6 is EstopRemark and 7
                // SelfStudySubject. '0' is Invalid, '1' Name and anything else '2', which the
                // string constructor reads back as ShortName, so any kind besides these three
                // comes back as ShortName.
                char[] chs = new char[this.Value.Length + 2];
                for (int i = 0; i < this.Value.Length; i++)
                {
                    if (this.Value[i] == ViewPropertyKind.Invalid)
                        chs[i] = '0';
                    else if (this.Value[i] == ViewPropertyKind.Name)
                        chs[i] = '1';
                    else
                        chs[i] = '2';
                }
                
                // The fixed positions 6 and 7 rely on Value having six slots, which every path
                // that creates it gives.
                if (this.EstopRemark == ViewPropertyKind.Invalid)
                    chs[6] = '0';
                else if (this.EstopRemark == ViewPropertyKind.Name)
                    chs[6] = '1';
                else
                    chs[6] = '2';

                if (this.SelfStudySubject == ViewPropertyKind.Invalid)
                    chs[7] = '0';
                else if (this.SelfStudySubject == ViewPropertyKind.Name)
                    chs[7] = '1';
                else
                    chs[7] = '2';

                return new string(chs);
            }
        }

        
        #region 打印相关
        /// <summary>
        /// Property initializers run for both constructors, so every item starts with this paper
        /// type.
        /// </summary>
        public View.ClientUI.New.Print.ExcelSettingType PagerType { get; set; } = View.ClientUI.New.Print.ExcelSettingType.单A4横向;
        #endregion

        public VcViewConfigItem()
        {
        }

        public VcViewConfigItem(string values)
        {
            // Always allocates the six slots, so TextLineCount and ValuesStr work on items built
            // here.
            this.Value = new ViewPropertyKind[6];
            // Padding with defaults fills a short or empty string. An empty string gives
            // "01000100", so Subject shows a name and position 5 is set.
            values += "01000100";
            // Concatenation treats null as empty, so null behaves like "". A one-character input
            // such as "2" becomes "201000100": slot 0 ShortName, slot 2 Name, slot 5 Invalid,
            // EstopRemark Name, SelfStudySubject Invalid. Any character but '0' or '1' gives
            // ShortName.
            for (int i = 0; i < this.Value.Length; i++)
            {
                char c = values[i];
                Value[i] = c == '1' ? ViewPropertyKind.Name : (c == '0' ? ViewPropertyKind.Invalid : ViewPropertyKind.ShortName);
            }
            // An empty input takes index 7 from the padding.
            // Longer inputs ignore the padding.
            char c6 = values[6];
            EstopRemark = c6 == '1' ? ViewPropertyKind.Name : (c6 == '0' ? ViewPropertyKind.Invalid : ViewPropertyKind.ShortName);
            char c7 = values[7];
            SelfStudySubject = c7 == '1' ? ViewPropertyKind.Name : (c7 == '0' ? ViewPropertyKind.Invalid : ViewPropertyKind.ShortName);

        }

        public VcViewConfigItem Clone()
        {
            // The slot array is copied so the clone's indexer writes don't touch this item; the
            // other members are value types.
            VcViewConfigItem re = this.MemberwiseClone() as VcViewConfigItem;
            if (this.Value != null)
                re.Value = this.Value.Clone() as ViewPropertyKind[];
            return re;
        }
    }

    /// <summary>
    /// Server的服务器的网络信息
    /// </summary>
    public class WSServerInfo
    {
        public string Name { get; set; }
        public string ServiceVersion { get; set; }
        public DateTime ServiceTime { get; set; }
        public bool YouAreOnline { get; set; }
        public int OnlineUserCount { get; set; }
        public int MyMessageCount { get; set; }
        public string SystemMessage { get; set; }

        public TorsaRen.Extend.KeyText<string>[] ParaList { get; set; }
        public string GetParaValue(string key)
        {
            if (ParaList == null || ParaList.Length == 0) return null;
            // Both sides pass through SafeToLower before comparing and the first match wins; null
            // comes back for a missing key and for a null or empty list.
            key = key.SafeToLower();
            foreach (TorsaRen.Extend.KeyText<string> item in ParaList)
                if (item.Key.SafeToLower() == key)
                    return item.Text;
            return null;
        }

        public void SetParaValue(string key, string value)
        {
            // The key is stored lowered, so later lookups match whatever case callers use.
            key = key.SafeToLower();
            if (ParaList == null)
            {
                ParaList = new TorsaRen.Extend.KeyText<string>[] { new TorsaRen.Extend.KeyText<string>(key, value) };
                return;
            }

            // Assigning through the foreach variable compiles only because KeyText<string> is a
            // reference type, so the update lands in the array's own element.
            foreach (TorsaRen.Extend.KeyText<string> item in ParaList)
                if (item.Key.SafeToLower() == key)
                {
                    item.Text = value;
                    return;
                }
            // Arrays are fixed-size, so a new key rebuilds ParaList as an array one element
            // longer.
            List<TorsaRen.Extend.KeyText<string>> list = new List<TorsaRen.Extend.KeyText<string>>(ParaList);
            list.Add(new TorsaRen.Extend.KeyText<string>(key, value));
            ParaList = list.ToArray();
        }
    }
}
