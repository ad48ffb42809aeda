/*
 * Wraps a schedule failure or warning item as a grid row, adding cause and level columns (ordered
 * 10 and 20) to the base lesson-act view.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI
{
    public class ViewFailedAndWarnItem : ViewLessonAct, IReSequenceEntity
    {
        public EntityIdf Entity { get; set; }

        /// <summary>
        /// Computed from FailedCause on every read, so the grid text follows the current cause.
        /// </summary>
        [GridBindColumn(Title = "原因", Sequence = 10)]
        public string FailedCauseText { get { return FailedCause.GetDescription(); } }

        /// <summary>
        /// 违反原因
        /// </summary>
        public FailedAndWarnCause FailedCause { get; set; }

        /// <summary>
        /// Stored as text converted once in the constructor, so it does not follow later changes to
        /// the item's level.
        /// </summary>
        [GridBindColumn(Title = "程度", Sequence = 20)]
        public string Level { get ; set; }

        /// <summary>
        /// Not set by the constructor, so it starts at 0.
        /// </summary>
        public int ReSequence { get; set; }

        /// <summary>
        /// The item must not be null, since its fields are read directly; its Act is passed to the
        /// base view.
        /// </summary>
        public ViewFailedAndWarnItem(DataProviderBaseData baseDataCnt, CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem item)
            : base(baseDataCnt, item.Act)
        {
            Entity = item.Entity;
            FailedCause = item.Cause;
            Level = item.Level.ToString();
        }
    }
}
