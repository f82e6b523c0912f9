using System;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public class DataGridViewCheckBoxCellEx : DataGridViewCheckBoxCell
    {

        /// <summary>
        /// returns true if the checkbox value is considered checked
        /// </summary>
        public bool Checked
        {
            get
            {
                // A null or DBNull value, such as a new row or an empty database field, counts as
                // unchecked.
                if (Value == null || Value == DBNull.Value)
                {
                    return false;
                }
                return Convert.ToBoolean(Value);
            }
            set
            {
                // The cell would stay in edit mode, so the edit is ended to commit the checkbox
                // state.
                this.Value = value;
                //cell will stayed in edit-mode and must be ended to get checkbox-state
                this.DataGridViewEx.EndDataEdit(RowIndex);
            }
        }

        /// <summary>
        /// OwningColumn 转换 DataGridViewCheckBoxColumnEx
        /// </summary>
        internal C_DGV_Column_CheckBox OwningColumnEx
        {
            get { return OwningColumn as C_DGV_Column_CheckBox; }
        }

        /// <summary>
        /// DataGridView 转换 DataGridViewEx
        /// </summary>
        internal C_DataGridView DataGridViewEx
        {
            get { return DataGridView as C_DataGridView; }
        }

        /// <summary>
        /// 鼠标单击事件，触发反选动作
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(DataGridViewCellEventArgs e)
        {
            if (this.OwningColumn.ReadOnly)
            {
                base.OnClick(e);
                return;
            }
            // Every click toggles the value, and the header's own checkbox handling is separate.
            Checked = !Checked;
            base.OnClick(e);
        }

        protected override void OnContentClick(DataGridViewCellEventArgs e)
        {
            // OnClick already toggled and committed the value; the base toggle would undo it.
        }

        protected override void OnDoubleClick(DataGridViewCellEventArgs e)
        {
            // The edit is committed before a double-click so that the rapid second click does not
            // leave the value pending.
            DataGridViewEx.EndDataEdit(this.RowIndex);
            base.OnDoubleClick(e);
        }
    }
}
