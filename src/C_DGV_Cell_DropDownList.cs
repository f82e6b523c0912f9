/*
 * A text-box cell edited through C_DGV_DropDownList: when editing starts it copies the cell's
 * current value into the editor's text and takes DisplayMember and ValueMember from the owning
 * column. It then lets the base cell finish setup and only after that binds the column's
 * DataSource. Values are strings, and a new row starts with an empty string.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;
namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    //下拉列表的单元格
    internal class C_DGV_Cell_DropDownList : DataGridViewTextBoxCell
    {
        public C_DGV_Cell_DropDownList()
        {
        }
        public override void InitializeEditingControl(Int32 rowIndex, Object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            C_DGV_DropDownList txtDropDownList = this.DataGridView.EditingControl as C_DGV_DropDownList;
            if (this.Value != null && txtDropDownList != null)
            {
                txtDropDownList.Text = this.Value.ToString();
            }

            // The direct cast requires the owning column to be a C_DGV_Column_DropDownList; any
            // other column type throws InvalidCastException here.
            var owningColumn = (C_DGV_Column_DropDownList)OwningColumn;

            txtDropDownList.DisplayMember = owningColumn.DisplayMember;
            txtDropDownList.ValueMember = owningColumn.ValueMember;

            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            txtDropDownList.DataSource = owningColumn.DataSource;
        }

        public override Type EditType
        {
            get
            {
                return typeof(C_DGV_DropDownList);
            }
        }

        public override Type ValueType
        {
            get
            {
                return typeof(string);
            }
        }

        public override object DefaultNewRowValue
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
