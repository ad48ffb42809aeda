/*
 * Routes function codes to their dialogs and guards unsaved solution work. ExecuteOpenForm
 * switches on a code and opens the matching modal form, and after many of these dialogs it calls
 * VC4WinFmApp.TrySynchronizationClientModule. Solution commands create, open, save as or edit the
 * solution held by VC4WinFmApp.SolutionEngine. SaveSolutionChange asks the user about pending
 * changes, and its bool tells the caller whether to go on. Codes the switch does not know produce
 * an error naming the function from FunctionList.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.Export;
using CalnoVia.MINEREX4.ClientUI.S1_BaseDataMng;
using CalnoVia.MINEREX4.ClientUI.S2_LessonImport_YunXiao;
using CalnoVia.MINEREX4.ClientUI.S2_LessonMng;
using CalnoVia.MINEREX4.ClientUI.S2_LessonMng2;
using CalnoVia.MINEREX4.ClientUI.S3_RuleMng;
using CalnoVia.MINEREX4.ClientUI.VC3;
using TorsaRen.Extend;
using System.Windows.Forms;
using CalnoVia.MINEREX4.ClientUI.S0_SolutionMng;
using CalnoVia.MINEREX4.NewUI;
using CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange;

internal static class HandleBaseHelper
{
    /// <summary>
    /// Returns true when the caller may continue: no engine is loaded, nothing is modified, the
    /// save succeeded, or the user chose neither OK nor Cancel, in which case the changes stay
    /// unsaved. Returns false when the save fails or the user cancels.
    /// </summary>
    public static bool SaveSolutionChange()
    {
        if (VC4WinFmApp.SolutionEngine == null || !VC4WinFmApp.SolutionEngine.scheduleMngImpl.IsModified)
            return true;

        DialogResult result = ExUI.ConfirmYesNoCancel(StringTable.StringTable.x18ZyIKtY(9066) + VC4WinFmApp.SolutionEngine.Solution.Name + StringTable.StringTable.x18ZyIKtY(9076));
        if (result == DialogResult.OK)
        {
            KeyText<bool> saved = VC4WinFmApp.SolutionEngine.SaveSolutionChange();
            // A failed save shows the returned Text after a StringTable prefix and blocks the
            // caller.
            if (!saved.Key)
            {
                ExUI.ShowErrInfo(StringTable.StringTable.x18ZyIKtY(9108) + saved.Text);
                return false;
            }
            return true;
        }
        if (result == DialogResult.Cancel)
            return false;
        return true;
    }

    /// <summary>
    /// Each case opens one modal dialog. The method returns nothing, so errors found here are
    /// reported to the user through ExUI rather than passed back to the caller.
    /// </summary>
    public static void ExecuteOpenForm(int code)
    {
        switch (code)
        {
            case 1001:
            {
                // Pending changes are settled before a new solution is created, and a false result
                // aborts without opening the editor.
                if (!SaveSolutionChange()) return;
                SolutionEditFm editFm = new SolutionEditFm();
                if (editFm.ShowDialog() == DialogResult.OK)
                    VC4WinFmApp.OpenSolution(editFm.GetSavedSolution());
                break;
            }
            case 1003:
            {
                SolutionMngFm mngFm = new SolutionMngFm();
                // The chosen solution is opened only when no solution is loaded or its AutoId
                // differs from the current one, so picking the already open solution does nothing.
                if (mngFm.ShowDialog() == DialogResult.OK
                    && (VC4WinFmApp.SolutionEngine == null || VC4WinFmApp.SolutionEngine.Solution.AutoId != mngFm.GetSolution().AutoId))
                {
                    VC4WinFmApp.OpenSolution(mngFm.GetSolution());
                }
                break;
            }
            case 1008:
            {
                // Save as needs a loaded solution; without one the command does nothing. The name
                // dialog starts with the current solution's name.
                if (VC4WinFmApp.SolutionEngine == null || VC4WinFmApp.SolutionEngine.Solution == null) return;
                SolutionNameInputFm nameFm = new SolutionNameInputFm();
                nameFm.SetDefaultSolutionName(VC4WinFmApp.SolutionEngine.Solution.Name);
                if (nameFm.ShowDialog() != DialogResult.OK) return;
                KeyText<EnVCSolution> saveAs = VC4WinFmApp.SolutionEngine.SaveAs(nameFm.GetDefaultSolutionName());
                // SaveAs signals failure with a null Key and gives the reason in Text.
                if (saveAs.Key == null)
                {
                    ExUI.ShowErrInfo(StringTable.StringTable.x18ZyIKtY(9132) + saveAs.Text);
                    return;
                }
                // If the user did not ask to open the copy, only a message with the new name is
                // shown and the current solution stays open.
                if (!nameFm.GetOpenItRequested())
                {
                    ExUI.ShowInfo(StringTable.StringTable.x18ZyIKtY(9164) + nameFm.GetDefaultSolutionName());
                    return;
                }
                // The copy is opened through VC3MainFm with a new EnVCSolution carrying only the
                // saved copy's AutoId.
                VC3MainFm.Instance.OpenSolution(new EnVCSolution { AutoId = saveAs.Key.AutoId });
                ExUI.ShowInfo(StringTable.StringTable.x18ZyIKtY(9190));
                break;
            }
            case 1009:
            {
                // Edits the loaded solution's details. After a successful UpdateSolution the
                // engine reloads the solution so it reflects the edit; otherwise the error Text is
                // shown.
                SolutionEditFm editFm = new SolutionEditFm();
                editFm.SetOriginalSolution(VC4WinFmApp.SolutionEngine.Solution);
                if (editFm.ShowDialog() != DialogResult.OK) return;
                KeyText<bool> updated = VC4WinFmApp.SolutionMng.UpdateSolution(editFm.GetSavedSolution());
                if (updated.Key)
                {
                    VC4WinFmApp.SolutionEngine.ReloadSolution();
                    return;
                }
                ExUI.ShowErrInfo(StringTable.StringTable.x18ZyIKtY(9216) + updated.Text);
                break;
            }
            case 1010:
                // The view style event is raised only when the configuration dialog closes with
                // OK, so a cancelled dialog leaves the views as they are; case 9005 does the same.
                if (new ConfigFm_Schedule().ShowDialog() == DialogResult.OK)
                    VC4WinFmApp.UIRoot.OnUIEvent(null, new UIEventArgs { Kind = UIEventKind.ViewStyleChanged });
                break;
            // Each dialog from here to case 5005 is followed by TrySynchronizationClientModule,
            // whatever the dialog returns.
            case 3001:
                new BaseDataMngFm().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 3009:
                new BaseDataImportFm().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 4001:
                new LessonMngFm2().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 4002:
                new SetManagerFm_Squad().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 4003:
                new MeetingMngFm().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 4101:
                new LessonImportFm().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 4102:
                new LsnMatrixImportFm().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 4103:
                new YunXiaoImportFm().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 4901:
                new GradeLessonMngFm().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 4902:
                new SetLessonResourceFm().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 4903:
                new LessonMngFm().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 5001:
                new EntityRuleFm_BaseData().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 5002:
                new TimeCellSetupFm_DblLessonStart().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 5003:
                new TimeCellSetupFm_SquadManagerFixed().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 5004:
                new EntityRuleFm_GradeLesson().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            case 5005:
                new EntityRuleFm_AtypicalLesson().ShowDialog();
                VC4WinFmApp.TrySynchronizationClientModule();
                break;
            // From here on the dialogs are shown without the synchronization call, apart from the
            // view style event that 9005 raises.
            case 5901:
                new LessonAbsRuleAnalysisFm().ShowDialog();
                break;
            case 5902:
                new EntityAbsRuleAnalysisFm().ShowDialog();
                break;
            case 6003:
                new LockActMngFm().ShowDialog();
                break;
            case 7004:
                new ExportToWordSqdFm().ShowDialog();
                break;
            case 7005:
                new ExportToWordTchFm().ShowDialog();
                break;
            case 8001:
                new QueryTeacherByTimeFm().ShowDialog();
                break;
            case 8011:
                new LsnActCountFm_Teacher().ShowDialog();
                break;
            case 8012:
                new LsnActCountFm_Squad().ShowDialog();
                break;
            case 9005:
                if (new ConfigFm_Color().ShowDialog() == DialogResult.OK)
                    VC4WinFmApp.UIRoot.OnUIEvent(null, new UIEventArgs { Kind = UIEventKind.ViewStyleChanged });
                break;
            case 9006:
                new ConfigFm_DefaultPath().ShowDialog();
                break;
            // These codes are accepted and do nothing, so they do not reach the error in the
            // default case.
            case MenuItemId.HkbBq:
            case MenuItemId.WzXzb:
            case MenuItemId.XzbZz:
            case MenuItemId.WzHkb:
            case MenuItemId.HkbZz:
            case 9001:
            case 9002:
            case 9003:
                break;
            default:
                // Any other code shows an error built around the node text that
                // FunctionList.GetNodeText returns for it.
                ExUI.ShowErrInfo(StringTable.StringTable.x18ZyIKtY(9248) + FunctionList.GetNodeText(code) + StringTable.StringTable.x18ZyIKtY(9258));
                break;
        }
    }
}
