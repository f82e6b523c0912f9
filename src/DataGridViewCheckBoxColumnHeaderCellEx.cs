/*
 * A column header cell that paints a centred check-all box in place of the header text, tracks
 * hover and clicks on it, and passes check-all requests to the owning C_DataGridView through
 * OnCheckAllCheckedChange. Paint recomputes the box's rectangles on every paint, and both hit
 * testing and drawing use them, so a move or click is tested against the layout of the last paint.
 * The tri-state CheckedAllState drives the drawing. Writing it through the property also sends the
 * change to the grid, except when SetCheckBoxState does the write, which updates only the header.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Resources;
using Brisalin.LANLEVO.PRD.Basics.BaseResources;
using System.ComponentModel;
using System.Drawing;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// DataGridView的全选列
    /// </summary>
    public class DataGridViewCheckBoxColumnHeaderCellEx : DataGridViewColumnHeaderCell
    {
        /// <summary>
        /// 如果当前操作是Cell内发生的，则_isCellClik为 true
        /// </summary>
        private bool _isCellClik = false;

        /// <summary>
        /// 复选框所在的矩形区域
        /// </summary>
        protected Rectangle m_chkboxRegion;

        /// <summary>
        /// HeaderCell中的矩形区域
        /// </summary>
        protected Rectangle m_absChkboxRegion;

        /// <summary>
        /// CheckBox的状态
        /// </summary>
        private CheckState m_checkedAllState = CheckState.Unchecked;

        /// <summary>
        /// 全选CheckBox的状态
        /// </summary>
        protected CheckBoxState m_checkboxState = CheckBoxState.UncheckedNormal;

        /// <summary>
        /// CheckBox是否为Hot状态
        /// </summary>
        protected bool m_isHot = false;


        /// <summary>
        /// 构造函数
        /// </summary>
        public DataGridViewCheckBoxColumnHeaderCellEx()
        {
        }

        /// <summary>
        /// OnDataGridViewChanged
        /// </summary>
        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
        }

        /// <summary>
        /// CheckBox进行了选中或者取消选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _checkBox_CheckedChanged(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// 设置所有复选框的选中状态
        /// </summary>
        /// <param name="check"></param>
        private void SetAllChecked(bool check)
        {
            // While SetCheckBoxState runs the flag is true, so the header's new state is not sent
            // back to the grid.
            if (_isCellClik)
            {
                return;
            }
            // The owning grid must be a C_DataGridView, since DataGridViewEx is the grid cast with
            // as.
            DataGridViewEx.OnCheckAllCheckedChange(this.ColumnIndex, check);
        }

        /// <summary>
        /// DataGridViewEx
        /// </summary>
        protected C_DataGridView DataGridViewEx
        {
            get { return DataGridView as C_DataGridView; }
        }

        /// <summary>
        /// 全选状态
        /// </summary>
        [Browsable(false)]
        public CheckState CheckedAllState
        {
            get
            {
                return m_checkedAllState;
            }
            set
            {
                // Any state other than Unchecked, Indeterminate included, is passed to
                // SetAllChecked as true.
                m_checkedAllState = value;
                //Action
                SetAllChecked(value != CheckState.Unchecked);
            }
        }

        internal void SetCheckBoxState(CheckState cs)
        {
            // The flag brackets the property write so CheckedAllState changes without
            // SetAllChecked reaching the grid; the header is then invalidated so the box repaints
            // in its new state.
            _isCellClik = true;
            CheckedAllState = cs;
            _isCellClik = false;
            DataGridView.InvalidateCell(ColumnIndex, RowIndex);
        }

        /// <summary>
        /// CheckBox在HeaderCell中的矩形区域
        /// </summary>
        public Rectangle ChkboxRegion
        {
            get
            {
                return m_chkboxRegion;
            }
            set
            {
                m_chkboxRegion = value;
            }
        }

        /// <summary>
        /// CheckBox在HeaderCell中的绝对矩形区域
        /// </summary>
        public Rectangle AbsChkboxRegion
        {
            get
            {
                return m_absChkboxRegion;
            }
            set
            {
                m_absChkboxRegion = value;
            }
        }

        /// <summary>
        /// HeaderCell 的绘制方法
        /// 包含绘制HeaderCell，CheckBox,表格左侧空隙
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="clipBounds"></param>
        /// <param name="cellBounds"></param>
        /// <param name="rowIndex"></param>
        /// <param name="dataGridViewElementState"></param>
        /// <param name="value"></param>
        /// <param name="formattedValue"></param>
        /// <param name="errorText"></param>
        /// <param name="cellStyle"></param>
        /// <param name="advancedBorderStyle"></param>
        /// <param name="paintParts"></param>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The base paints background and borders with an empty value and formatted value, so
            // no header text is drawn under the box.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, "", "", errorText, cellStyle, advancedBorderStyle, paintParts);

            //计算CheckBox的位置
            m_absChkboxRegion = new Rectangle((int)((cellBounds.Width - 13.5) / 2), (cellBounds.Height - 13) / 2, 13, 13);
            // The first rectangle is relative to the cell and is what IsInCheckRegion tests; this
            // one is offset by the cell's position and is where the box is drawn. For a 65 by 23
            // cell at (100, 0): X = (int)((65 - 13.5) / 2) = 25 and Y = (23 - 13) / 2 = 5, so the
            // box is tested at (25, 5) and drawn at (125, 5), 13 by 13.
            m_chkboxRegion = new Rectangle(cellBounds.X + m_absChkboxRegion.X, cellBounds.Y + m_absChkboxRegion.Y, m_absChkboxRegion.Width, m_absChkboxRegion.Height);

            //绘制CheckBox
            RenderCheckBox(graphics);
        }

        /// <summary>
        /// 绘制CheckBox
        /// </summary>
        /// <param name="graphics">当前画布句柄</param>
        protected void RenderCheckBox(Graphics graphics)
        {
            //控制CheckBox的显示状态
            if (m_isHot)
                RenderCheckBoxHover(graphics);
            else
                RenderCheckBoxNormal(graphics);
            // Only the location is used; the renderer draws the box at its own glyph size.
            CheckBoxRenderer.DrawCheckBox(graphics, m_chkboxRegion.Location, m_checkboxState);
        }

        /// <summary>
        /// 普通状态的Render
        /// </summary>
        /// <param name="graphics"></param>
        protected void RenderCheckBoxNormal(Graphics graphics)
        {
            // Maps the tri-state value to the renderer's normal-look state; RenderCheckBoxHover
            // does the same for the hot look.
            switch (m_checkedAllState)
            {
                case CheckState.Unchecked:
                    m_checkboxState = CheckBoxState.UncheckedNormal;
                    break;
                case CheckState.Indeterminate:
                    m_checkboxState = CheckBoxState.MixedNormal;
                    break;
                case CheckState.Checked:
                    m_checkboxState = CheckBoxState.CheckedNormal;
                    break;
            }
        }

        /// <summary>
        /// Hot状态的绘制
        /// </summary>
        /// <param name="graphics"></param>
        protected void RenderCheckBoxHover(Graphics graphics)
        {
            switch (m_checkedAllState)
            {
                case CheckState.Unchecked:
                    m_checkboxState = CheckBoxState.UncheckedHot;
                    break;
                case CheckState.Indeterminate:
                    m_checkboxState = CheckBoxState.MixedHot;
                    break;
                case CheckState.Checked:
                    m_checkboxState = CheckBoxState.CheckedHot;
                    break;
            }
        }

        /// <summary>
        /// 鼠标移动事件，检查CheckBox的状态
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Read-only columns get no hover effect, so the box never shows as hot there.
            if (this.OwningColumn.ReadOnly)
            {
                return;
            }

            bool chk = IsInCheckRegion(e.Location);
            // The cell is invalidated only when the hot state flips, not on every move inside or
            // outside the box.
            if (chk != m_isHot)
            {
                m_isHot = chk;
                DataGridView.InvalidateCell(this);
            }
        }

        /// <summary>
        /// OnMouseLeave
        /// </summary>
        /// <param name="rowIndex"></param>
        protected override void OnMouseLeave(int rowIndex)
        {
            base.OnMouseLeave(rowIndex);
            if (this.OwningColumn.ReadOnly)
            {
                return;
            }

            // Leaving the header clears hot so the box is redrawn in its normal look.
            if (m_isHot)
            {
                m_isHot = false;
                DataGridView.InvalidateCell(this);
            }
        }

        /// <summary>
        /// OnMouseDown
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // Sorting is switched off on every press and click, so clicking the header, on the box
            // or not, never sorts the column.
            this.OwningColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            if (this.OwningColumn.ReadOnly)
            {
                base.OnMouseDown(e);
                return;
            }

            // Hot is set from the press position, so pressing on the box shows the hot look at
            // once.
            m_isHot = IsInCheckRegion(e.Location);
            if (m_isHot)
            {
                DataGridView.InvalidateCell(this);
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// OnMouseClick
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            this.OwningColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            if (this.OwningColumn.ReadOnly)
            {
                base.OnMouseClick(e);
                return;
            }
            bool currentValue = false;
            if (IsInCheckRegion(e.Location))
            {
                // Unchecked and Indeterminate both move to Checked and request true; Checked moves
                // to Unchecked and requests false. The field is written directly rather than
                // through CheckedAllState, so SetAllChecked is called only once, here.
                switch (m_checkedAllState)
                {
                    case CheckState.Unchecked:
                        m_checkedAllState = CheckState.Checked;
                        currentValue = true;
                        break;
                    case CheckState.Indeterminate:
                        m_checkedAllState = CheckState.Checked;
                        currentValue = true;
                        break;
                    case CheckState.Checked:
                        m_checkedAllState = CheckState.Unchecked;
                        currentValue = false;
                        break;
                }
                SetAllChecked(currentValue);
            }

            base.OnMouseClick(e);
        }

        protected bool IsInCheckRegion(Point p)
        {
            // Both p and the rectangle are relative to the cell, as cell mouse event locations
            // are.
            return m_absChkboxRegion.Contains(p);
        }

        /// <summary>
        /// 获取相对中心点的矩形区域
        /// </summary>
        /// <param name="rectangle"></param>
        /// <param name="smallSize"></param>
        private Rectangle GetSmallRectOfRectangle(Rectangle rectangle, Size smallSize, out Rectangle absRectangle)
        {
            // Centres smallSize in rectangle: absRectangle gets the offset inside it, and the
            // returned rectangle adds rectangle's position. For a 65 by 23 rectangle at (100, 0)
            // and a size of 13 by 13, absRectangle is (26, 5) and the result is (126, 5).
            Rectangle small = new Rectangle();
            absRectangle = new Rectangle();
            absRectangle.Size = smallSize;
            absRectangle.X = (rectangle.Width - smallSize.Width) / 2;
            absRectangle.Y = (rectangle.Height - smallSize.Height) / 2;

            small.Size = smallSize;
            small.X = absRectangle.X + rectangle.X;
            small.Y = absRectangle.Y + rectangle.Y;

            return small;

        }



    }
}
