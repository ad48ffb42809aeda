/*
 * Collects lesson-arrangement records for import, each paired with the DbCrud operation to apply.
 * HasData reports whether any of the four lists holds an entry.
 */
namespace CalnoVia.MINEREX.Model
{
	using TorsaRen.DB;
	using TorsaRen.Extend;
	using System;
	using System.Collections.Generic;
	using System.Xml.Serialization;

	[Serializable]
	public class ImportDataContainerLsnArrange
	{


		public List<KeyValue<DbCrud, EnVCLessonCategory>> LessonCategoryList { get; set; }

		public List<KeyValue<DbCrud, EnVCGradeLesson>> GradeLessonList { get; set; }

		/// <summary>
		/// InheritLessonList and SpecialLsnList hold the same entity type but are kept in separate
		/// lists, so the two kinds of lesson stay apart during import.
		/// </summary>
		public List<KeyValue<DbCrud, EnVCLesson>> InheritLessonList { get; set; }

		public List<KeyValue<DbCrud, EnVCLesson>> SpecialLsnList { get; set; }



		public bool HasData
		{
			get
			{
				// The result is false when all four lists are null or empty; a single entry in any
				// one list makes it true.
				return
				   this.LessonCategoryList != null && this.LessonCategoryList.Count > 0 ||
				   this.GradeLessonList != null && this.GradeLessonList.Count > 0 ||
				   this.InheritLessonList != null && this.InheritLessonList.Count > 0 ||
				   this.SpecialLsnList != null && this.SpecialLsnList.Count > 0;
			}
		}
	}
}
