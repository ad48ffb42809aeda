/*
 * Collects base-data records for import, each paired with the DbCrud operation to apply to it.
 * HasData lets callers skip an import in which every list is null or empty.
 */
namespace CalnoVia.MINEREX.Model
{
	using TorsaRen.DB;
	using TorsaRen.Extend;
	using System;
	using System.Collections.Generic;
	using System.Xml.Serialization;

	[Serializable]
	public class ImportDataContainerBaseData
	{
		/// <summary>
		/// Each KeyValue pairs the database operation to apply with the grade entity it applies to;
		/// the other lists use the same pattern.
		/// </summary>
		public List<KeyValue<DbCrud, EnVCGrade>> GradeList { get; set; }
		public List<KeyValue<DbCrud, EnVCSquad>> SquadList { get; set; }
		public List<KeyValue<DbCrud, EnVCSubject>> SubjectList { get; set; }
		public List<KeyValue<DbCrud, EnVCTeacher>> TeacherList { get; set; }

		public List<KeyValue<DbCrud, EnVCArea>> AreaList { get; set; }
		public List<KeyValue<DbCrud, EnVCClassroom>> ClassroomList { get; set; }
		public List<KeyValue<DbCrud, EnVCResource>> ResourceList { get; set; }

		public bool HasData
		{
			get
			{
				// Because && binds more tightly than ||, each list is tested for null before its
				// Count is read. The result is true as soon as any one list has an entry, and
				// false when all seven are null or empty.
				return this.GradeList != null && this.GradeList.Count > 0 ||
				   SquadList != null && SquadList.Count > 0 ||
				   SubjectList != null && SubjectList.Count > 0 ||
				   TeacherList != null && TeacherList.Count > 0 ||
				   this.AreaList != null && this.AreaList.Count > 0 ||
				   ClassroomList != null && ClassroomList.Count > 0 ||
				   ResourceList != null && ResourceList.Count > 0;
			}
		}
	}
}
