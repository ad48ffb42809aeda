/*
 * Presents one scheduled lesson act as a custom-drawn Label cell in a schedule editor.
 * SetLessonAtom stores the atom, builds its view through ViewBuilder and resets the group state,
 * which triggers Refresh. Refresh pushes text, back color and tooltip through ScheduleCellRenderer
 * and then repaints. After each WM_PAINT message, WndProc draws the text again line by line. The
 * owning ScheduleEditCell must be set before WndProc draws text or ToString runs, since both read
 * through it.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

internal class LessonActCell : System.Windows.Forms.Label, ILessonCellHost, IEditCellHost
{
    public bool IsAllowChange { get; set; }

    public ScheduleEditCell GetEditCell()
    {
        return editCell;
    }

    public void SetEditCell(ScheduleEditCell value)
    {
        editCell = value;
    }

    public LessonActCell() : base()
    {
        this.AutoSize = false;
        this.TextAlign = ContentAlignment.MiddleCenter;
    }

    private CalnoVia.MINEREX4.ClientUI.ViewLessonActAtSchedule GetLessonActView()
    {
        return lessonActView;
    }

    private void SetLessonActView(CalnoVia.MINEREX4.ClientUI.ViewLessonActAtSchedule value)
    {
        lessonActView = value;
    }

    /// <summary>
    /// Reads, by reflection, the first public field of the parent form whose type is ToolTip, and
    /// caches it. When no such field exists the cache stays null, so the search runs again on every
    /// call.
    /// </summary>
    private System.Windows.Forms.ToolTip GetToolTip()
    {
        if (toolTip != null)
            return toolTip;
        var form = this.GetControlParentForm();
        var field = form.GetType().GetFields().FirstOrDefault(delegate(FieldInfo fieldInfo)
        {
            return fieldInfo.FieldType == typeof(System.Windows.Forms.ToolTip);
        });
        this.toolTip = (field == null) ? null : field.GetValue(form) as System.Windows.Forms.ToolTip;
        return this.toolTip;
    }

    public CalnoVia.MINEREX5.ScheduleMng.SchAtomDt_LsnAct GetLessonAtom()
    {
        return lessonAtom;
    }

    /// <summary>
    /// The view must be built before SetLessonGroup, because SetLessonGroup calls Refresh, which
    /// reads the view's Value. Any earlier state is replaced by a fresh one in display mode
    /// CountStage.Zero.
    /// </summary>
    public void SetLessonAtom(CalnoVia.MINEREX5.ScheduleMng.SchAtomDt_LsnAct value)
    {
        this.lessonAtom = value;
        this.SetLessonActView(CalnoVia.MINEREX4.ClientUI.ViewBuilder.GetActViewAtSchedule(this.lessonAtom.LsnAct.AutoId, value.LsnAct));
        LessonActState state = new LessonActState();
        state.SetDisplayMode(CountStage.Zero);
        this.SetLessonGroup(state);
    }

    public CalnoVia.MINEREX.Model.EnVCLessonAct GetLessonAct()
    {
        return this.lessonAtom.LsnAct;
    }

    public LessonActState GetLessonGroup()
    {
        return lessonGroup;
    }

    public void SetLessonGroup(LessonActState value)
    {
        this.lessonGroup = value;
        this.Refresh();
    }

    /// <summary>
    /// base.OnPaint is not called, so the Label's own text drawing is skipped here; WndProc draws
    /// the text afterwards.
    /// </summary>
    protected override void OnPaint(PaintEventArgs pevent)
    {
        ScheduleCellRenderer.PaintLessonCell(this, GetLessonActView(), pevent);
    }

    /// <summary>
    /// Does nothing at design time or while the cell has no parent. Otherwise the lesson view must
    /// already exist, and tooltip text is set only when the form exposes a ToolTip field.
    /// </summary>
    public override void Refresh()
    {
        if (!this.DesignMode && !ExComponentModel.DesignMode && this.Parent != null)
        {
            ScheduleCellRenderer.SetText(this, this.GetLessonActView().Value);
            ScheduleCellRenderer.SetBackColor(this);
            if (GetToolTip() != null)
                ScheduleCellRenderer.SetToolTipText(this, GetToolTip());
            base.Refresh();
        }
    }

    protected override void WndProc(ref Message m)
    {
        base.WndProc(ref m);
        // Runs after base handling so the lines land on top of the finished paint, and only when
        // SolutionEngine and the panel's Entity are both set.
        if (m.Msg == ExWinFm.WM_PAINT)
        {
            if (CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine != null)
            {
                if (this.GetEditCell().GetSchedulePanel().Entity != null)
                {
                    int textLineCount = CalnoVia.MINEREX4.ClientUI.ViewBuilder.GetTextLineCount(this.GetEditCell().GetSchedulePanel().Entity.GetType(), CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
                    string[] lines = this.Text.Split(new char[]
                    {
                        '\r',
                        '\n'
                    }, StringSplitOptions.RemoveEmptyEntries);
                    // The count actually used is the number of non-empty lines in Text after
                    // splitting on CR and LF.
                    textLineCount = lines.Count<string>();
                    System.Drawing.Graphics graphics = this.CreateGraphics();
                    // Each line gets an equal share of the height, rounded up; the first band then
                    // grows by 4 and the rest shrink by 4. Example: Height 60 with 3 lines gives
                    // 20 each, so the bands start at 0, 24 and 40 with heights 24, 16 and 16.
                    int lineHeight = (int)Math.Ceiling((double)this.Height / (double)textLineCount);
                    float top = 0f;
                    for (int i = 0; i < textLineCount; i++)
                    {
                        string line = lines[i];
                        System.Drawing.RectangleF rect = new System.Drawing.RectangleF(0f, top, (float)this.Width, (float)lineHeight);
                        // The first line is bold at 11 points and sits at the bottom of its band,
                        // or in the middle when it is the only line. The last line is top-aligned,
                        // middle lines are centred, and all other lines use 10 points; no line
                        // wraps.
                        if (i == 0)
                        {
                            rect.Height += 4f;
                            graphics.DrawString(line, new System.Drawing.Font(StringTable.StringTable.x18ZyIKtY(2302), 11f, System.Drawing.FontStyle.Bold), new System.Drawing.SolidBrush(this.ForeColor), rect, new StringFormat
                            {
                                FormatFlags = StringFormatFlags.NoWrap,
                                LineAlignment = ((textLineCount == 1) ? StringAlignment.Center : StringAlignment.Far),
                                Alignment = StringAlignment.Center
                            });
                        }
                        else if (i == textLineCount - 1)
                        {
                            rect.Height -= 4f;
                            graphics.DrawString(line, new System.Drawing.Font(StringTable.StringTable.x18ZyIKtY(2302), 10f), new System.Drawing.SolidBrush(this.ForeColor), rect, new StringFormat
                            {
                                FormatFlags = StringFormatFlags.NoWrap,
                                LineAlignment = StringAlignment.Near,
                                Alignment = StringAlignment.Center
                            });
                        }
                        else
                        {
                            rect.Height -= 4f;
                            graphics.DrawString(line, new System.Drawing.Font(StringTable.StringTable.x18ZyIKtY(2302), 10f), new System.Drawing.SolidBrush(this.ForeColor), rect, new StringFormat
                            {
                                FormatFlags = StringFormatFlags.NoWrap,
                                LineAlignment = StringAlignment.Center,
                                Alignment = StringAlignment.Center
                            });
                        }
                        top += rect.Height;
                    }
                    graphics.Dispose();
                    return;
                }
            }
        }
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
    }

    /// <summary>
    /// Joins the edit cell's Time, the separator from x18ZyIKtY(4468) and the displayed text; an
    /// edit cell must have been set.
    /// </summary>
    public override string ToString()
    {
        return this.GetEditCell().Time.ToString() + StringTable.StringTable.x18ZyIKtY(4468) + this.Text;
    }

    private System.Windows.Forms.ToolTip toolTip;
    private CalnoVia.MINEREX5.ScheduleMng.SchAtomDt_LsnAct lessonAtom;
    private LessonActState lessonGroup;
    private ScheduleEditCell editCell;
    private CalnoVia.MINEREX4.ClientUI.ViewLessonActAtSchedule lessonActView;
}
