/*
 * ScheduleView variant that sets TreeType to TreeTypeEnum.教师, which builds the teacher tree plus
 * the extra merged member-list node.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate
{
	public class TeacherScheuleView : ScheduleView
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TeacherScheuleView()
		{
			base.TreeType = TreeTypeEnum.教师;
		}
	}
}
