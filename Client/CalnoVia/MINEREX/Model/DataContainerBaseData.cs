/*
 * Holds one snapshot of a solution's base lists: areas, grades, squads, subjects, resources,
 * teachers and classrooms. The snapshot is either filled from an ISlnDataReader or copied from
 * another instance. The reader constructor takes each List* result once and keeps it as a List.
 * Clone builds new lists filled with each entity's own Clone result, so adding or removing items
 * in the copy leaves the original's lists untouched.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX.Model
{
    [Serializable]
    public class DataContainerBaseData
    {
        public List<EnVCArea> AreaList { get; set; }
        public List<EnVCGrade> GradeList { get; set; }
        public List<EnVCSquad> SquadList { get; set; }
        public List<EnVCSubject> SubjectList { get; set; }
        public List<EnVCResource> ResourceList { get; set; }
        public List<EnVCTeacher> TeacherList { get; set; }
        public List<EnVCClassroom> ClassroomList { get; set; }
        public DataContainerBaseData(){}
        /// <summary>
        /// Calls the reader's seven List methods in this order and stores each result as a List. A
        /// null reader throws at the first call.
        /// </summary>
        public DataContainerBaseData(ISlnDataReader reader)
        {
            AreaList = reader.ListArea().ToList();
            GradeList = reader.ListGrade().ToList();
            SquadList = reader.ListSquad().ToList();
            SubjectList = reader.ListSubject().ToList();
            ResourceList = reader.ListResource().ToList();
            TeacherList = reader.ListTeacher().ToList();
            ClassroomList = reader.ListClassroom().ToList();
        }

        /// <summary>
        /// Null lists stay null in the copy instead of becoming empty, so an unloaded list can
        /// still be told apart from an empty one.
        /// </summary>
        public DataContainerBaseData Clone()
        {
            var res = new DataContainerBaseData();
            // The area list is rebuilt element by element. The other six lists below follow the
            // same pattern.
            if (AreaList != null)
            {
                res.AreaList = new List<EnVCArea>();
                foreach (var this_Area in AreaList)
                {
                    res.AreaList.Add(this_Area.Clone());
                }
            }
            if (GradeList != null)
            {
                res.GradeList = new List<EnVCGrade>();
                foreach (var this_Grade in GradeList)
                {
                    res.GradeList.Add(this_Grade.Clone());
                }
            }
            if (SquadList != null)
            {
                res.SquadList = new List<EnVCSquad>();
                foreach (var this_Squad in SquadList)
                {
                    res.SquadList.Add(this_Squad.Clone());
                }
            }
            if (SubjectList != null)
            {
                res.SubjectList = new List<EnVCSubject>();
                foreach (var this_Subject in SubjectList)
                {
                    res.SubjectList.Add(this_Subject.Clone());
                }
            }
            if (ResourceList != null)
            {
                res.ResourceList = new List<EnVCResource>();
                foreach (var this_Resource in ResourceList)
                {
                    res.ResourceList.Add(this_Resource.Clone());
                }
            }
            if (TeacherList != null)
            {
                res.TeacherList = new List<EnVCTeacher>();
                foreach (var this_Teacher in TeacherList)
                {
                    res.TeacherList.Add(this_Teacher.Clone());
                }
            }
            if (ClassroomList != null)
            {
                res.ClassroomList = new List<EnVCClassroom>();
                foreach (var this_Classroom in ClassroomList)
                {
                    res.ClassroomList.Add(this_Classroom.Clone());
                }
            }
            return res;
        }
    }
}
