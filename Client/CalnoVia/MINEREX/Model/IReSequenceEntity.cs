/*
 * Lets an entity expose an editable integer order, shown in grids as a 次序 column.
 */
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 支持次序编辑的实体
    /// </summary>
    public interface IReSequenceEntity
    {
        [GridBindColumn(Title = "次序")]
        int ReSequence { get; set;  }
    }
}
