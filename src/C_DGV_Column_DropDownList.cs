/*
 * Defines a grid column whose cells are built from a C_DGV_Cell_DropDownList template. The column
 * holds a DataTable and the display and value member names, and Clone carries these three settings
 * over to the copy.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// 下拉输入文本框列
    /// </summary>
    public class C_DGV_Column_DropDownList : DataGridViewColumn
    {
        /// <summary>
        /// 数据源
        /// </summary>
        private DataTable _dataSource = null;
        /// <summary>
        /// The setter stores the reference as given, so the column shares the caller's DataTable.
        /// </summary>
        [DefaultValue(null)]
        public DataTable DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        /// <summary>
        /// DisplayMember
        /// </summary>
        private string _displayMember = null;
        [DefaultValue(null)]
        public string DisplayMember
        {
            get { return _displayMember; }
            set { _displayMember = value; }
        }

        /// <summary>
        /// ValueMember
        /// </summary>
        private string _valueMember = null;
        [DefaultValue(null)]
        public string ValueMember
        {
            get { return _valueMember; }
            set { _valueMember = value; }
        }

        /// <summary>
        /// 下拉输入文本框列构造函数
        /// </summary>
        public C_DGV_Column_DropDownList()
            : base(new C_DGV_Cell_DropDownList())
        {
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // If base.Clone returns another type, the as cast gives null, nothing is copied, and
            // null is returned.
            C_DGV_Column_DropDownList column = base.Clone() as C_DGV_Column_DropDownList;
            if (column != null)
            {
                // The base Clone does not copy custom properties.
                column.DataSource = this.DataSource;
                // DataSource above is copied by reference, so the original and the clone share one
                // DataTable.
                column.DisplayMember = this.DisplayMember;
                column.ValueMember = this.ValueMember;
            }
            return column;
        }
    }
}
