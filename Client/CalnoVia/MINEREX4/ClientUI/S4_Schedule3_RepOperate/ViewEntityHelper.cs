/*
 * Joins the names of view entities into one comma-separated display string, shortened after three
 * names.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.Panel;
using TorsaRen.Pub;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate
{
	internal static class ViewEntityHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetAllName<T>(this IList<T> list) where T : IViewEntity
		{
			// Returns null, not an empty string, for a null or empty list.
			bool flag = list == null || list.Count == 0;
			string result;
			if (flag)
			{
				result = null;
			}
			else
			{
				T t = list[0];
				string names = t.Name;
				int lastIndex = list.Count - 1;
				// At the fourth name the count is appended and the loop stops. Five items A–E give
				// "A,B,C...[5]"; three items give "A,B,C".
				for (int i = 1; i <= lastIndex; i++)
				{
					bool flag2 = i >= 3;
					if (flag2)
					{
						names += "...[" + list.Count + "]";
						break;
					}
					t = list[i];
					names = names + "," + t.Name;
				}
				result = names;
			}
			return result;
		}
	}
}
