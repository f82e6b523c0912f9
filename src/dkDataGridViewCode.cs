/*
 * Two types work together for an upper-case code column: C_DGV_Column_Code creates C_DGV_Cell_Code
 * cells and rejects any other cell template, and the cell configures the C_DGV_Code editor when
 * editing starts. Both carry a MaxInputLength in which 32767 means not set. The cell's own value
 * wins, otherwise the column's is used, and the result goes to the base text-box cell so the
 * editor ends up with that limit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    //code格式的单元格
    public class C_DGV_Cell_Code : DataGridViewTextBoxCell 
    {
        public C_DGV_Cell_Code()
        {
            // This MaxInputLength hides the base text-box cell's property of the same name; 32767
            // marks it as unset.
            this.MaxInputLength = 32767;
        }
        public override Type EditType 
        {
            get 
            {
                return typeof(C_DGV_Code);
            }
        }

        /// <summary>
        /// 获取或设置最大输入长度，只有该属性的值不等于32767时起作用
        /// </summary>
        [DefaultValue(32767)]
        public Int32 MaxInputLength { get; set; }


        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            C_DGV_Code txtCode = this.DataGridView.EditingControl as C_DGV_Code;

            if (initialFormattedValue != null)
            {
                // The base call below puts this value into the editor's text, so it is upper-cased
                // too; for example "ab12" becomes "AB12".
                initialFormattedValue = initialFormattedValue.ToString().ToUpper();
            }

            txtCode.CharacterCasing = CharacterCasing.Upper;

            if (this.DataGridView != null && this.DataGridView.CurrentCell != null && this.DataGridView.CurrentCell.Value != null)
            {
                txtCode.Text = this.DataGridView.CurrentCell.Value as string;
                txtCode.Text = txtCode.Text.ToUpper();
            }

            // Example: a cell at 32767 and a column at 10 give the editor a MaxLength of 10, while
            // a cell set to 8 gives 8 whatever the column holds. If the owning column is not a
            // C_DGV_Column_Code, the editor's length is left as it was.
            if (this.MaxInputLength != 32767)
            {
                txtCode.MaxLength = this.MaxInputLength;
            }
            else
            {
                C_DGV_Column_Code owningColumn = this.OwningColumn as C_DGV_Column_Code;
                if (owningColumn != null)
                {
                    txtCode.MaxLength = owningColumn.MaxInputLength;
                }
            }
            // The base sets the editor's length from its own MaxInputLength, so it gets the
            // limit chosen above.
            base.MaxInputLength = txtCode.MaxLength;
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        }
    }
    public class C_DGV_Column_Code : DataGridViewColumn
    {
        public C_DGV_Column_Code()
            : base(new C_DGV_Cell_Code())
        {
            this.MaxInputLength = 32767;
        }
        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                // Accepts only C_DGV_Cell_Code itself or a type derived from it.
                if (value != null && !typeof(C_DGV_Cell_Code).IsAssignableFrom(value.GetType()))
                    throw new InvalidCastException("Must be a C_DGV_Cell_Code");
                base.CellTemplate = value;
            }
        }

        /// <summary>
        /// 获取或设置最大输入长度，只有该属性的值不等于32767时起作用
        /// </summary>
        [DefaultValue(32767)]
        public Int32 MaxInputLength { get; set; }
        protected C_DGV_Cell_Code Cell
        {
            get
            {
                return this.CellTemplate as C_DGV_Cell_Code;
            }
        }
    }
}
