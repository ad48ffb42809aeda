using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate
{
	// Token: 0x02000094 RID: 148
	public class ClassroomScheuleView : ScheduleView
	{
		// Token: 0x060003C7 RID: 967 RVA: 0x0000E323 File Offset: 0x0000C523
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ClassroomScheuleView()
		{
			// Must be set before Load, as InitTreeSquad reads TreeType then; this one lists rooms.
			base.TreeType = TreeTypeEnum.教学场所;
		}
	}
}
