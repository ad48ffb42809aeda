/*
 * Starts the Windows Forms app: it enables visual styles, then runs a TestForm window on this STA
 * thread until the window closes.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace TorsaRen.Hzpy
{
	static class Program
	{
		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new TestForm());
		}
	}
}
