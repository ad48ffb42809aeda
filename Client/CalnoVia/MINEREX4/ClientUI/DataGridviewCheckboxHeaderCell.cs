using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using TorsaRen.Extend.ControlEx;

namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// 带全选复选框的列头. 点击复选框时切换状态并发出 OnCheckBoxClicked
    /// </summary>
    public class DataGridviewCheckboxHeaderCell : DataGridViewColumnHeaderCell
    {
        public event EventHandler<DataGridviewCheckboxHeaderEventHander> OnCheckBoxClicked;

        private bool isChecked;
        private Point checkBoxLocation;
        private Size checkBoxSize;
        private Point cellLocation;

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            this.checkBoxSize = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
            this.checkBoxLocation = new Point(cellBounds.Location.X + (cellBounds.Width - this.checkBoxSize.Width) / 2,
                cellBounds.Location.Y + (cellBounds.Height - this.checkBoxSize.Height) / 2);
            this.cellLocation = cellBounds.Location;
            CheckBoxRenderer.DrawCheckBox(graphics, this.checkBoxLocation, this.isChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // e.Location 相对于单元格左上角.
            Point p = new Point(e.X + this.cellLocation.X, e.Y + this.cellLocation.Y);
            if (p.X >= this.checkBoxLocation.X && p.X <= this.checkBoxLocation.X + this.checkBoxSize.Width
                && p.Y >= this.checkBoxLocation.Y && p.Y <= this.checkBoxLocation.Y + this.checkBoxSize.Height)
            {
                this.isChecked = !this.isChecked;
                if (OnCheckBoxClicked != null)
                    OnCheckBoxClicked(this, new DataGridviewCheckboxHeaderEventHander { CheckedState = this.isChecked });
                this.DataGridView.InvalidateCell(this);
            }
            base.OnMouseClick(e);
        }
    }
}
