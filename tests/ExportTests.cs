using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using NPOI.SS.UserModel;
using TorsaRen.ExcelImportExport.ByAspose;
using TorsaRen.Framework.GridBind.WinForm;
using View.ClientUI.Class.Export;
using View.ClientUI.New.Print;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

/// <summary>
/// The export jobs of the client through the Aspose stand-ins: a grid's 保存结果到Excel, a squad timetable to Excel
/// (ExportHelper) and to a Word template (TimetableExporter), each file read back with NPOI or Open XML.
/// </summary>
public class ExportTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public ExportTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose() => ClientKit.EndDialogWatch();

    [Fact]
    public void TeacherBaseMngGrid_SavedToExcel_ReadsBackCellByCell_AndAnUnwritablePathIsReportedNotThrown()
    {
        SolutionEngine engine = ClientKit.OpenNewSolution("t_export_grid");
        long sid = engine.Solution.AutoId;
        engine.BaseDataMng.TeacherMng.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = "张明", ShortName = "张", Telephone = "13800000001" });
        engine.BaseDataMng.TeacherMng.AddTeacher(new EnVCTeacher { SolutionId = sid, Name = "李华", ShortName = "李", InJobStatus = 1 });
        engine.TrySynchronizationClientModule();
        // VC3MainFm's start sets these two through VCClientAppCommon's own start-up.
        typeof(VCClientAppCommon).GetProperty("UserEnv").SetValue(null, new UserEnvironmentImpl());
        typeof(VCClientAppCommon).GetProperty("BindToExcel").SetValue(null, new BindToExcelImpl());

        using (var fm = new TeacherBaseMng())
        {
            fm.Show();
            var bind = (GridViewBind<EnVCTeacher>)Field(fm, "gradeTeacherGridViewBind");
            var grid = (DataGridView)Field(fm, "TeacherGrid");
            string file = Path.Combine(dir, "教师.xlsx");
            var saved = bind.ExportToExcel(file);
            Assert.True(saved.Key, saved.Text);

            ISheet sheet = ReadSheet(file);
            List<DataGridViewColumn> shown = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).ToList();
            Assert.Equal(shown.Select(c => c.HeaderText), Texts(sheet.GetRow(0), shown.Count));
            Assert.Equal(2, grid.Rows.Count);
            for (int r = 0; r < grid.Rows.Count; r++)
                Assert.Equal(shown.Select(c => Convert.ToString(grid[c.Index, r].Value)), Texts(sheet.GetRow(r + 1), shown.Count));
            Assert.Null(sheet.GetRow(3));
            Assert.Contains("张明", Texts(sheet.GetRow(1), shown.Count));
            Assert.Contains("13800000001", Texts(sheet.GetRow(1), shown.Count));
            Assert.Contains("李华", Texts(sheet.GetRow(2), shown.Count));

            var failed = bind.ExportToExcel(Path.Combine(dir, "无此目录", "教师.xlsx"));
            Assert.False(failed.Key);
            Assert.False(string.IsNullOrEmpty(failed.Text));
            fm.Close();
        }
    }

    /// <summary>Also the one timetable on screen, as ScheduleEditPanel's 导出Excel button exports it.</summary>
    [Fact]
    public void SquadTimetable_ExportedByExportHelper_HasTheSquadTheDaysAndTheLessonsInTheirCells()
    {
        SolutionEngine engine = ClientKit.OpenNewSolution("t_export_squad");
        ClientKit.Timetable t = ClientKit.BuildTimetable(engine);
        engine = ClientKit.Reopen(engine);
        // As ScheduleBatchExportFm takes it, showing names.
        VcViewConfigItem config = engine.SolutionCfg.UICfg[typeof(EnVCSquad)].Clone();
        config.PagerType = ExcelSettingType.单A4横向;
        config.Subject = ViewPropertyKind.Name;
        config.Teacher = ViewPropertyKind.Name;
        string file = Path.Combine(dir, "班级课表.xlsx");

        Assert.True(ExportHelper.ExportToExcel(new List<IRootEntity> { t.Squad1, t.Squad2 }, config, file, TreeTypeEnum.班级));

        IWorkbook book;
        using (var stream = File.OpenRead(file))
            book = WorkbookFactory.Create(stream);
        Assert.Equal(new[] { "1班", "2班" }, new[] { 0, 1 }.Select(i => book.GetSheetName(i)));
        ISheet sheet = book.GetSheet("1班");
        Assert.Equal(engine.Solution.SchoolName + engine.Solution.Name, Text(sheet, 0, 0));
        Assert.StartsWith("1班 课程表", Text(sheet, 1, 0));
        Assert.Equal(new[] { "星期一", "星期二", "星期三", "星期四", "星期五" }, Enumerable.Range(1, 5).Select(c => Text(sheet, 2, c)));
        // Rows: 3 早读1, 5-8 上午1-4, 10 中午1, 12-14 下午1-3, 16 晚自习1 (a spacer row after each part of the day).
        Assert.StartsWith("语文", Text(sheet, 3, 1));
        Assert.StartsWith("语文", Text(sheet, 5, 1));
        Assert.StartsWith("数学", Text(sheet, 10, 1));
        Assert.Contains("李", Text(sheet, 10, 1));
        Assert.Contains("王", Text(sheet, 10, 1));
        Assert.StartsWith("数学", Text(sheet, 12, 3));
        Assert.StartsWith("语文", Text(sheet, 16, 2));
        Assert.Equal("", Text(sheet, 5, 2));
        sheet = book.GetSheet("2班");
        Assert.StartsWith("数学", Text(sheet, 10, 1));
        Assert.StartsWith("语文(单", Text(sheet, 6, 4));
        Assert.Equal("", Text(sheet, 3, 1));

        file = Path.Combine(dir, "1班.xlsx");
        Assert.True(ExportHelper.ExportToExcel(t.Squad1, config, "", TreeTypeEnum.班级, file));
        sheet = ReadSheet(file);
        Assert.Equal("1班", sheet.SheetName);
        Assert.StartsWith("数学", Text(sheet, 10, 1));
    }

    [Fact]
    public void SquadTimetable_TimetableExporterFillsADocxTemplate_OneCopyPerSquad_AndLeavesNoMergeField()
    {
        SolutionEngine engine = ClientKit.OpenNewSolution("t_export_word");
        ClientKit.Timetable t = ClientKit.BuildTimetable(engine);
        engine = ClientKit.Reopen(engine);
        string template = Path.Combine(dir, "模板.docx"), output = Path.Combine(dir, "班级课表.docx");
        using (var doc = WordprocessingDocument.Create(template, WordprocessingDocumentType.Document))
        {
            doc.AddMainDocumentPart().Document = new W.Document(new W.Body(
                Paragraph("班级：", ComplexField("班级名称")),
                Paragraph(SimpleField("课程1"), " ", SimpleField("班级1"), " ", SimpleField("班主任1")),
                Paragraph(SimpleField("课程2"), " ", SimpleField("班级2"), " ", SimpleField("班主任2")),
                Paragraph("星期一上午第1节：", SimpleField("星期一上午第1节")),
                Paragraph("校长：", SimpleField("校长"))));
        }
        var groups = new List<TorsaRen.Extend.Values<string, IList<EntityIdf>>>
        {
            new TorsaRen.Extend.Values<string, IList<EntityIdf>> { V0 = "高一", V1 = new List<EntityIdf> { new EntityIdf(t.Squad1), new EntityIdf(t.Squad2) } }
        };
        Type type = typeof(VC4WinFmApp).Assembly.GetType("TimetableExporter");
        object exporter = Activator.CreateInstance(type, new object[] { engine });

        var result = (TorsaRen.Extend.KeyText<bool>)type.GetMethod("ExportSquadDocument").Invoke(exporter, new object[] { output, template, groups, null });

        Assert.True(result.Key, result.Text);
        using (var doc = WordprocessingDocument.Open(output, false))
        {
            W.Body body = doc.MainDocumentPart.Document.Body;
            Assert.Empty(body.Descendants<W.SimpleField>());
            Assert.Empty(body.Descendants<W.FieldCode>());
            Assert.Empty(body.Descendants<W.FieldChar>());
            Assert.DoesNotContain("MERGEFIELD", body.OuterXml);
            string[] texts = body.Descendants<W.Paragraph>().Select(p => p.InnerText).ToArray();
            Assert.Equal(10, texts.Length);
            Assert.Equal(new[] { "班级：1班", "班级：2班" }, new[] { texts[0], texts[5] });
            Assert.Equal(new[] { "数学 李、王 4", "语文 王 5" }, new[] { texts[1], texts[2] }.OrderBy(x => x));
            Assert.Equal(new[] { "数学 李、王 4", "语文 王 3" }, new[] { texts[6], texts[7] }.OrderBy(x => x));
            // The solution's view config (SolutionMng.AddSolution) puts each part of a lesson on a line of its own.
            W.Paragraph monday1 = body.Descendants<W.Paragraph>().ElementAt(3);
            Assert.Equal("星期一上午第1节：1语王", monday1.InnerText);
            Assert.Equal(2, monday1.Descendants<W.Break>().Count());
            Assert.Equal("星期一上午第1节：", texts[8]);
            Assert.Equal(new[] { "校长：", "校长：" }, new[] { texts[4], texts[9] });
        }
    }

    static object Field(object owner, string name) =>
        owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

    static ISheet ReadSheet(string file)
    {
        using (var stream = File.OpenRead(file))
            return WorkbookFactory.Create(stream).GetSheetAt(0);
    }

    static IEnumerable<string> Texts(IRow row, int count) => Enumerable.Range(0, count).Select(c => CellText(row.GetCell(c)));

    static string Text(ISheet sheet, int row, int column) => sheet.GetRow(row) == null ? "" : CellText(sheet.GetRow(row).GetCell(column));

    static string CellText(ICell cell)
    {
        if (cell == null)
            return "";
        switch (cell.CellType)
        {
            case CellType.Numeric: return cell.NumericCellValue.ToString();
            case CellType.Boolean: return cell.BooleanCellValue.ToString();
            default: return cell.StringCellValue;
        }
    }

    static W.Paragraph Paragraph(params object[] parts) =>
        new W.Paragraph(parts.SelectMany(p => p as OpenXmlElement[] ?? new[] { p as OpenXmlElement ?? new W.Run(new W.Text((string)p) { Space = SpaceProcessingModeValues.Preserve }) }));

    static W.SimpleField SimpleField(string name) =>
        new W.SimpleField(new W.Run(new W.Text("«" + name + "»"))) { Instruction = " MERGEFIELD " + name + " \\* MERGEFORMAT " };

    /// <summary>The begin / code / separate / shown text / end form Word itself saves a merge field in.</summary>
    static OpenXmlElement[] ComplexField(string name) => new OpenXmlElement[]
    {
        new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.Begin }),
        new W.Run(new W.FieldCode(" MERGEFIELD " + name + " ") { Space = SpaceProcessingModeValues.Preserve }),
        new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.Separate }),
        new W.Run(new W.Text("«" + name + "»")),
        new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.End })
    };
}
