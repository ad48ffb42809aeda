/*
 * Carries the lesson act and time slot that a timetable cell moved focus to, for focus-change
 * event handlers.
 */
namespace CalnoVia.MINEREX.Model
{
	using CalnoVia.MINEREX.Model;
	using System;


	public class FocusedCellEventArgs : System.EventArgs
	{

		public EnVCLessonAct FocuseToAct
		{
			get;
			set;
		}
		public VcTime FocuseToTime
		{
			get;
			set;
		}


		/// <summary>
		/// 克隆
		/// </summary>
		/// <returns></returns>
		public FocusedCellEventArgs Clone()
		{
			// MemberwiseClone copies only the two property values into a new args object.
			return this.MemberwiseClone() as FocusedCellEventArgs;
		}

		public override string ToString()
		{
			return "FocusedTime: " + FocuseToTime.ToString();
		}

	}
}
