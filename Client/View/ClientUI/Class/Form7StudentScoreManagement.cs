/*
 * Declares shared types with no logic or state: flag and numbered enums, a struct that bundles
 * mouse, drag and context-menu handlers, and interfaces for items placed at a VcTime, cells that
 * host edit or lesson data, and text or PDF-printable items. Two delegates create timed and text
 * items.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;

/// <summary>
/// Each member is a distinct power of two, so sides combine with bitwise OR; for example, Left |
/// Top = 3 and Left | Right | Bottom = 13.
/// </summary>
[Flags]
internal enum BorderLocationEnum
{
    Left = 1,
    Top = 2,
    Right = 4,
    Bottom = 8
}
/// <summary>
/// As a struct, this type is copied on assignment, and the copy holds the same handler and menu
/// references; unassigned fields default to null.
/// </summary>
internal struct EditPanelDragStruct
{
    public MouseEventHandler EditCellMouseClick;
    public EventHandler EditCellDoubleClick;
    public DragEventHandler DragEnter;
    public QueryContinueDragEventHandler QueryContinueDrag;
    public DragEventHandler DragDrop;
    public MouseEventHandler MouseDown;
    public MouseEventHandler MouseMove;
    public ContextMenuStrip ContextMenu;
}
/// <summary>
/// Each member's value equals the count its name spells, so casting an int from 0 to 5 gives the
/// matching stage; other ints still cast but match no member.
/// </summary>
internal enum CountStage
{
    Zero = 0,
    One = 1,
    Two = 2,
    Three = 3,
    Four = 4,
    Five = 5
}
internal interface ITimedItem
{
    Color BackColor { get; set; }
    VcTime Time { get; }
    bool Visible { get; set; }
    Point Location { get; set; }
    Size Size { get; set; }
}
internal interface IEditCellHost
{
    BorderStyle BorderStyle { get; set; }
    ScheduleEditCell GetEditCell();
    void SetEditCell(ScheduleEditCell cell);
}
/// <summary>
/// Extending IEditCellHost means lesson hosts must also supply the border style and edit-cell
/// accessors.
/// </summary>
internal interface ILessonCellHost : IEditCellHost
{
    SchAtomDt_LsnAct GetLessonAtom();
    void SetLessonAtom(SchAtomDt_LsnAct atom);
    EnVCLessonAct GetLessonAct();
    LessonActState GetLessonGroup();
    void SetLessonGroup(LessonActState group);
}
/// <summary>
/// ITimedItem exposes Time only through a getter, so this delegate's VcTime argument is the only
/// time input the shown types pass when an item is created.
/// </summary>
internal delegate ITimedItem TimedItemFactory(VcTime time);
/// <summary>
/// Adds panel, cell data and selection accessors on top of the ITimedItem members.
/// </summary>
internal interface IScheduleCell : ITimedItem {
    ISchedulePanel GetPanel();
    void SetPanel(ISchedulePanel panel);
    SchCellDt GetCellData();
    void SetCellData(SchCellDt data);
    bool IsSelected();
    void SetSelected(bool selected);
}
internal delegate ITextItem TextItemFactory();
internal interface IPdfPrintable
{
    void PrintToPDF(System.Drawing.Printing.PrintDocument printDocument, Graphics graphics, Rectangle bounds);
}
internal interface ITextItem
{
    string Text { get; set; }
    bool Visible { get; set; }
    Point Location { get; set; }
    Size Size { get; set; }
}
public enum PrintColumnTitle
{
    每页 = 1,
    第一页 = 2,
    /// <summary>
    /// This member has no initializer, so it takes the value 3.
    /// </summary>
    不打印
}
public enum TreeTypeEnum
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches no member.
    /// </summary>
    班级 = 1,
    教师,
    教学场所,
    科目
}
namespace View.ClientUI.Class
{
    /// <summary>
    /// The three precedence enums share the values 0, 1 and 2, so an int cast carries a setting
    /// from one to another.
    /// </summary>
    public enum TeacherPrecedenceGrade
    {
        不限 = 0,
        优先 = 1,
        禁止 = 2
    }
    public enum TeacherPrecedenceSquad
    {
        不限 = 0,
        优先 = 1,
        禁止 = 2
    }
    public enum TeacherPrecedenceSubject
    {
        不限 = 0,
        优先 = 1,
        禁止 = 2
    }
}
namespace View.ClientUI.Class.Print
{
    public enum PrinterStatus
    {
        /// <summary>
        /// The later members take 2 through 8 in order.
        /// </summary>
        其他状态 = 1,
        未知,
        准备就绪,
        正在打印,
        预热,
        停止打印,
        打印中,
        离线
    }
}
namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    /// <summary>
    /// 某步引导
    /// </summary>
    public enum VC3Step
    {
        /// <summary>
        /// 排课状态
        /// </summary>
        [Description("排课状态")]
        ScheduleState = 0,
        /// <summary>
        /// 首页
        /// </summary>
        [Description("主页")]
        HomeState,
        /// <summary>
        /// 基础数据
        /// </summary>
        [Description("基础数据")]
        Step1_BaseDataMng,
        /// <summary>
        /// 课务
        /// </summary>
        [Description("课务安排")]
        Step2_LessonMng,
        /// <summary>
        /// 规则
        /// </summary>
        [Description("规则定义")]
        Step3_RuleMng,
        /// <summary>
        /// 预排
        /// </summary>
        [Description("手工预排")]
        Step4_Schedule1_Pre,
        /// <summary>
        /// 排
        /// </summary>
        [Description("自动排课")]
        Step4_Schedule2_Auto,
        /// <summary>
        /// 检查调整输出
        /// </summary>
        [Description("检查调整")]
        Step4_Schedule3_Rep,
        /// <summary>
        /// 导出
        /// </summary>
        [Description("课表输出")]
        Step5_Export
    }
}
