/*
 * ScheduleView variant that sets TreeType to TreeTypeEnum.班级, so that the squad-list tree is built
 * when the form loads.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate
{
	internal class SquadScheduleView : ScheduleView
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SquadScheduleView()
		{
			base.TreeType = TreeTypeEnum.班级;
		}
	}
}
