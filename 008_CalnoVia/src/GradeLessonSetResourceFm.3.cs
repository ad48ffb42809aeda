using System.Windows.Forms;

/// <summary>
/// 年级课时集管理资源管理窗体
/// </summary>
internal partial class GradeLessonSetResourceFm : Form
{
}
