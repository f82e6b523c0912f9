/*
 * A text-box cell whose editor is a C_DGV_BarCode: when editing starts, the current cell's value
 * is copied into the editor's Text, if it is a string, before the base initialization runs.
 */
using System;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    #region Cell

    /// <summary>
    /// 条形码列 Cell
    /// </summary>
    public class C_DGV_Cell_BarCode : DataGridViewTextBoxCell
    {

        /// <summary>
        /// 构造函数
        /// </summary>
        public C_DGV_Cell_BarCode() : base()
        {

        }

        /// <summary>
        /// 编辑类型
        /// </summary>
        public override Type EditType
        {
            get
            {
                return typeof(C_DGV_BarCode);
            }
        }

        /// <summary>
        /// 初始化编辑控件
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="initialFormattedValue"></param>
        /// <param name="dataGridViewCellStyle"></param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            C_DGV_BarCode barCode = DataGridView.EditingControl as C_DGV_BarCode;

            if (DataGridView != null
                && DataGridView.CurrentCell != null
                && DataGridView.CurrentCell.Value != null)
            {
                // The as cast gives null for a value that is not a string, so a number in the cell
                // sets the editor's Text to null.
                barCode.Text = DataGridView.CurrentCell.Value as string;
            }
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        }
    }

    #endregion
}
