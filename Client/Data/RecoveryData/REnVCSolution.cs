/*
 * Maps table TVCSolution to a solution entity used by grids and JSON. Stored fields carry
 * F-prefixed JSON keys, and read-only text properties expose enum descriptions and a fixed type
 * label as grid columns. SolutionId is another name for AutoId, and the explicit IViewEntity.Value
 * returns the object itself, so the entity serves as its own view.
 */
using Newtonsoft.Json;
using TorsaRen.Extend;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
using System;
using CalnoVia.MINEREX.Model;
namespace Data.RecoveryData
{
	/// <summary>
	/// 方案
	/// </summary>
	[Serializable]
	[OrmEntity(TableName = "TVCSolution", FieldDefaultPrefix = "F")]
	public class REnVCSolution : IRootEntity, ISlnEntity,IViewEntity
	{
         /// <summary>
        ///排序号
        /// </summary>
        [GridBindColumn(Title = "方案ID")]
		[OrmValue]
        [JsonProperty("FAutoId")]
		public Int64 AutoId {get;set;}
        
         /// <summary>
        ///方案状态
        /// </summary>
        [OrmValue]
        [JsonProperty("FSolutionState")]
		public SolutionState SolutionState {get;set;}
         /// <summary>
        ///方案名称
        /// </summary>
        [OrmValue(Title = "方案名称", Index = true, Width = 200, Size = 50)]
        [JsonProperty("FName")]
		public String Name {get;set;}
         /// <summary>
        ///排序号
        /// </summary>
        [OrmValue(Title = "排序号", Size = 40)]
        [JsonProperty("FSequence")]
		public String Sequence {get;set;}

        [GridBindColumn(Title = "类型")]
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
        [OrmValue(InterdictNull = true)]
		public TimeRecycleMode RecycleMode { get; set; }
         /// <summary>
        ///工作日
        /// </summary>
        [OrmValue(Title = "工作日")]
        [JsonProperty("FActiveDayArrRv")]
		public String ActiveDayArrRv {get;set;}
         /// <summary>
        ///课节
        /// </summary>
        [OrmValue(Title = "课节")]
        [JsonProperty("FSectionSizeArrRv")]
		public String SectionSizeArrRv {get;set;}
        /// <summary>
        ///创建时间
        /// </summary>
        [OrmValue(Title = "创建时间")]
        [JsonProperty("FTimeOfCreate")]
		public DateTime TimeOfCreate {get;set;}
        /// <summary>
        ///最后打开时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FTimeOfLastOpen")]
		public DateTime TimeOfLastOpen {get;set;}
        /// <summary>
        ///最后保存时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FTimeOfLastSave")]
		public DateTime TimeOfLastSave {get;set;}


        [GridBindColumn(Title = "状态")]
        public string SolutionStateTxt
        {
            get
            {
                // The text comes from ExEnum.GetDescription for the current SolutionState value;
                // RecycleModeTxt does the same for RecycleMode.
                return ExEnum.GetDescription(SolutionState);
            }
        }
        [GridBindColumn(Title = "循环方式")]
        public string RecycleModeTxt
        {
            get
            {
                return ExEnum.GetDescription(RecycleMode);
            }
        }


        /// <summary>
        /// Reads and writes AutoId directly, so setting SolutionId changes the ID shown in the grid
        /// and used by ToString.
        /// </summary>
        public long SolutionId
        {
            get
            {
                return AutoId;

            }
            set
            {
                AutoId = value;
            }
        }

        public string OutAppId
        {
            get
            {
                // Always null, and it has no setter, so it cannot be assigned.
                return null;
            }
        }
        ISlnEntity IViewEntity.Value
        {
            // Returns this same instance, not a copy.
            get { return this; }
        }

        [OrmValue]
        [JsonProperty("FcTime")]
        public long cTime { get; set; }//cTime变化
        [OrmValue]
        [JsonProperty("FmTime")]
        public long mTime { get; set; }


        public REnVCSolution Clone()
        {
            // Every stored member is a value type or a string, so the shallow copy can be changed
            // without affecting the original.
            return MemberwiseClone() as REnVCSolution;
        }

        public override string ToString()
        {
            // The N0 format adds group separators and no decimals. For example, AutoId 1234567 and
            // Name "X" give "1,234,567 X" under a culture that uses comma separators.
            return AutoId.ToString("N0") + " " + Name;
        }
    }
}
