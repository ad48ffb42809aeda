using System.Windows.Forms;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
/// <summary>
/// 年级课时集管理资源管理窗体
/// </summary>
internal partial class GradeLessonSetResourceFm : Form
{
}
}
