using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate
{
	// Token: 0x02000098 RID: 152
	internal class SquadScheduleView : ScheduleView
	{
		// Token: 0x060003C8 RID: 968 RVA: 0x0000E323 File Offset: 0x0000C523
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SquadScheduleView()
		{
			// Must be set before Load, as InitTreeSquad reads TreeType then; this one lists
			// classes.
			base.TreeType = TreeTypeEnum.班级;
		}
	}
}
