using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate
{
	// Token: 0x02000099 RID: 153
	public class TeacherScheuleView : ScheduleView
	{
		// Token: 0x060003C9 RID: 969 RVA: 0x0000E323 File Offset: 0x0000C523
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TeacherScheuleView()
		{
			// Must be set before Load, as InitTreeSquad reads TreeType then; this one lists
			// teachers with the flat list on top.
			base.TreeType = TreeTypeEnum.教师;
		}
	}
}
