/*
 * A teacher management form that lists teachers of type HasLesson from the current solution's
 * teacher manager and lets the user add, edit, delete, reorder, import, export and set short names
 * in bulk. Teachers are queried by the name box, filtered by the status combo, given group and
 * subject data, resequenced and bound to the grid through gradeTeacherGridViewBind. Each handler
 * that changes data then calls LoadTeacherGridView to rebind, and most also call InitToolButton so
 * the buttons follow the selection. The binding is created in the Load handler, so the handlers
 * that use it need Load to have run first.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data.Common;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.ExcelImportExport.ByAspose;
using TorsaRen.Framework;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Hzpy;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using View.ClientUI.Class;
using View.ClientUI.New.Common;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate;

public partial class TeacherBaseMng : Form
{
    /// <summary>
    /// Shared by every handler for the bound list, the current row and the selection; it stays null
    /// until TeacherBaseMng_Load creates it.
    /// </summary>
    private IGridViewBind<EnVCTeacher> gradeTeacherGridViewBind;

    public TeacherBaseMng()
    {
        InitializeComponent();
    }

    private void TeacherAddTs_Click(object sender, EventArgs e)
    {
        TeacherEditFm teacherEditFm = new TeacherEditFm();
        teacherEditFm.BaseForm = this;
        teacherEditFm.ShowDialog();
        // The grid is reloaded whatever the dialog returns, so a teacher saved inside the dialog
        // shows up even if the dialog is then cancelled.
        LoadTeacherGridView();
        InitToolButton();
    }

    private void TeacherEditTs_Click(object sender, EventArgs e)
    {
        TeacherEditFm teacherEditFm = new TeacherEditFm();
        teacherEditFm.BaseForm = this;
        // The edit dialog starts from the grid's current row; with nothing selected the edit
        // button is disabled by InitToolButton.
        teacherEditFm.SetOldTeacher(gradeTeacherGridViewBind.Current);
        if (teacherEditFm.ShowDialog() == DialogResult.OK)
        {
            LoadTeacherGridView();
            // Rebinding replaces the data source, so the edited teacher is selected again by
            // passing a predicate that matches its AutoId.
            gradeTeacherGridViewBind.Current = TelriRio2.FirstOrDefault(gradeTeacherGridViewBind.DataSource, item => item.AutoId == teacherEditFm.GetOldTeacher().AutoId);
        }
        InitToolButton();
    }

    private void TeacherDeleteTs_Click(object sender, EventArgs e)
    {
        string allName = ViewEntityHelper.GetAllName(gradeTeacherGridViewBind.SelectedObjects);
        if (VC4WinFmApp.Confirm("确认要删除教师:" + allName + "?"))
        {
            // Each selected teacher is deleted on its own; a failure shows its message and the
            // loop moves on, and the grid is reloaded once after all attempts.
            foreach (var item in gradeTeacherGridViewBind.SelectedObjects)
            {
                KeyText<bool> keyText = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.DeleteTeacher(item);
                if (!keyText.Key)
                {
                    ExUI.ShowErrInfo("删除失败," + keyText.Text);
                }
            }
            LoadTeacherGridView();
            InitToolButton();
        }
    }

    private void TeacherAddSomeTs_Click(object sender, EventArgs e)
    {
        TeacherWizardFm teacherAddSomeFm = new TeacherWizardFm();
        teacherAddSomeFm.ShowDialog();
        LoadTeacherGridView();
        InitToolButton();
    }

    private void TeacherGrid_SelectionChanged(object sender, EventArgs e)
    {
        InitToolButton();
    }

    private void TeacherGrid_DoubleClick(object sender, EventArgs e)
    {
        // Double-click goes through the edit button's click, so both take the same edit path.
        ExControl.ControlClick(TeacherEditBtn);
    }

    private void TeacherBaseMng_Load(object sender, EventArgs e)
    {
        // Must run before the combo indexes are set below, because setting comStatus raises its
        // SelectedIndexChanged handler, which rebinds through this object.
        gradeTeacherGridViewBind = new GridViewBind<EnVCTeacher>(TeacherGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

        LoadTeacherGridView();
        // Index 0 is ignored by comShortName_SelectedIndexChanged, so this resets the combo
        // without changing any teacher.
        comShortName.SelectedIndex = 0;
        comStatus.SelectedIndex = 0;
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);

        // Sellers cannot use Excel export or import.
        if (AgencyInfo.IsSeller)
        {
            btnExport.Enabled= false;
            btnImpExcel.Enabled= false;
        }
    }

    private void InitToolButton()
    {
        // Edit, delete, move up and move down are all enabled only while a row is selected.
        TeacherEditBtn.Enabled = gradeTeacherGridViewBind.HasSelected;
        TeacherDeleteBtn.Enabled = TeacherEditBtn.Enabled;
        linkDown.Enabled= TeacherEditBtn.Enabled;
        linkUp.Enabled= TeacherEditBtn.Enabled;
    }

    public void LoadTeacherGridView()
    {
        // Name text filters the query itself; status filtering is done afterwards in memory.
        IList<EnVCTeacher> oTeachers= VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.QueryTeacher(txtName.Text, null, TeacherType.HasLesson);
        if (comStatus.SelectedIndex > 0)
        {
            // Index 0 keeps every teacher; index 1 keeps InJobStatus 0 and index 2 keeps
            // InJobStatus 1.
            var nStatus = comStatus.SelectedIndex - 1;
            oTeachers = TelriRio2.ToList(TelriRio2.Where(oTeachers, item => item.InJobStatus == nStatus));
        };
        TeacherMsgHelper.InitTeacherGroup(oTeachers);
        TeacherMsgHelper.InitTeacherSubject(oTeachers);
        // Group and subject data are filled in before binding so the group and subject columns
        // have values; the list is resequenced before it is bound.
        gradeTeacherGridViewBind.Binding(SequenceHelper.ReSequence(oTeachers));
    }

    private void TeacherBaseMng_FormClosing(object sender, FormClosingEventArgs e)
    {
        VC4WinFmApp.TrySynchronizationClientModule();
    }

    private void btnExport_Click(object sender, EventArgs e)
    {
        string defaultName= VC4WinFmApp.SolutionEngine.Solution.Name;
        if (!string.IsNullOrEmpty(defaultName)) defaultName = defaultName.Replace('.', '_');

        // Dots in the solution name become underscores in the suggested file name, so a solution
        // "A.B" suggests "A_B-教师信息".
        string fname = ExFileDialog.GetSaveFileName("导出教师", defaultName + "-教师信息", VC4WinFmApp.Path_ScheduleOutput);
        if (!string.IsNullOrEmpty(fname))
        {
            // Exports the bound list, so the current name and status filters apply to the file.
            IList<EnVCTeacher> oTeachers = gradeTeacherGridViewBind.DataSource;

            var excelMng= new ExcelImportExportImpl();
            var kv= excelMng.ExportPlane(fname, oTeachers, true);
            if (kv.Key)
            {
                ExUI.ShowInfo("导出教师信息成功:"+fname);
            }
            else
            {
                ExUI.ShowErrInfo("导出教师信息失败."+kv.Text);
            }
        }
    }

    private void linkUp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        ChangeSquence();
    }

    private void linkDown_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        ChangeSquence(false);
    }
    private void ChangeSquence(bool isUp = true)
    {
        EnVCTeacher current = gradeTeacherGridViewBind.CurrentSelect;
        if (current != null)
        {
            // 要变更的
            EnVCTeacher changeItem = SequenceHelper.GetChangeItem(current, gradeTeacherGridViewBind.DataSource, isUp);
            // When GetChangeItem returns the current teacher itself, there is nothing to swap and
            // nothing is saved.
            if (changeItem.AutoId != current.AutoId)
            {
                // 更新
                KeyText<bool> updateRst = SequenceHelper.UpdateSequence(current, changeItem, VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacherBuf());
                if (updateRst.Key == true)
                {
                    LoadTeacherGridView();
                    // Reselects the moved teacher by AutoId after the reload, so repeated clicks
                    // keep moving the same row.
                    gradeTeacherGridViewBind.Current = TelriRio2.FirstOrDefault(gradeTeacherGridViewBind.DataSource, item => item.AutoId == current.AutoId);
                }
            }
        }
    }

    private void btnSync_Click(object sender, EventArgs e)
    {
        SolutionChooseFm fm= new SolutionChooseFm();
        // The chosen solution cannot be the one currently open.
        fm.ExcludeThis= true;
        if(fm.ShowDialog()== DialogResult.OK)
        {
            if(fm.Solution != null)
            {
                WhereList whereList = new WhereList();
                whereList.Add(new WhereNodeInt("SolutionId", fm.Solution.AutoId));
                IList<EnVCTeacher> oTeachers = VC4WinFmApp.SolutionMng.QueryTeachers(whereList);

                IList<EnVCSubject> oSubjects = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();

                int iCnt = 0;
                int iCnt2 = 0;
                foreach(var notTeacher in oTeachers)
                {
                    // The local list is read again for every source teacher, so a teacher added
                    // earlier in this loop counts as existing and a repeated name in the source is
                    // added only once.
                    IList<EnVCTeacher> oLocalTeachers= VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.HasLesson);
                    EnVCTeacher oLocalTeacher= TelriRio2.FirstOrDefault(oLocalTeachers, item => item.Name == notTeacher.Name);
                    if (oLocalTeacher == null)
                    {
                        // Resetting AutoId and pointing SolutionId at the open solution makes the
                        // copy a new record in this solution.
                        notTeacher.AutoId= 0;
                        notTeacher.SolutionId= VC4WinFmApp.SolutionEngine.Solution.AutoId;
                        KeyText<EnVCTeacher> addRst=VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.AddTeacher(notTeacher);
                        // A non-null Key counts as a success; anything else shows the error and
                        // counts as a failure.
                        if(addRst.Key!= null)
                        {
                            iCnt++;
                        }
                        else
                        {
                            ExUI.ShowErrInfo(addRst.Text);
                            iCnt2++;
                        }
                    }
                }
                ExUI.ShowInfo("导入成功:"+iCnt+",失败:"+iCnt2);
                LoadTeacherGridView();
            }
        }

    }

    private void btnImpExcel_Click(object sender, EventArgs e)
    {
        TeacherImpFm fm= new TeacherImpFm();
        if(fm.ShowDialog()== DialogResult.OK)
        {
            LoadTeacherGridView();
        }
    }

    private void comShortName_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Index 0 is the prompt entry and changes nothing; the other entries rewrite ShortName for
        // every HasLesson teacher and save each one.
        if (comShortName.SelectedIndex > 0)
        {
            IList<EnVCTeacher> oTeachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.HasLesson);
            switch (comShortName.SelectedIndex)
            {
                case 1:
                    foreach (EnVCTeacher item in oTeachers)
                    {
                        // Drops the first character: "ABC" gives "BC".
                        item.ShortName = item.Name.Substring(1);
                        VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ModifyTeacher(item);
                    }
                    break;
                case 2:
                    foreach (EnVCTeacher item in oTeachers)
                    {
                        // Keeps only the first character: "ABC" gives "A".
                        item.ShortName = item.Name.Substring(0, 1);
                        VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ModifyTeacher(item);
                    }
                    break;
                case 3:
                    foreach (EnVCTeacher item in oTeachers)
                    {
                        // Single-character names keep their existing short name; "ABC" gives "C".
                        if(item.Name.Length >= 2)
                        {
                            item.ShortName = item.Name.Substring(item.Name.Length - 1, 1);
                            VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ModifyTeacher(item);
                        }
                    }
                    break;
                case 4:
                    foreach (EnVCTeacher item in oTeachers)
                    {
                        string ss= PinYinHelper.GetFirtChart(item.Name);
                        if (ss == null) break;

                        item.ShortName = ss;
                        VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ModifyTeacher(item);
                    }
                    break;
            }

            // Rebinds so the new short names appear in the grid.
            LoadTeacherGridView();
        }
    }

    private void txtName_TextChanged(object sender, EventArgs e)
    {
        // Reloads on every keystroke, so the grid tracks the name box as the user types.
        LoadTeacherGridView();
    }

    private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Status changes are applied by LoadTeacherGridView, which reads comStatus.SelectedIndex.
        LoadTeacherGridView();
    }
}
