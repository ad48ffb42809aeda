/*
 * Wraps any ISlnEntity as a grid row that holds its own display text for type, parent, name and
 * sequence, while AutoId and SolutionId read and write straight through to the wrapped Value.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX4.ClientUI
{
    public class ViewEntity : ISlnEntity, IViewEntity, IReSequenceEntity
    {
        public ISlnEntity Value { get ; set ; }

        [GridBindColumn(Title = "类别", Sequence = 10)]
        public string TheTypeText { get; set; }

        [GridBindColumn(Title = "隶属")]
        public string Parent { get; set; }

        [GridBindColumn(Title = "名称", Sequence = 20)]
        public string Name { get; set; }

        [GridBindColumn(Title = "排序号", Sequence = 90)]
        public string Sequence { get; set; }

        [GridBindColumn(Title = "序号", Sequence = 90)]
        public long AutoId { get { return Value.AutoId; } set { Value.AutoId = value; } }

        long ISlnEntity.AutoId { get { return Value.AutoId; } set { Value.AutoId = value; } }

        long ISlnEntity.SolutionId { get { return Value.SolutionId; } set { Value.SolutionId = value; } }

        public int ReSequence { get; set; }

        /// <summary>
        /// This is a shallow copy: the clone shares the same Value object, so setting AutoId on
        /// either copy changes the other.
        /// </summary>
        public ViewEntity Clone()
        {
            return this.MemberwiseClone() as ViewEntity;
        }

    }

}
