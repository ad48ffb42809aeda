using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
using System;

namespace Data
{
    /// <summary>
    /// 备份方案
    /// </summary>
    public class RecoverySolution 
    {
        /// <summary>
        /// Backup listing row. The members match the solution columns by their F-prefixed names.
        /// Some are fields rather than properties, and only the members marked GridBindColumn
        /// appear in the grid.
        /// </summary>
        [GridBindColumn(Title = "编号")]
        public string FAutoId { get; set; }

        /// <summary>
        ///方案状态
        /// </summary>
        public string FSolutionState;

        /// <summary>
        /// 方案名称
        /// </summary>
        [GridBindColumn(Title = "方案名称")]
        public string FName { get; set; }

        /// <summary>
        ///排序号
        /// </summary>
        public string FSequence;

        /// <summary>
        /// 循环方式
        /// </summary>
        public string FRecycleMode;
        /// <summary>
        ///工作日
        /// </summary>
        public string FActiveDayArrRv;

        /// <summary>
        /// 课节
        /// </summary>
        public string FSectionSizeArrRv;

        /// <summary>
        ///创建时间
        /// </summary>
        public DateTime FTimeOfCreate;

        /// <summary>
        ///最后打开时间
        /// </summary>
        public DateTime FTimeOfLastOpen;

        [GridBindColumn(Title = "最后修改时间")]
        public DateTime FTimeOfLastSave { get; set; }

        /// <summary>
        /// FcTime and FmTime hold, as strings, the cTime and mTime values that REnVCSolution stores
        /// as long.
        /// </summary>
        public string FcTime;

        public string FmTime;

        /// <summary>
        /// Shown under the title 创建时间 (creation time), while FTimeOfCreate is not bound to the
        /// grid.
        /// </summary>
        [GridBindColumn(Title = "创建时间")]
        public string Lastbackup { get; set; }
    }

}
