/*
 * Holds one date's selection of class ids and period values, together with the check boxes that
 * show them. When serialized with Newtonsoft.Json, only SquadIds and TimeValues are written,
 * because Time and CheckBoxs carry JsonIgnore.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace View.ClientUI.New.Statistics
{
	internal class NoTimeModel
    {
        #region Property区域

        private DateTime _time;
        private IList<long> _squadIds;
        private IList<int> _timeValues;
        private IList<CheckBox> _checkBoxs;

        /// <summary>
		/// 时间
		/// </summary>
        [JsonIgnore]
        public DateTime Time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
		/// 班级id
		/// </summary>
        public IList<long> SquadIds
        {
            get { return _squadIds; }
            set { _squadIds = value; }
        }
        /// <summary>
		/// 节次值
		/// </summary>
        public IList<int> TimeValues
        {
            get { return _timeValues; }
            set { _timeValues = value; }
        }
        /// <summary>
        /// Kept out of JSON, so serialized output never carries WinForms controls.
        /// </summary>
        [JsonIgnore]
        public IList<CheckBox> CheckBoxs
        {
            get { return _checkBoxs; }
            set { _checkBoxs = value; }
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public NoTimeModel()
        {
            // The three lists start empty so callers can add to them right after construction;
            // Time keeps DateTime's default value.
            CheckBoxs = new List<CheckBox>();
            TimeValues = new List<int>();
            SquadIds = new List<long>();
        }
        #endregion
    }
}
