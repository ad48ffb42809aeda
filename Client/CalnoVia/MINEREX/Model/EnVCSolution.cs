/*
 * Maps table TVCSolution, the root record of a timetable solution. It holds school and location
 * names, working-day count, cycle mode, style, encoded day and section settings, holiday count,
 * and creation, open and save times. The solution acts as its own solution: SolutionId reads and
 * writes AutoId, and its IViewEntity value is the object itself, so code written for any
 * ISlnEntity can handle it like its child rows. Several JSON-ignored properties exist only for
 * display, turning enums and the creation time into text. IsSelect and ReSequence hold UI state
 * and are neither mapped nor serialized.
 */
using System;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using Newtonsoft.Json;
using TorsaRen;
using System.Xml.Serialization;
using System.Drawing;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 数据库基本实体
    /// </summary>
    [Serializable, OrmEntity(TableName = "TVCSolution", FieldDefaultPrefix = "F")]
    public class EnVCSolution : IRootEntity, ISlnEntity, IViewEntity, IReSequenceEntity
    {
        #region 辅助属性

        /// <summary>
        /// UI界面层是否被选中标记
        /// </summary>
        [JsonIgnore]
        public bool IsSelect { get; set; }

        #endregion

        #region 基础属性

        /// <summary>
        /// ID
        /// </summary>
        [OrmPK, JsonProperty("FAutoId"), GridBindColumn(Title = "方案ID")]
        public Int64 AutoId { get; set; }

        /// <summary>
        /// 方案状态
        /// </summary>
        [OrmValue, JsonProperty("FSolutionState")]
        public SolutionState SolutionState { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue(Title = "方案名称", Index = true,Width=200,Size=50), JsonProperty("FName"), GridBindColumn(Title = "方案名称")]
        public string Name {get;set;}
        /// <summary>
        /// 学校名称
        /// </summary>
        [OrmValue(Title = "学校名称", Width = 200, Size = 50), JsonProperty("FSchoolName")]
        public string SchoolName { get; set; }
        /// <summary>
        /// 学校简称
        /// </summary>
        [OrmValue(Title = "学校简称", Width = 200,Size=50), JsonProperty("FSchoolJian")]
        public string SchoolJian { get; set; }
        /// <summary>
        /// 省
        /// </summary>
        [OrmValue(Title = "省", Width = 50, Size = 50), JsonProperty("FProvince")]
        public string Province { get; set; }
        /// <summary>
        /// 市
        /// </summary>
        [OrmValue(Title = "市", Width = 50, Size = 50), JsonProperty("FCity")]
        public string City { get; set; }
        /// <summary>
        /// 区
        /// </summary>
        [OrmValue(Title = "区", Width = 50, Size = 50), JsonProperty("FArea")]
        public string Area { get; set; }
        /// <summary>
        /// 工作日数
        /// </summary>
        [OrmValue(Title = "工作日数"), JsonProperty("FActiveDays")]
        public int ActiveDays { get; set; }
        /// <summary>
        /// 排序号
        /// </summary>
        [OrmValue(Title = "排序号", Size = 40), JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// This grid caption is constant, like TheTypeText on the meeting and resource entities.
        /// </summary>
        [GridBindColumn(Title = "类型"), JsonIgnore]
        public string TheTypeText
        {
            get
            {
                return "课表方案";
            }
        }
        /// <summary>
        /// 循环方式
        /// </summary>  
        [OrmValue(InterdictNull = true), JsonProperty("FRecycleMode")]
        public TimeRecycleMode RecycleMode { get; set; }

        /// <summary>
        /// 样式类别（“0”年级，“1”班级）
        /// </summary>
        [OrmValue(Title = "样式"), JsonProperty("FStyle")]
        public int Style { get; set; }

        /// <summary>
        /// 工作日
        /// </summary>
        [OrmValue(Title = "工作日"), JsonProperty("FActiveDayArrRv")]
        public string ActiveDayArrRv { get; set; }

        /// <summary>
        /// 课节
        /// </summary>
        [OrmValue(Title = "课节"), JsonProperty("FSectionSizeArrRv")]
        public string SectionSizeArrRv { get; set; }

        /// <summary>
        /// 特殊要求修改
        /// </summary>
        [OrmValue(Title = "特殊要求修改"),JsonProperty("FSpecialModify"),JsonConverter(typeof(BoolConvert))]
        public bool SpecialModify { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [OrmValue(Title = "创建时间"), JsonProperty("FTimeOfCreate")]
        public DateTime TimeOfCreate { get; set; }

        /// <summary>
        /// 最后打开时间
        /// </summary>
        [OrmValue, JsonProperty("FTimeOfLastOpen")]
        public DateTime TimeOfLastOpen { get; set; }
        
        /// <summary>
        /// 最后保存时间
        /// </summary>
        [OrmValue, JsonProperty("FTimeOfLastSave")]
        public DateTime TimeOfLastSave { get; set; }
        
        /// <summary>
        /// OrmValue stores this flag, but JsonIgnore keeps it out of JSON, so it stays local when
        /// the entity is exchanged as JSON.
        /// </summary>
        [OrmValue(Title = "是否脱离服务器同步数据"), JsonIgnore]
        public bool IsOutSync { get; set; }

        #region 忽略的属性
        /// <summary>
        /// GetDescription turns the enum value into its description text for the grid, and the text
        /// is recomputed on every read.
        /// </summary>
        [GridBindColumn(Title = "状态"), JsonIgnore]
        public string SolutionStateTxt { get { return this.SolutionState.GetDescription(); } }

        [GridBindColumn(Title = "循环方式"), JsonIgnore]
        public string RecycleModeTxt { get { return this.RecycleMode.GetDescription(); } }

        /// <summary>
        /// This property is an alias for AutoId, because a solution's own id is its solution id.
        /// Setting it changes the primary key. It has no OrmValue, so the value is stored only
        /// once.
        /// </summary>
        [JsonIgnore]
        public long SolutionId
        {
            get
            {
                return this.AutoId;
            }
            set
            {
                this.AutoId = value;

            }
        }

        /// <summary>
        /// Returns null on every read and has no setter, so a solution never reports an outside app
        /// id.
        /// </summary>
        [JsonIgnore]
        public string OutAppId
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// This explicit implementation can be reached only through an IViewEntity reference, and
        /// it returns this same object.
        /// </summary>
        [JsonIgnore]    
        ISlnEntity IViewEntity.Value
        {
            get
            {
                return this;
            }
        }
        #endregion
        /// <summary>
        /// TIMESTAMP
        /// </summary>
        [OrmValue, JsonProperty("FcTime")]
        public Int64 cTime { get; set; }

        /// <summary>
        /// TIMESTAMP
        /// </summary>
        [OrmValue, JsonProperty("FmTime")]
        public Int64 mTime { get; set; }
        #endregion

        #region 附加属性
        /// <summary>
        /// HH uses a 24-hour clock, so 2 pm prints as 14:00:00 after the date part.
        /// </summary>
        [JsonIgnore]
        public string CreateTimeStr { get { return TimeOfCreate.ToString("yyyy-MM-dd HH:mm:ss"); } }

        /// <summary>
        /// With no OrmValue and JsonIgnore, this sort index lives only in memory.
        /// </summary>
        [JsonIgnore]
        public int ReSequence { get; set; }

        /// <summary>
        /// 假期数
        /// </summary>
        [OrmValue(Title = "假期数"), JsonProperty("FHolidays")]
        public int Holidays { get; set; }
        #endregion

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public EnVCSolution Clone()
        {
            // The shallow copy keeps the source's IsSelect and ReSequence values. Every field is a
            // value type, enum, DateTime or string, so nothing mutable is shared.
            EnVCSolution value = MemberwiseClone() as EnVCSolution;
            return value;
        }

        public override string ToString()
        {
            // Uses the same N0 label format as EnVCResource: grouped id, a space, then the name.
            return AutoId.ToString("N0") + " " + Name;
        }
    }
}
