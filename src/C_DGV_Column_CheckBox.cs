/*
 * A check-box column whose header cell draws a check-all box and whose cells toggle on a plain
 * click; sorting is off and the width starts at 65 pixels.
 */
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public class C_DGV_Column_CheckBox : DataGridViewCheckBoxColumn
    {

        /// <summary>
        /// HeaderCell 转换
        /// </summary>
        public DataGridViewCheckBoxColumnHeaderCellEx HeaderCellEx
        {
            // Null if HeaderCell has been replaced by a cell of another type.
            get { return this.HeaderCell as DataGridViewCheckBoxColumnHeaderCellEx; }
        }

        /// <summary>
        /// 是否全部选中
        /// </summary>
        public bool IsCheckedAll
        {
            get
            {
                // True only for Checked; Indeterminate and Unchecked both give false.
                return HeaderCellEx.CheckedAllState == CheckState.Checked;
            }
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        public C_DGV_Column_CheckBox()
        {
            //控制当前列的复选框，主要控件Head 上
            this.HeaderCell = new DataGridViewCheckBoxColumnHeaderCellEx();
            this.CellTemplate = new DataGridViewCheckBoxCellEx();
            this.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Width = 65;
        }
    }
}
