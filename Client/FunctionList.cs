/*
 * Declares the function tree through FunNode attributes: the outer class is the root and each
 * nested class a node, with Rules holding a further SpecialRules node. GetNodeText returns the
 * Text of the tree node that FunTree finds for a code.
 */
using TorsaRen.Extend;
using TorsaRen.Framework;

[FunNode(Text = "功能列表")]
internal class FunctionList
{
    public static string GetNodeText(int code)
    {
        return FunTree<FunctionList>.GetTreeNode(code).Value.Text;
    }

    [FunNode(Text = "课表方案")]
    public class TimetableScheme
    {
    }

    [FunNode(Text = "基础数据")]
    public class BaseData
    {
    }

    [FunNode(Text = "课务安排")]
    public class LessonArrangement
    {
    }

    [FunNode(Text = "规则")]
    public class Rules
    {
        [FunNode(Text = "特殊规则")]
        public class SpecialRules
        {
        }
    }

    [FunNode(Text = "排课")]
    public class CourseScheduling
    {
    }

    [FunNode(Text = "输出")]
    public class Output
    {
    }

    [FunNode(Text = "统计与报表")]
    public class StatisticsAndReports
    {
    }

    [FunNode(Text = "系统设置")]
    public class SystemSettings
    {
    }
}
