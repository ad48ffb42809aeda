/*
 * Hosts one timetable slot and turns each atom of a SchCellDt into a child control, with the
 * children laid side by side. SetCellData normalizes the data, then reuses or rebuilds the
 * children, picks a focused lesson host and re-runs layout. When that host's lesson act is a
 * double act, OnSizeChanged and OnPaint use it and the slot's Time to stretch the last child by a
 * pixel and drop one border edge. Lesson and empty children are wired to the handlers held in the
 * value stored by SetDragStruct at the moment they are created, so that value has to be set before
 * SetCellData builds them.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalnoVia.MINEREX4.ClientUI
{
    internal class ScheduleEditCell : UserControl, ITimedItem
    {
        /// <summary>
        /// Holds the last argument to SetCellData, or the substitute built for a null argument.
        /// After that call its AtomList has at least one atom.
        /// </summary>
        private SchCellDt cellData;

        private IContainer components;

        private ISchedulePanel schedulePanel;

        /// <summary>
        /// Compared with the focused lesson act's Time to tell the first cell of a double act from
        /// the second.
        /// </summary>
        private VcTime time;

        private EditPanelDragStruct dragStruct;

        /// <summary>
        /// One child per atom, in AtomList order: child i is the control for atom i.
        /// </summary>
        private IList<IEditCellHost> cellControls;

        /// <summary>
        /// Non-null only when the slot holds exactly one child and that child is a lesson host. It
        /// limits EnumerateCellControls and drives the double-act layout and borders.
        /// </summary>
        private ILessonCellHost focusedControl;

        public ScheduleEditCell()
        {
            this.InitializeComponent();
            this.BackColor = Color.White;
            // Starting with an empty list means the first SetCellData always rebuilds, since the
            // atom count is at least 1. It also means OnSizeChanged sees no children before data
            // arrives.
            this.SetCellControls(new List<IEditCellHost>());
            // This is a static property, so it affects every control in the process, not only this
            // cell.
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        public ISchedulePanel GetSchedulePanel()
        {
            return this.schedulePanel;
        }

        public void SetSchedulePanel(ISchedulePanel value)
        {
            this.schedulePanel = value;
        }

        public VcTime Time
        {
            get
            {
                return this.time;
            }
        }

        public void SetTime(VcTime value)
        {
            this.time = value;
        }

        internal EditPanelDragStruct GetDragStruct()
        {
            return this.dragStruct;
        }

        internal void SetDragStruct(EditPanelDragStruct value)
        {
            this.dragStruct = value;
        }

        internal IList<IEditCellHost> GetCellControls()
        {
            return this.cellControls;
        }

        private void SetCellControls(IList<IEditCellHost> value)
        {
            this.cellControls = value;
        }

        internal ILessonCellHost GetFocusedControl()
        {
            return this.focusedControl;
        }

        private void SetFocusedControl(ILessonCellHost value)
        {
            this.focusedControl = value;
        }

        internal SchCellDt GetCellData()
        {
            return this.cellData;
        }

        internal void SetCellData(SchCellDt data)
        {
            // A null argument becomes a new cell with one empty atom. An empty AtomList gets an
            // empty atom appended in place, which changes the caller's object. Every later step
            // can rely on at least one atom.
            if (null == data)
            {
                data = new SchCellDt
                {
                    AtomList = new List<ISchAtomDt>
                    {
                        new SchAtomDt_Empty()
                    }
                };
            }
            else if (data.AtomList.Count == 0)
            {
                data.AtomList.Add(new SchAtomDt_Empty());
            }
            this.cellData = data;
            // Existing children are kept only when the count matches and each kind fits its atom.
            // For example, children [lesson host holding an act, LessonCellLabel] with atoms
            // [LsnAct, Empty] are reused, but atoms [LsnAct, Meeting] force a rebuild.
            bool reuseControls = this.GetCellControls().Count == data.AtomList.Count;
            if (reuseControls)
            {
                for (int i = 0; i < this.GetCellControls().Count; i++)
                {
                    IEditCellHost control = this.GetCellControls()[i];
                    ISchAtomDt atom = data.AtomList[i];
                    bool mismatch;
                    // A lesson atom needs a lesson host that already holds an act. An empty atom
                    // needs a LessonCellLabel, and a meeting atom needs a MeetingCellLabel. Any
                    // other atom kind accepts whatever control is there.
                    if (atom is SchAtomDt_LsnAct && (!(control is ILessonCellHost) || (control as ILessonCellHost).GetLessonAct() == null))
                    {
                        mismatch = true;
                    }
                    else if (atom is SchAtomDt_Empty && !(control is LessonCellLabel))
                    {
                        mismatch = true;
                    }
                    else if (atom is SchAtomDt_Meeting)
                    {
                        mismatch = !(control is MeetingCellLabel);
                    }
                    else
                    {
                        mismatch = false;
                    }
                    if (mismatch)
                    {
                        reuseControls = false;
                        break;
                    }
                }
            }
            if (reuseControls)
            {
                // Reused children receive the new atoms, while empty atoms push nothing.
                // BorderStyle is not reset here, which is fine because an unchanged count leaves
                // the single/multiple border choice unchanged.
                for (int j = 0; j < this.GetCellControls().Count; j++)
                {
                    IEditCellHost control = this.GetCellControls()[j];
                    ISchAtomDt atom = data.AtomList[j];
                    if (atom is SchAtomDt_Meeting && control is MeetingCellLabel)
                    {
                        (control as MeetingCellLabel).SetMeetingAtom(atom as SchAtomDt_Meeting);
                    }
                    else if (atom is SchAtomDt_LsnAct && control is ILessonCellHost)
                    {
                        (control as ILessonCellHost).SetLessonAtom(atom as SchAtomDt_LsnAct);
                    }
                }
            }
            else
            {
                // The old children are disposed before the list is cleared, so they leave the
                // control tree rather than lingering beside the new ones.
                for (int k = 0; k < this.GetCellControls().Count; k++)
                {
                    (this.GetCellControls()[k] as Control).Dispose();
                }
                this.GetCellControls().Clear();
                foreach (ISchAtomDt atom in data.AtomList)
                {
                    // CreateCellControl throws for any atom that is not a lesson, empty or meeting
                    // atom.
                    IEditCellHost control = this.CreateCellControl(atom);
                    // A single border is drawn only when several atoms share the slot, so the
                    // pieces are visibly separated.
                    control.BorderStyle = ((data.AtomList.Count > 1) ? BorderStyle.FixedSingle : BorderStyle.None);
                    this.GetCellControls().Add(control);
                }
            }
            // Focus goes only to a lone lesson host. Multi-atom slots and lone meeting slots get
            // none.
            if (this.GetCellControls().Count == 1 && this.GetCellControls()[0] is ILessonCellHost)
            {
                this.SetFocusedControl(this.GetCellControls()[0] as ILessonCellHost);
            }
            else
            {
                this.SetFocusedControl(null);
            }
            // Forces layout now even if the size has not changed. The null argument is passed on
            // to base.OnSizeChanged.
            this.OnSizeChanged(null);
        }

        /// <summary>
        /// A lazy iterator: it yields only the focused host when there is one, otherwise every
        /// child.
        /// </summary>
        internal IEnumerable<IEditCellHost> EnumerateCellControls()
        {
            if (this.GetFocusedControl() != null)
            {
                yield return this.GetFocusedControl();
            }
            else
            {
                foreach (IEditCellHost control in this.GetCellControls())
                {
                    yield return control;
                }
            }
        }

        private IEditCellHost CreateCellControl(ISchAtomDt atom)
        {
            IEditCellHost result;
            // An empty atom gets a LessonCellLabel with no atom set. A lesson atom gets a
            // LessonActTextBox or a LessonActCell, chosen by IsEditAtLeftAndCut. That flag is read
            // at creation time, so changing it affects only children built later.
            if (atom is SchAtomDt_LsnAct || atom is SchAtomDt_Empty)
            {
                Control control;
                if (atom is SchAtomDt_Empty)
                {
                    LessonCellLabel emptyLabel = new LessonCellLabel();
                    emptyLabel.SetEditCell(this);
                    // Setting Parent adds the child to this cell's Controls collection.
                    emptyLabel.Parent = this;
                    control = emptyLabel;
                    control.Refresh();
                }
                else
                {
                    bool isEditAtLeftAndCut = VC4WinFmApp.SolutionEngine.GetSolutionPersonalize().IsEditAtLeftAndCut;
                    if (isEditAtLeftAndCut)
                    {
                        LessonActTextBox textBox = new LessonActTextBox();
                        textBox.SetEditCell(this);
                        textBox.Parent = this;
                        textBox.SetLessonAtom(atom as SchAtomDt_LsnAct);
                        control = textBox;
                    }
                    else
                    {
                        LessonActCell actCell = new LessonActCell();
                        actCell.SetEditCell(this);
                        actCell.Parent = this;
                        actCell.SetLessonAtom(atom as SchAtomDt_LsnAct);
                        control = actCell;
                    }
                }
                control.AllowDrop = true;
                // Only lesson and empty children get drag, click and context-menu handlers;
                // meeting labels get none. A handler the panel leaves unset (a reference or
                // read-only timetable) is simply not added.
                control.MouseClick += this.GetDragStruct().EditCellMouseClick;
                control.DoubleClick += this.GetDragStruct().EditCellDoubleClick;
                control.DragEnter += this.GetDragStruct().DragEnter;
                control.QueryContinueDrag += this.GetDragStruct().QueryContinueDrag;
                control.DragDrop += this.GetDragStruct().DragDrop;
                control.MouseDown += this.GetDragStruct().MouseDown;
                control.MouseMove += this.GetDragStruct().MouseMove;
                control.ContextMenuStrip = this.GetDragStruct().ContextMenu;
                result = (control as IEditCellHost);
            }
            else
            {
                if (!(atom is SchAtomDt_Meeting))
                {
                    // The message is a string-table entry followed by the atom's type name.
                    throw new Exception(StringTable.StringTable.x18ZyIKtY(26458) + atom.GetType().Name);
                }
                // Meeting labels get no AllowDrop, drag handlers or context menu.
                MeetingCellLabel meetingLabel = new MeetingCellLabel();
                meetingLabel.SetEditCell(this);
                meetingLabel.Parent = this;
                meetingLabel.SetMeetingAtom(atom as SchAtomDt_Meeting);
                result = meetingLabel;
            }
            return result;
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // A full frame is the default, and it is used whenever the cell is not part of a
            // double act.
            BorderLocationEnum borderLocationEnum = BorderLocationEnum.Left | BorderLocationEnum.Top | BorderLocationEnum.Right | BorderLocationEnum.Bottom;
            // The cell counts as part of a double act only when the solution engine exists and the
            // focused host holds an act with IsDblAct set. Multi-atom cells have no focused host,
            // so they always get the full frame.
            bool isDoubleAct = VC4WinFmApp.SolutionEngine != null && this.GetFocusedControl() != null && this.GetFocusedControl().GetLessonAct() != null && this.GetFocusedControl().GetLessonAct().IsDblAct;
            if (isDoubleAct)
            {
                EnVCLessonAct lsnAct = this.GetFocusedControl().GetLessonAtom().LsnAct;
                bool isStartCell = lsnAct.Time == this.Time;
                // When Style is 1, the start cell drops its right edge and the other cell drops
                // its left edge. Otherwise the start cell drops its bottom edge and the other cell
                // drops its top edge.
                bool isHorizontalStyle = VC4WinFmApp.SolutionEngine.Solution.Style == 1;
                if (isHorizontalStyle)
                {
                    if (isStartCell)
                    {
                        borderLocationEnum = (BorderLocationEnum.Left | BorderLocationEnum.Top | BorderLocationEnum.Bottom);
                    }
                    else
                    {
                        borderLocationEnum = (BorderLocationEnum.Top | BorderLocationEnum.Right | BorderLocationEnum.Bottom);
                    }
                }
                else
                {
                    if (isStartCell)
                    {
                        borderLocationEnum = (BorderLocationEnum.Left | BorderLocationEnum.Top | BorderLocationEnum.Right);
                    }
                    else
                    {
                        borderLocationEnum = (BorderLocationEnum.Left | BorderLocationEnum.Right | BorderLocationEnum.Bottom);
                    }
                }
            }
            GridPaint.DrawBorder(this, pevent.Graphics, borderLocationEnum);
            base.OnPaint(pevent);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // With no children, only the base handler runs, so this is safe before the first
            // SetCellData.
            bool noControls = this.GetCellControls() == null || this.GetCellControls().Count == 0;
            if (noControls)
            {
                base.OnSizeChanged(e);
            }
            else
            {
                // The slot width is split evenly using integer division and never drops below 1.
                // Example: Width 132 with 3 children gives 44 each.
                int width = this.Width / this.GetCellControls().Count;
                if (width < 1)
                {
                    width = 1;
                }
                // Starting at -1 with each child one pixel wider than its share makes neighbours
                // overlap by a pixel and covers the cell's own edge. In the example the lefts are
                // -1, 43 and 87, each 45 wide.
                int left = -1;
                int count = this.GetCellControls().Count;
                // The single-child and multi-child branches differ only in height: with several
                // children each child is one pixel taller than the cell.
                if (this.GetCellControls().Count == 1)
                {
                    for (int i = 0; i < this.GetCellControls().Count; i++)
                    {
                        Control control = this.GetCellControls()[i] as Control;
                        control.Left = left;
                        control.Width = width + 1;
                        control.Top = -1;
                        control.Height = ((this.Height > 1) ? this.Height : 1);
                        left += width;
                    }
                }
                else
                {
                    for (int j = 0; j < this.GetCellControls().Count; j++)
                    {
                        Control control2 = this.GetCellControls()[j] as Control;
                        control2.Left = left;
                        control2.Width = width + 1;
                        control2.Top = -1;
                        control2.Height = ((this.Height > 1) ? this.Height : 1) + 1;
                        left += width;
                    }
                }
                Control lastControl = this.GetCellControls()[this.GetCellControls().Count - 1] as Control;
                // The last child is resized to reach the right edge. With 3 children, 132 - 87 - 1
                // = 44, plus 1 because count > 1, gives 45. With one child, 132 - (-1) - 1 = 132.
                int right = base.Width - lastControl.Left - 1;
                if (count > 1)
                {
                    right++;
                }
                lastControl.Width = ((right > 1) ? right : 1);
                bool isDoubleAct = VC4WinFmApp.SolutionEngine != null && this.GetFocusedControl() != null && this.GetFocusedControl().GetLessonAct() != null && this.GetFocusedControl().GetLessonAct().IsDblAct;
                // For a double act, the last child grows one pixel toward the side whose border
                // OnPaint leaves undrawn. In the second cell it also shifts one pixel toward that
                // side.
                if (isDoubleAct)
                {
                    EnVCLessonAct lsnAct = this.GetFocusedControl().GetLessonAtom().LsnAct;
                    bool isStartCell = lsnAct.Time == this.Time;
                    bool isHorizontalStyle = VC4WinFmApp.SolutionEngine.Solution.Style == 1;
                    if (isHorizontalStyle)
                    {
                        if (isStartCell)
                        {
                            lastControl.Width++;
                        }
                        else
                        {
                            lastControl.Left--;
                            lastControl.Width++;
                        }
                    }
                    else
                    {
                        if (isStartCell)
                        {
                            lastControl.Height++;
                        }
                        else
                        {
                            lastControl.Top--;
                            lastControl.Height++;
                        }
                    }
                }
                base.OnSizeChanged(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackColor = SystemColors.ActiveCaptionText;
            base.Name = "ScheduleEditCell";
            base.Size = new Size(132, 54);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// These explicit ITimedItem members simply forward to the Control's own Location, Size and
        /// Visible.
        /// </summary>
        Point ITimedItem.Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }

        Size ITimedItem.Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }

        bool ITimedItem.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }
    }
}
