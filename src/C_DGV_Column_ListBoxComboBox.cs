/*
 * A grid column for list-box combo cells that holds a shared DataTable lookup and its display and
 * value member names. C_DGV_Cell_ListBoxComboBox reads these whenever the cell has no DataSource
 * of its own, both to show the display text for a stored value and to fill its editor. Cloning
 * copies the three settings, and the cell template is limited to that cell type.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// 列表下拉组合列
    /// </summary>
    public class C_DGV_Column_ListBoxComboBox : DataGridViewColumn
    {

        /// <summary>
        /// 数据源
        /// </summary>
        private DataTable _dataSource = null;
        [DefaultValue(null)]
        public DataTable DataSource
        {
            get { return _dataSource; }
            set
            {
                // Stored by reference, not copied: the cells query it with Select, and the editor
                // binds only a Copy of it.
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

        /// <summary>
        /// 列表下拉组合列构造函数
        /// </summary>
        public C_DGV_Column_ListBoxComboBox()
            : base(new C_DGV_Cell_ListBoxComboBox())
        {
        }


        /// <summary>
        /// CellTemplate
        /// </summary>
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Only C_DGV_Cell_ListBoxComboBox or a type derived from it is accepted, and null is
                // allowed.
                if (value != null &&
                     !typeof(C_DGV_Cell_ListBoxComboBox).IsAssignableFrom(value.GetType()))
                {
                    // Thrown before the base template changes, so a rejected value leaves the
                    // current template in place.
                    throw new InvalidCastException("Must be a ListBoxComboBoxCell");
                }
                base.CellTemplate = value;
            }
        }

        /// <summary>
        /// Cell
        /// </summary>
        protected C_DGV_Cell_ListBoxComboBox Cell
        {
            get
            {
                // Null only when the template was set to null, since the setter rejects every
                // other type.
                return CellTemplate as C_DGV_Cell_ListBoxComboBox;
            }
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            C_DGV_Column_ListBoxComboBox column = base.Clone() as C_DGV_Column_ListBoxComboBox;
            if (column != null)
            {
                // The clone shares the same DataTable instance with this column.
                column.DataSource = this.DataSource;
                column.DisplayMember = this.DisplayMember;
                column.ValueMember = this.ValueMember;
            }
            return column;
        }


    }


}
