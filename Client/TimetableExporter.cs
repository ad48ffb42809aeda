/*
 * Turns the current timetable solution into three tables and writes them either as an Excel
 * workbook or through a Word template mail merge. The tables hold one row per squad, teacher and
 * classroom named in the caller's groups. Every public export goes through BuildDataSet, which
 * reads the solution, the data providers and the export configuration from the injected solution
 * engine. It also overwrites that engine's export view configuration for all four view kinds
 * before rendering cells. The document exports then pick one table by fixed index (0 squads, 1
 * teachers, 2 classrooms) and hand it to MergeTemplate; results come back as KeyText<Boolean>,
 * carrying the exception message when one was caught.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Aspose.Words;
using Aspose.Words.Reporting;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using TorsaRen.ExcelImportExport.ByAspose;
using TorsaRen.Extend;

internal class TimetableExporter
{
    /// <summary>
    /// Source of the solution, export configuration and data providers that BuildDataSet reads; set
    /// once, by the constructor.
    /// </summary>
    private CalnoVia.MINEREX5.SolutionEngine.ISolutionEngine solutionEngine;

    [MethodImpl(MethodImplOptions.NoInlining)]
	public TimetableExporter ( CalnoVia.MINEREX5.SolutionEngine.ISolutionEngine engine )
	{
        SetSolutionEngine(engine);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	internal CalnoVia.MINEREX5.SolutionEngine.ISolutionEngine GetSolutionEngine()
	{
		return solutionEngine;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SetSolutionEngine(CalnoVia.MINEREX5.SolutionEngine.ISolutionEngine engine)
	{
		solutionEngine = engine;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public KeyText<Boolean> ExportToExcel(String fileName, IList<Values<String, IList<EntityIdf>>> groups)
	{
		// Only the file write is guarded: an exception from building the tables or converting them
		// to a workbook reaches the caller instead of becoming a false result.
		DataSet dataSet = BuildDataSet(groups);
		if ( dataSet == null )
		{
			return new KeyText<Boolean>(false, null);
		}
		BindToExcelImpl bte = new BindToExcelImpl();
		// The whole DataSet, with all three tables, is handed to the converter.
		Byte[] bytes = bte.DataSetToExcel(dataSet).ToArray();
		try
		{
			// FileMode.Create replaces any existing file of that name.
			FileStream fs = new FileStream(fileName, FileMode.Create);
			fs.Write(bytes, 0, bytes.Length);
			fs.Close();
		}
		catch ( Exception ex )
		{
			return new KeyText<Boolean>(false, ex.Message);
		}
		return new KeyText<Boolean>(true);
	}
		
	[MethodImpl(MethodImplOptions.NoInlining)]
	public KeyText<Boolean> ExportSquadDocument(String outputPath, String templatePath, IList<Values<String, IList<EntityIdf>>> groups, VcViewConfigItem config = null)
	{
		DataSet dataSet = BuildDataSet(groups, config);
		if ( dataSet == null )
		{
			return new KeyText<Boolean>(false, null);
		}
		// Index 0 is the squad table because BuildDataSet adds squad, teacher and classroom tables
		// in that order; changing that order changes what each export merges.
		return MergeTemplate(outputPath, templatePath, dataSet.Tables[0]);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public KeyText<Boolean> ExportTeacherDocument(String outputPath, String templatePath, IList<Values<String, IList<EntityIdf>>> groups, VcViewConfigItem config = null)
	{
		DataSet dataSet = BuildDataSet(groups, config);
		if ( dataSet == null )
		{
			return new KeyText<Boolean>(false, null);
		}
		// Index 1 is the teacher table.
		return MergeTemplate(outputPath, templatePath, dataSet.Tables[1]);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public KeyText<Boolean> ExportClassroomDocument(String outputPath, String templatePath, IList<Values<String, IList<EntityIdf>>> groups, VcViewConfigItem config = null)
	{
		DataSet dataSet = BuildDataSet(groups, config);
		if ( dataSet == null )
		{
			return new KeyText<Boolean>(false, null);
		}
		// Index 2 is the classroom table.
		return MergeTemplate(outputPath, templatePath, dataSet.Tables[2]);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private KeyText<Boolean> MergeTemplate(String outputPath, String templatePath, DataTable table)
	{
		try
		{
			Document document = new Document(templatePath);
			// The handler is attached before Execute so every merged field's text passes through
			// OnMergeField.
			document.MailMerge.MergeField += OnMergeField;
			document.MailMerge.Execute(table);
			// Removes merge fields still left in the document, such as ones whose names match no
			// column, so the saved file shows no field codes.
			document.MailMerge.DeleteFields();
			document.Save(outputPath);
			return new KeyText<Boolean>(true);
		}
		catch ( Exception ex )
		{
			// Any failure in loading the template, merging or saving is reported as false with the
			// exception message.
			return new KeyText<Boolean>(false, ex.Message);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnMergeField(Object sender, MergeFieldEventArgs e)
	{
	    // Cell values become their ToString text, so Int32 act counts print as digits, and a null
	    // cell gives null text.
	    e.Text = e.FieldValue == null ? null : e.FieldValue.ToString();
	}
    
    [MethodImpl(MethodImplOptions.NoInlining)]
	private DataSet BuildDataSet(IList<Values<String, IList<EntityIdf>>> groups, VcViewConfigItem config = null)
	{
		if ( config == null )
		{
			// A caller that passes no configuration gets this default for every view kind.
			config = new VcViewConfigItem("course_load_nosub");
		}
		VcSolution vcSolution = new VcSolution(GetSolutionEngine().Solution);
		VcViewConfig exportCfg = GetSolutionEngine().SolutionCfg.ExportCfg;
		// The same view configuration is written into the engine's shared export configuration for
		// all four kinds. It stays there after this call and is what every Render call below
		// receives.
		exportCfg[ViewDataKind.Classroom] = config;
		exportCfg[ViewDataKind.Squad] = config;
		exportCfg[ViewDataKind.Teacher] = config;
		exportCfg[ViewDataKind.Subject] = config;
		DataProviderBaseData dataProviderBaseData = GetSolutionEngine().BaseDataMng.GetDataProvider();
		DataProviderLesson dataProviderLesson = GetSolutionEngine().LessonMng.GetDataProvider();
		GetSolutionEngine().RlnAndRuleMng.GetDataProvider();
		List<EnVCLessonAct> actList = GetSolutionEngine().GetScheduleTransient().ActList;
		List<EnVCLesson> lessons = dataProviderLesson.Data.LessonList;
		IEnumerable<EnVCLesson> lessonSequence = lessons;
		lessonSequence.ToSortedDictionary((EnVCLesson lesson) => lesson.AutoId);
		SortedDictionary<EntityIdf, VcTimeMatrix<LessonBlockContent>> sortedDictionary = new SortedDictionary<EntityIdf, VcTimeMatrix<LessonBlockContent>>();
		// This first pass builds one time matrix per distinct entity across all groups. An entity
		// listed in two groups gets one matrix but, in the passes below, one row per listing, each
		// tagged with that listing's group name.
		foreach ( Values<String, IList<EntityIdf>> values in groups )
		{
			foreach ( EntityIdf entityIdf in values.V1 )
			{
				if ( ! sortedDictionary.ContainsKey(entityIdf) )
				{
                    var matrix = ScheduleHelpers.BuildCellContentMatrix(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetEntity(entityIdf));
					// A null matrix is replaced by an empty one so the later per-time lookups
					// still have a matrix to index.
					sortedDictionary.Add(entityIdf, matrix ?? new VcTimeMatrix<LessonBlockContent>(null));
				}
			}
		}
		// Squad table layout: six fixed columns, then one column per time slot in EachTime order,
		// then 24 lesson triples. For example, with 35 slots the slots fill indexes 6 to 40, the
		// first triple starts at 41, and the row has 6 + 35 + 72 = 113 columns.
		DataTable dataTable = new DataTable("教室排课表");
		dataTable.Columns.Add(new DataColumn("学校名称", typeof(String)));
		dataTable.Columns.Add(new DataColumn("分组名称", typeof(String)));
		dataTable.Columns.Add(new DataColumn("班级名称", typeof(String)));
		dataTable.Columns.Add(new DataColumn("班级简称", typeof(String)));
		dataTable.Columns.Add(new DataColumn("班级编号", typeof(String)));
		dataTable.Columns.Add(new DataColumn("班主任", typeof(String)));
		foreach ( VcTime time in vcSolution.EachTime() )
		{
			String nameSpec = time.ToColumnTitle(vcSolution.RecycleMode, vcSolution.ActiveDayCount);
			dataTable.Columns.Add(nameSpec, typeof(String));
		}
		for ( Int32 i = 1; i <= 24; i++ )
		{
			dataTable.Columns.Add(String.Concat("课程", i), typeof(String));
			dataTable.Columns.Add(String.Concat("班级", i), typeof(String));
			dataTable.Columns.Add(String.Concat("班主任", i), typeof(String));
		}
		foreach ( Values<String, IList<EntityIdf>> values2 in groups )
		{
			foreach ( EntityIdf squadIdf in values2.V1 )
			{
				// Only squad entities produce rows here; teacher and classroom entities in the
				// same group are picked up by the later passes.
				if ( squadIdf.EntityTypeName == typeof(EnVCSquad).Name && sortedDictionary.ContainsKey(squadIdf) )
				{
					EnVCSquad squad = dataProviderBaseData.TryGetSquad(squadIdf.EntityId);
				    if (squad.GradeId > 0)
				    {
				        dataProviderBaseData.TryGetGrade(squad.GradeId);
				    }
					VcTimeMatrix<LessonBlockContent> vcTimeMatrix = sortedDictionary[squadIdf];
					// The array is sized to the column count, so unfilled cells, such as empty
					// slots or unused triples, stay null.
					Object[] array = new Object[dataTable.Columns.Count];
					array[0] = vcSolution.SchoolName;
					array[1] = values2.V0;
					array[2] = squad.Name;
					array[3] = squad.ShortName;
					array[4] = squad.Sequence;
					// The teacher cell stays null when no manager is found or the manager's
					// teacher id does not resolve.
					EntityIdf eiManager = dataProviderLesson.TryGetManagerByEntity(new EntityIdf(squad), null);
					if ( eiManager != null && eiManager.HasValue )
					{
						EnVCTeacher enVCTeacher = dataProviderBaseData.TryGetTeacher(eiManager.EntityId);
						if ( enVCTeacher != null )
						{
							array[5] = enVCTeacher.Name;
						}
					}
					Int32 nCol = 6;
					// nCol advances for every slot, even an empty one, which keeps each slot's
					// value under its own header column.
					foreach ( VcTime time in vcSolution.EachTime() )
					{
						LessonBlockContent content = vcTimeMatrix[time];
						if ( content != null )
						{
							array[nCol] = content.Render(squad, exportCfg);
						}
						nCol++;
					}
					// At most 24 lessons are written per row, matching the 24 triples of columns;
					// further lessons matching this entity are dropped. squadLessonNo starts at 1, so the
					// break fires after the 24th lesson is written.
					Int32 squadLessonNo = 1;
					// The whole lesson list is scanned in its stored order, and any lesson listing
					// this squad among its squads is included, so a lesson spanning several squads
					// appears in each of their rows.
					foreach ( EnVCLesson enVCLesson in lessons )
					{
						if ( enVCLesson.EachSquadId().Any(id => id == squad.AutoId) )
						{
							// Assemblage lessons show their alias in the first cell of the triple.
							// Other lessons show Subject1's name, left null when the id is zero or
							// less or does not resolve.
							if ( enVCLesson.CombinedKind == LessonCombinedKind.Assemblage )
							{
								array[nCol] = enVCLesson.LessonAlias;
							}
							else
							{
								EnVCSubject enVCSubject = (enVCLesson.Subject1Id <= 0) ? null : dataProviderBaseData.TryGetSubject(enVCLesson.Subject1Id);
							    if ( enVCSubject != null )
							    {
							        array[nCol] = enVCSubject.Name;
							    }
							}
							// The second cell joins every teacher's name with 、, and the third
							// holds the lesson's act count.
							List<EnVCTeacher> teachers = new List<EnVCTeacher>();
							foreach ( long teacherId in enVCLesson.EachTeacherId() )
							{
								teachers.Add(dataProviderBaseData.TryGetTeacher(teacherId));
							}
							array[nCol + 1] = "、".Join(teachers, (EnVCTeacher t) => t.Name);
							array[nCol + 2] = enVCLesson.LessonActCount;
							nCol += 3;
							squadLessonNo++;
							if ( squadLessonNo > 24 )
							{
								break;
							}
						}
					}
					dataTable.Rows.Add(array);
				}
			}
		}
		// Teacher table layout: four fixed columns, one per time slot, then 24 triples of squad
		// names, subject name and act count.
		DataTable dataTable2 = new DataTable("教师排课表");
		dataTable2.Columns.Add(new DataColumn("学校名称", typeof(String)));
		dataTable2.Columns.Add(new DataColumn("分组名称", typeof(String)));
		dataTable2.Columns.Add(new DataColumn("教师名称", typeof(String)));
		dataTable2.Columns.Add(new DataColumn("教师编号", typeof(String)));
		foreach ( VcTime time in vcSolution.EachTime() )
		{
			String nameSpec2 = time.ToColumnTitle(vcSolution.RecycleMode, vcSolution.ActiveDayCount);
			dataTable2.Columns.Add(nameSpec2, typeof(String));
		}
		for ( Int32 j = 1; j <= 24; j++ )
		{
			dataTable2.Columns.Add(String.Concat("节次", j), typeof(String));
			dataTable2.Columns.Add(String.Concat("班级", j), typeof(String));
			dataTable2.Columns.Add(String.Concat("课程", j), typeof(String));
		}
		foreach ( Values<String, IList<EntityIdf>> values3 in groups )
		{
			foreach ( EntityIdf teacherIdf in values3.V1 )
			{
				// Rows here come only from teacher entities, one per listing in the groups.
				if ( teacherIdf.EntityTypeName == typeof(EnVCTeacher).Name && sortedDictionary.ContainsKey(teacherIdf) )
				{
					EnVCTeacher teacher = dataProviderBaseData.TryGetTeacher(teacherIdf.EntityId);
				    VcTimeMatrix<LessonBlockContent> vcTimeMatrix = sortedDictionary[teacherIdf];
					Object[] array2 = new Object[dataTable2.Columns.Count];
					array2[0] = vcSolution.SchoolName;
					array2[1] = values3.V0;
					array2[2] = teacher.Name;
					array2[3] = teacher.Sequence;
					Int32 nCol2 = 4;
					foreach ( VcTime time in vcSolution.EachTime() )
					{
						LessonBlockContent content2 = vcTimeMatrix[time];
						if ( content2 != null )
						{
							array2[nCol2] = content2.Render(teacher, exportCfg);
						}
						nCol2++;
					}
					// The same 24-lesson cap per row applies as for squads, counted in lesson-list
					// order.
					Int32 teacherLessonNo = 1;
					foreach ( EnVCLesson enVCLesson2 in lessons )
					{
						// A lesson belongs to this row when the teacher's AutoId is among its
						// teacher ids.
						if ( enVCLesson2.EachTeacherId().Any(id => id == teacher.AutoId) )
						{
							List<EnVCSquad> squads = new List<EnVCSquad>();
							foreach ( long squadId in enVCLesson2.EachSquadId() )
							{
								squads.Add(dataProviderBaseData.TryGetSquad(squadId));
							}
							EnVCSubject enVCSubject2 = (enVCLesson2.Subject1Id <= 0) ? null : dataProviderBaseData.TryGetSubject(enVCLesson2.Subject1Id);
							array2[nCol2] = "、".Join(squads, (EnVCSquad s) => s.Name);
							// The subject cell is null when Subject1Id is zero or less or does not
							// resolve.
							array2[nCol2 + 1] = enVCSubject2 == null ? null : enVCSubject2.Name;
							array2[nCol2 + 2] = enVCLesson2.LessonActCount;
							nCol2 += 3;
							teacherLessonNo++;
							if ( teacherLessonNo > 24 )
							{
								break;
							}
						}
					}
					dataTable2.Rows.Add(array2);
				}
			}
		}
		// Classroom table layout: three fixed columns, one per time slot, then 24 triples of squad
		// names, teacher names and subject name, with no act count.
		DataTable dataTable3 = new DataTable("场室排课表");
		dataTable3.Columns.Add(new DataColumn("学校名称", typeof(String)));
		dataTable3.Columns.Add(new DataColumn("场室类型", typeof(String)));
		dataTable3.Columns.Add(new DataColumn("场室名称", typeof(String)));
		foreach ( VcTime time in vcSolution.EachTime() )
		{
			String nameSpec3 = time.ToColumnTitle(vcSolution.RecycleMode, vcSolution.ActiveDayCount);
			dataTable3.Columns.Add(nameSpec3, typeof(String));
		}
		for ( Int32 k = 1; k <= 24; k++ )
		{
			dataTable3.Columns.Add(String.Concat("节次", k), typeof(String));
			dataTable3.Columns.Add(String.Concat("课程", k), typeof(String));
			dataTable3.Columns.Add(String.Concat("班级", k), typeof(String));
		}
		foreach ( Values<String, IList<EntityIdf>> values4 in groups )
		{
			foreach ( EntityIdf classroomIdf in values4.V1 )
			{
				if ( classroomIdf.EntityTypeName == typeof(EnVCClassroom).Name && sortedDictionary.ContainsKey(classroomIdf) )
				{
                    EnVCClassroom classroom = dataProviderBaseData.TryGetClassroom(classroomIdf.EntityId);
				    VcTimeMatrix<LessonBlockContent> vcTimeMatrix = sortedDictionary[classroomIdf];
					Object[] array3 = new Object[dataTable3.Columns.Count];
					array3[0] = vcSolution.SchoolName;
					// Column 1 holds the name of the group this classroom was listed under.
					array3[1] = values4.V0;
					array3[2] = classroom.Name;
					Int32 nCol3 = 3;
					foreach ( VcTime time in vcSolution.EachTime() )
					{
						LessonBlockContent content3 = vcTimeMatrix[time];
						if ( content3 != null )
						{
							array3[nCol3] = content3.Render(classroom, exportCfg);
						}
						nCol3++;
					}
					Int32 classroomLessonNo = 1;
					foreach ( EnVCLesson enVCLesson3 in lessons )
					{
						// A lesson belongs to this row when the classroom's AutoId is among its
						// classroom ids.
						if ( enVCLesson3.EachClassroomId().Any(id => id == classroom.AutoId) )
						{
							List<EnVCSquad> squads2 = new List<EnVCSquad>();
							foreach ( long squadId in enVCLesson3.EachSquadId() )
							{
								squads2.Add(dataProviderBaseData.TryGetSquad(squadId));
							}
							List<EnVCTeacher> teachers2 = new List<EnVCTeacher>();
							foreach ( long teacherId in enVCLesson3.EachTeacherId() )
							{
								teachers2.Add(dataProviderBaseData.TryGetTeacher(teacherId));
							}
							EnVCSubject enVCSubject3 = (enVCLesson3.Subject1Id <= 0) ? null : dataProviderBaseData.TryGetSubject(enVCLesson3.Subject1Id);
							array3[nCol3] = "、".Join(squads2, (EnVCSquad s) => s.Name);
							array3[nCol3 + 1] = "、".Join(teachers2, (EnVCTeacher t) => t.Name);
							array3[nCol3 + 2] = enVCSubject3 == null ? null : enVCSubject3.Name;
							nCol3 += 3;
							classroomLessonNo++;
							// Lessons past the 24th for this classroom are dropped, as in the
							// other tables.
							if ( classroomLessonNo > 24 )
							{
								break;
							}
						}
					}
					dataTable3.Rows.Add(array3);
				}
			}
		}
		// The order in which the tables are added fixes the indexes used by the three document
		// exports.
		return new DataSet
		{
			Tables = 
			{
				dataTable,
				dataTable2,
				dataTable3
			}
		};
	}
}
