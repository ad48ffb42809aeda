/*
 * Dialog that adds several subjects at once from a multiline text box, one name per line. Load
 * attaches a FormMemoryImpl built from the client app config. All the work happens in FormClosing,
 * and only when the dialog closes with OK. There the lines are trimmed, de-duplicated in
 * first-seen order, turned into EnVCSubject records for the current solution, and passed to
 * SubjectMng.AddSubjectList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

using BLL = CalnoVia.MINEREX.BizLogic;
using W = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp;
using CalnoVia.MINEREX.BizLogic;

namespace CalnoVia.MINEREX4.ClientUI.S1_BaseDataMng
{
    /// <summary>
    /// 批量增加学科
    /// </summary>
    public partial class SubjectAddSomeFm : Form
    {

        #region 构造函数
        /// <summary>
        /// 批量增加学科
        /// </summary>
        public SubjectAddSomeFm()
        {
            InitializeComponent();
        }
        private void SubjectAddSomeFm_Load(object sender, EventArgs e)
        {
            TorsaRen.Extend.ControlEx.FormMemoryImpl fs = new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, BLL.VCClientAppCommon.ClientAppConfig);
           
        }
        #endregion
        /// <summary>
        /// 退出时
        /// </summary>
        private void SubjectAddSomeFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                List<string> list = new List<string>();
                // Blank lines are dropped here; lines holding only spaces are dropped after
                // trimming below.
                string[] sbjnamelst = textBox1.Text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                HashSet20<string> hs = new HashSet20<string>();
                foreach (var item in sbjnamelst)
                {
                    // Trim strips the edges, and Replace also removes any "\r" left inside a name.
                    string item1 = item.Trim().Replace("\r", "");
                    if (!string.IsNullOrEmpty(item1) && !hs.Contains(item1))
                    {
                        list.Add(item1);
                        hs.Add(item1);
                    }
                }
                List<EnVCSubject> lst = new List<EnVCSubject>();
                foreach (string item in list)
                    lst.Add(new EnVCSubject { Name = item, ShortName = item.Substring(0, 1), SolutionId = W.SolutionEngine.Solution.AutoId });
                // With nothing to add, the dialog closes with OK and no call is made.
                if (lst.Count == 0)
                    return;
                KeyText<bool> kt = W.SolutionEngine.BaseDataMng.SubjectMng.AddSubjectList(lst);
                if (kt.Key)
                    ExUI.ShowInfo("添加学科成功，批量添加成功的学科为：\n" + kt.Text);
                else
                {
                    ExUI.ShowErrInfo(kt.Text);
                    // Cancelling the close keeps the text in the box so the list can be corrected
                    // and resubmitted.
                    e.Cancel = true;
                }
            }
        }
    }
}
