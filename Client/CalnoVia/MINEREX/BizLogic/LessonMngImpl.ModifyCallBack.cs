/*
 * Declares a parameterless callback type nested in LessonMngImpl, which other code invokes after a
 * lesson changes.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.BizLogic
{
    public partial class LessonMngImpl
    {
        public delegate void LessonModifyCallBack();

    }
}
