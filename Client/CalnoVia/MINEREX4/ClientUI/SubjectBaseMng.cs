/*
 * Shows subjects in a grid through a binder and filters them by the name box. Each action (add,
 * edit, batch add, delete, Excel import, reorder, short-name rewrite) writes through the subject
 * manager and then reloads the grid. Most actions then set the edit, delete and move controls from
 * whether anything is selected. The binder is only created in the Load handler, so
 * LoadSubjectGridView and every handler that touches subjectGridViewBind need Load to have run
 * first. Closing the form always attempts a client module synchronization.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate;

namespace CalnoVia.MINEREX4.ClientUI
{
    public partial class SubjectBaseMng : Form
    {
        /// <summary>
        /// Null until SubjectBaseMng_Load runs. It supplies the data source, current item and
        /// selection that every handler reads.
        /// </summary>
        private IGridViewBind<EnVCSubject> subjectGridViewBind;

        public SubjectBaseMng()
        {
            InitializeComponent();
        }

        private void SubjectAddTs_Click(object sender, EventArgs e)
        {
            SubjectEditFm fm = new SubjectEditFm();
            fm.BaseForm = this;
            fm.ShowDialog();
            LoadSubjectGridView();
            InitToolButton();
        }

        private void SubjectEditTs_Click(object sender, EventArgs e)
        {
            SubjectEditFm fm = new SubjectEditFm();
            fm.BaseForm = this;
            // The dialog edits the binder's current subject, not the whole multi-row selection.
            fm.SetSubject(subjectGridViewBind.Current);
            if (fm.ShowDialog() == DialogResult.OK)
            {
                LoadSubjectGridView();
                // A reload binds fresh objects, so the edited subject is found again by AutoId,
                // not by reference. If no row matches, FirstOrDefault sets Current to null.
                this.subjectGridViewBind.Current = this.subjectGridViewBind.DataSource.Where(item => item.AutoId == fm.TkSevSubject.AutoId).FirstOrDefault();
            }
            InitToolButton();
        }

        private void SubjectDeleteTs_Click(object sender, EventArgs e)
        {
            string stuNames = subjectGridViewBind.SelectedObjects.GetAllName();
            if (VC4WinFmApp.Confirm("是否确定要删除：" + stuNames + " 等几个科目？"))
            {
                // Subjects are deleted one at a time. A failed delete shows its error and the loop
                // goes on with the rest, and the grid reloads afterwards either way.
                foreach (var item in subjectGridViewBind.SelectedObjects)
                {
                    var result = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.DeleteSubject(item);
                    if (result.Key == false) ExUI.ShowErrInfo("删除数据失败 " + result.Text);
                }
                LoadSubjectGridView();
                InitToolButton();
            }
        }

        private void SubjectBaseMng_Load(object sender, EventArgs e)
        {
            // The binder must exist before LoadSubjectGridView. Setting SelectedIndex to 0 can
            // raise comSubject_SelectedIndexChanged, which ignores index 0, so no short names are
            // rewritten on load.
            subjectGridViewBind = new GridViewBind<EnVCSubject>(this.SubjectGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            this.comSubject.SelectedIndex = 0;
            LoadSubjectGridView();

            // For sellers, both Excel export and Excel import are switched off.
            if(AgencyInfo.IsSeller)
            {
                this.btnExport.Enabled = false;
                this.btnImpExcel.Enabled = false;
            }
        }

        /// <summary>
        /// 批量添加  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SubjectAddSomeTs_Click(object sender, EventArgs e)
        {
            S1_BaseDataMng.SubjectAddSomeFm subjectAddSomeFm = new S1_BaseDataMng.SubjectAddSomeFm();
            subjectAddSomeFm.ShowDialog();
            LoadSubjectGridView();
            InitToolButton();
        }

        private void SubjectGrid_SelectionChanged(object sender, EventArgs e)
        {
            InitToolButton();
        }

        private void SubjectGrid_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a row goes through the edit button's click path.
            SubjectEditBtn.ControlClick();
        }

        public void LoadSubjectGridView()
        {
            // The name box text is the query filter, and the result passes through ReSequence
            // before it is bound.
            IList<EnVCSubject> listSubject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.QuerySubject(this.txtName.Text);
            subjectGridViewBind.Binding(listSubject.ReSequence());
        }

        private void InitToolButton()
        {
            // All four controls follow one flag, so edit, delete, move up and move down are
            // enabled together only when rows are selected.
            SubjectEditBtn.Enabled = subjectGridViewBind.HasSelected;
            SubjectDeleteBtn.Enabled = SubjectEditBtn.Enabled;
            this.linkDown.Enabled = SubjectEditBtn.Enabled;
            this.linkUp.Enabled = SubjectEditBtn.Enabled;
        }

        private void SubjectBaseMng_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whatever the reason, and never cancels it.
            VC4WinFmApp.TrySynchronizationClientModule();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            string name = VC4WinFmApp.SolutionEngine.Solution.Name;
            // Dots in the solution name become underscores, so "A.B" gives the default file name
            // "A_B-科目.xls". A null or empty name gives "-科目.xls".
            if (!string.IsNullOrEmpty(name)) name = name.Replace('.', '_');
            string excelName = ExFileDialog.GetSaveFileName("导出试题数据", name + "-科目.xls", VC4WinFmApp.Path_ScheduleOutput);

            if (!string.IsNullOrEmpty(excelName))
            {
                // Exports the bound list, so only subjects that match the name filter are written.
                var list = this.subjectGridViewBind.DataSource;
                TorsaRen.ExcelImportExport.ByAspose.ExcelImportExportImpl impl = new TorsaRen.ExcelImportExport.ByAspose.ExcelImportExportImpl();
                var result = impl.ExportPlane(excelName, list, true);

                if (result.Key)
                    ExUI.ShowInfo("导出数据到文件成功！\n" + excelName);
                else
                    ExUI.ShowErrInfo("导出数据到文件失败！" + result.Text);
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

        private void ChangeSquence(bool isUp =true)
        {
            EnVCSubject current = this.subjectGridViewBind.CurrentSelect;
            if (current != null)
            {
                // When GetChangeItem returns the current subject itself (same AutoId), nothing is
                // swapped or saved.
                EnVCSubject changeItem = current.GetChangeItem(this.subjectGridViewBind.DataSource, isUp);
                if (changeItem.AutoId != current.AutoId)
                {
                    // If the update fails, nothing is shown and the grid is not reloaded.
                    var ret = current.UpdateSequence(changeItem, VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubjectBuf());
                    if (ret.Key)
                    {
                        LoadSubjectGridView();
                        this.subjectGridViewBind.Current = this.subjectGridViewBind.DataSource.Where(item => item.AutoId == current.AutoId).FirstOrDefault();
                    }
                }
            }
        }

        private void btnImpExcel_Click(object sender, EventArgs e)
        {
            View.ClientUI.New.BaseMsg.Imp.SubjectImpFm fm = new View.ClientUI.New.BaseMsg.Imp.SubjectImpFm();
            if (fm.ShowDialog() == DialogResult.OK)
            {
                LoadSubjectGridView();
            }
        }

        private void comSubject_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Index 0 means leave short names unchanged. Any other choice rewrites ShortName for
            // every subject from ListSubject, ignoring the name filter, and saves each one through
            // ModifySubject.
            if (this.comSubject.SelectedIndex > 0)
            {
                var subList = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
                switch (this.comSubject.SelectedIndex)
                {
                    case 1:
                        foreach (var item in subList)
                        {
                            // The first character becomes the short name, so "数学" gives "数".
                            item.ShortName = item.Name.Substring(0, 1);
                            VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ModifySubject(item);
                        }
                        break;
                    case 2:
                        foreach (var item in subList)
                        {
                            // Names shorter than two characters keep their existing short name.
                            // "数学" gives "学".
                            if(item.Name.Length >= 2)
                            {
                                item.ShortName = item.Name.Substring(item.Name.Length - 1, 1);
                                VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ModifySubject(item);
                            }
                        }

                        break;
                    case 3:
                        foreach (var item in subList)
                        {
                            string firstChar = TorsaRen.Hzpy.PinYinHelper.GetFirtChart(item.Name);
                            if(firstChar == null)
                            {
                                // This break leaves the foreach, not the switch, so the first null
                                // pinyin result stops every later subject from being updated.
                                // Subjects already saved keep their new short names.
                                break;
                            }
                            item.ShortName = firstChar;
                            VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ModifySubject(item);
                        }
                        break;
                    default:
                        break;
                }
                LoadSubjectGridView();
            }
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // The grid is requeried on every keystroke in the name box.
            LoadSubjectGridView();
        }
    }
}
