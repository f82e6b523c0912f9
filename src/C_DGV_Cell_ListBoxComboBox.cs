using System;
using System.Windows.Forms;
using Brisalin.LANLEVO.PRD.Basics.Library;
using System.Data;
using System.ComponentModel;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    #region Cell

    /// <summary>
    /// 列表下拉组合列Cell。自定义的DataGridView的列Cell,继承于DataGridViewTextBoxCell
    /// </summary>
    public class C_DGV_Cell_ListBoxComboBox : DataGridViewTextBoxCell
    {
        #region Properties
        /// <summary>
        /// DataSource
        /// </summary>
        private DataTable _dataSource = null;
        public DataTable DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;

            }
        }

        /// <summary>
        /// DisplayMember
        /// </summary>
        private string _displayMember = null;
        [DefaultValue(null)]
        public string DisplayMember
        {
            get { return _displayMember; }
            set
            {
                _displayMember = value;

            }
        }

        /// <summary>
        /// ValueMember
        /// </summary>
        private string _valueMember = null;
        [DefaultValue(null)]
        public string ValueMember
        {
            get { return _valueMember; }
            set
            {
                _valueMember = value;

            }
        }
        #endregion

        #region Method

        /// <summary>
        /// 构造函数
        /// </summary>
        public C_DGV_Cell_ListBoxComboBox()
            : base()
        {

        }

        /// <summary>
        /// EditType
        /// </summary>
        public override Type EditType
        {
            get
            {
                return typeof(C_DGV_ListBoxComboBox);
            }
        }

        /// <summary>
        /// InitializeEditingControl
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="initialFormattedValue"></param>
        /// <param name="dataGridViewCellStyle"></param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {

            C_DGV_Column_ListBoxComboBox columnEx = DataGridView.Columns[ColumnIndex] as C_DGV_Column_ListBoxComboBox;
            DKListBoxComboBox editCBLB = DataGridView.EditingControl as DKListBoxComboBox;
            if (columnEx != null && editCBLB != null)
            {

                // The editor control is reused between cells, so its old binding and items are
                // cleared before rebinding.
                editCBLB.DataSource = null;
                editCBLB.ValueMember = null;
                editCBLB.Items.Clear();
                // The lookup set on the cell takes priority over the one on the column, as in
                // GetFormattedValue.
                bool own = DataSource != null;
                if (own || columnEx.DataSource != null)
                {
                    // A copy of the table is bound so that selection and sorting in the editor do
                    // not touch the shared table.
                    editCBLB.DataSource = (own ? DataSource : columnEx.DataSource).Copy();
                }
                editCBLB.DisplayMember = own ? DisplayMember : columnEx.DisplayMember;
                editCBLB.ValueMember = own ? ValueMember : columnEx.ValueMember;

                // Any selection left over from the previous cell is cleared, so an empty cell
                // opens with nothing selected.
                editCBLB.ListBox.ClearSelected();
                editCBLB.ListBox.SelectedItem = null;
                if (DataGridView != null
                    && DataGridView.CurrentCell != null
                    && DataGridView.CurrentCell.Value != null)
                {
                    editCBLB.ListBox.SelectedValue = DataGridView.CurrentCell.Value;
                }
            }
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        }

        /// <summary>
        /// 解析格式化后的值（为Update操作前的格式化值）
        /// </summary>
        /// <param name="formattedValue"></param>
        /// <param name="cellStyle"></param>
        /// <param name="formattedValueTypeConverter"></param>
        /// <param name="valueTypeConverter"></param>
        /// <returns></returns>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter formattedValueTypeConverter, System.ComponentModel.TypeConverter valueTypeConverter)
        {
            DKListBoxComboBox editCBLB = DataGridView.EditingControl as DKListBoxComboBox;

            // Focus is moved back to the grid so the dropdown closes while the value is committed.
            DataGridView.Focus();

            if (editCBLB == null)
            {
                // Mono edits the cell in its own text box: the typed text is looked up among the
                // display texts of the lookup that GetFormattedValue uses.
                C_DGV_Column_ListBoxComboBox columnEx = OwningColumn as C_DGV_Column_ListBoxComboBox;
                bool own = DataSource != null;
                foreach (DataRow row in (own ? DataSource : columnEx.DataSource).Rows)
                {
                    if (string.Equals(row[own ? DisplayMember : columnEx.DisplayMember].ToString(), formattedValue as string, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return row[own ? ValueMember : columnEx.ValueMember];
                    }
                }
            }

            // With no selection, or no matching text, the cell stores DBNull rather than null.
            if (editCBLB == null || editCBLB.ListBox.SelectedValue == null)
            {
                return DBNull.Value;
            }
            return editCBLB.ListBox.SelectedValue;
        }


        /// <summary>
        /// GetFormattedValue
        /// </summary>
        /// <param name="value"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellStyle"></param>
        /// <param name="valueTypeConverter"></param>
        /// <param name="formattedValueTypeConverter"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            #region DataSource
            // The lookup set on the cell takes priority over the one on the column; an empty value
            // is left to the column branch below.
            if (DataSource != null && !Utility.IsNull(value))
            {
                // Single quotes are doubled for the DataTable.Select filter; for example, O'Neil
                // becomes 'O''Neil'. The value is compared as a string literal.
                DataRow[] rows = DataSource.Select(ValueMember + "= '" + value.ToString().Replace("'", "''") + "'");
                if (rows != null
                    && rows.Length > 0)
                {
                    return rows[0][DisplayMember];
                }
            }

            #endregion

            #region Column

            C_DGV_Column_ListBoxComboBox columnEx = DataGridView.Columns[ColumnIndex] as C_DGV_Column_ListBoxComboBox;

            if (columnEx != null
                && !Utility.IsNull(value)
                && columnEx.DataSource != null)
            {
                DataRow[] rows = columnEx.DataSource.Select(columnEx.ValueMember + "= '" + value.ToString().Replace("'", "''") + "'");
                if (rows == null || rows.Length == 0)
                {
                    // A code that is not in the column lookup is shown as blank instead of the raw
                    // code.
                    return null;
                }

                return rows[0][columnEx.DisplayMember];
            }
            // Without a lookup, or with an empty value, the stored value is shown as it is.
            return value;

            #endregion
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            C_DGV_Cell_ListBoxComboBox cell = base.Clone() as C_DGV_Cell_ListBoxComboBox;
            if (cell != null)
            {
                // The clone shares the same DataTable instance; it is not a copy.
                cell.DataSource = this.DataSource;
                cell.DisplayMember = this.DisplayMember;
                cell.ValueMember = this.ValueMember;
            }
            return cell;
        }

        #endregion
    }
    #endregion
}
