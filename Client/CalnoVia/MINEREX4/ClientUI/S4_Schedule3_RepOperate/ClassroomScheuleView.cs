/*
 * ScheduleView variant that sets TreeType to TreeTypeEnum.教学场所, so that the form builds the
 * BuileTreeForClassroomList tree when it loads.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate
{
	public class ClassroomScheuleView : ScheduleView
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ClassroomScheuleView()
		{
			base.TreeType = TreeTypeEnum.教学场所;
		}
	}
}
