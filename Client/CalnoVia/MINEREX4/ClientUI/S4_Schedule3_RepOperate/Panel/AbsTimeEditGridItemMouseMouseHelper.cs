using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.SolutionEngine;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.Panel
{
	internal class AbsTimeEditGridItemMouseMouseHelper
	{
		/// <summary>
		/// Both fields start as null and are set only through the properties; this class does
		/// nothing else with them.
		/// </summary>
		private VcSolution solution;

		private AbsTimeEditGridItem editItem;

		// (get) Token: 0x06000C5B RID: 3163 RVA: 0x00030A5A File Offset: 0x0002EC5A
		// (set) Token: 0x06000C5C RID: 3164 RVA: 0x00030A62 File Offset: 0x0002EC62
		public VcSolution Solution
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.solution;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.solution = value;
			}
		}

		// (get) Token: 0x06000C5D RID: 3165 RVA: 0x00030A6B File Offset: 0x0002EC6B
		// (set) Token: 0x06000C5E RID: 3166 RVA: 0x00030A73 File Offset: 0x0002EC73
		public AbsTimeEditGridItem EditItem
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.editItem;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.editItem = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AbsTimeEditGridItemMouseMouseHelper()
		{
		}
	}
}
