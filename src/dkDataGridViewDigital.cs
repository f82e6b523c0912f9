/*
 * Defines a numeric cell and its column. The column keeps the number settings (digit counts, min
 * and max, whether negatives and zero are allowed, thousands comma, padded decimals), and each of
 * its setters also pushes the value into its cell template. The cell uses a C_TXT_Digital in two
 * roles. One is the grid's editing control, configured and loaded from the cell's value when
 * editing starts. The other is a private instance used as a formatter, so display text and parsing
 * follow the control's rules. Parsing turns the control's DataValue back into the cell's
 * ValueType, or into DBNull when it holds no value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public class C_DGV_Cell_Digital : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Point.Empty, so both digit counts start at 0 until set.
        /// </summary>
        private Point _number = Point.Empty;
        private Decimal _maxValue = Decimal.MaxValue;
        private Decimal _minValue = Decimal.MinValue;
        private Boolean _allowNegative = true;
        private Boolean _allowZero = true;
        private Boolean _hasComma = true;
        private Boolean _showDecimal = true;

        /// <summary>
        /// A private formatter instance, reset and reconfigured on every GetFormattedValue call.
        /// ParseFormattedValue reuses it when the editing control is not a C_TXT_Digital, with
        /// whatever settings the last formatting call left in it.
        /// </summary>
        private C_TXT_Digital _txtDigital = new C_TXT_Digital();

        public C_DGV_Cell_Digital()
        {
        }
        /// <summary>
        /// 获取或设置数字的精度，Number.X为整数位的有效位数，Number.Y为小数位的有效位数
        /// </summary>
        public Point Number
        {
            get { return _number; }
            set
            {
                _number = value;
            }
        }

        public Decimal MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
            }
        }

        public Decimal MinValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
            }
        }

        public Boolean AllowNegative
        {
            get { return _allowNegative; }
            set
            {
                _allowNegative = value;
            }
        }

        public Boolean AllowZero
        {
            get { return _allowZero; }
            set
            {
                _allowZero = value;
            }
        }

        public Boolean HasComma
        {
            get { return _hasComma; }
            set
            {
                _hasComma = value;
            }
        }

        public Boolean ShowDecimal
        {
            get { return _showDecimal; }
            set
            {
                _showDecimal = value;
            }
        }
        public override Type EditType
        {
            get
            {
                return typeof(C_DGV_Digital);
            }
        }

        /// <summary>
        /// InitControl runs first so the copied settings land on a reset control. The value is
        /// loaded only when it is non-null, not DBNull and IConvertible, through Convert.ToDecimal,
        /// so an Int32 5 becomes a DataValue of 5. Otherwise no DataValue is set here.
        /// </summary>
        public override void InitializeEditingControl(Int32 rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            C_TXT_Digital txtDigital = this.DataGridView.EditingControl as C_TXT_Digital;
            if (txtDigital != null)
            {
                txtDigital.InitControl();
                txtDigital.Number = this.Number;
                txtDigital.MaxValue = this.MaxValue;
                txtDigital.MinValue = this.MinValue;
                // MaxInputLength is the base text-box cell's limit, which is 32767 unless changed.
                txtDigital.MaxLength = this.MaxInputLength;

                txtDigital.AllowNegative = this.AllowNegative;
                txtDigital.AllowZero = this.AllowZero;
                txtDigital.HasComma = this.HasComma;
                txtDigital.ShowDecimal = this.ShowDecimal;

                if (this.Value != null && this.Value != DBNull.Value && this.Value is IConvertible)
                {
                    txtDigital.DataValue = Convert.ToDecimal(this.Value);
                }
            }
            // The base text-box cell runs after the settings are applied and, when the editor is a
            // TextBox, also sets its text from initialFormattedValue.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            C_TXT_Digital txtDigital = this.DataGridView.EditingControl as C_TXT_Digital;
            if (txtDigital == null)
            {
                // Mono edits the cell in its own text box, whose text is read through the cell's
                // formatter.
                txtDigital = _txtDigital;
                txtDigital.Text = formattedValue as string;
            }
            
            DataGridView.Focus();

            // A DataValue without a value maps to DBNull.Value rather than 0.
            if (!txtDigital.DataValue.HasValue)
            {
                return DBNull.Value;
            }
            else
            {
                // The decimal is converted to whatever ValueType the cell reports: a DataValue of
                // 12 with an Int32 ValueType returns a boxed Int32 12, and with Decimal it comes
                // back unchanged.
                return (txtDigital.DataValue as IConvertible).ToType(this.ValueType, null);
            }
        }
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // Text is cleared so that a value skipped below returns the reset control's text
            // rather than the text of the last cell formatted. Every setting is then copied from
            // this cell.
            _txtDigital.InitControl();
            _txtDigital.Text = null;

            _txtDigital.Number = this.Number;
            _txtDigital.MaxValue = this.MaxValue;
            _txtDigital.MinValue = this.MinValue;
            _txtDigital.MaxLength = this.MaxInputLength;

            _txtDigital.AllowNegative = this.AllowNegative;
            _txtDigital.AllowZero = this.AllowZero;
            _txtDigital.HasComma = this.HasComma;
            _txtDigital.ShowDecimal = this.ShowDecimal;


            // Null, DBNull, an empty string and non-IConvertible values are not loaded and display
            // as the cleared control's text. A decimal such as 1234.5 is loaded and rendered by
            // the control's own rules from Number, HasComma and ShowDecimal.
            if (value != null && value != DBNull.Value && value.ToString() != "" && value is IConvertible)
            {
                _txtDigital.DataValue = Convert.ToDecimal(value);
            }
            return _txtDigital.Text;
        }

        public override object Clone()
        {
            // base.Clone copies the cell's ordinary state, but the number settings live in private
            // fields, so they are copied over by hand.
            C_DGV_Cell_Digital cell = base.Clone() as C_DGV_Cell_Digital;
            if (cell != null)
            {
                cell.Number = this.Number;
                cell.MaxValue = this.MaxValue;
                cell.MinValue = this.MinValue;

                cell.AllowNegative = this.AllowNegative;
                cell.AllowZero = this.AllowZero;
                cell.HasComma = this.HasComma;
                cell.ShowDecimal = this.ShowDecimal;
            }
            return cell;
        }
    }
    public class C_DGV_Column_Digital : DataGridViewColumn
    {
        private Point _number = Point.Empty;
        /// <summary>
        /// The column's min and max start at zero, while a fresh cell's start at Decimal.MinValue
        /// and Decimal.MaxValue. The template only takes the column's value when the setter runs.
        /// </summary>
        private Decimal _maxValue = Decimal.Zero;
        private Decimal _minValue = Decimal.Zero;
        private Boolean _allowNegative = true;
        private Boolean _allowZero = true;
        private Boolean _hasComma = true;
        private Boolean _showDecimal = true;
        /// <summary>
        /// 带数字格式的DataGridViewColumn
        /// </summary>
        public C_DGV_Column_Digital()
            : base(new C_DGV_Cell_Digital())
        {
            // Numbers are right-aligned by default in every cell of the column.
            this.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        /// <summary>
        /// 获取或设置数字的精度，Number.X为整数位的有效位数，Number.Y为小数位的有效位数
        /// </summary>
        [Description("获取或设置数字的精度，Number.X为整数位的有效位数，Number.Y为小数位的有效位数")]
        [Category("CustomerEx")]
        public Point Number
        {
            get { return _number; }
            set
            {
                _number = value;
                // Each setter writes both the column field and the cell template, so cells created
                // from the template afterwards pick up the setting.
                this.Cell.Number = _number;
            }
        }

        [Description("获取或设置允许输入的数字最大值")]
        [Category("CustomerEx")]
        public Decimal MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                this.Cell.MaxValue = value;
            }
        }

        [Description("获取或设置允许输入的数字最小值")]
        [Category("CustomerEx")]
        public Decimal MinValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                this.Cell.MinValue = value;
            }
        }

        [Description("获取或设置是否允许输入负数")]
        [Category("CustomerEx")]
        [DefaultValue(true)]
        public Boolean AllowNegative
        {
            get { return _allowNegative; }
            set
            {
                _allowNegative = value;
                this.Cell.AllowNegative = value;
            }
        }

        [Description("获取或设置是否允许零值")]
        [Category("CustomerEx")]
        [DefaultValue(true)]
        public Boolean AllowZero
        {
            get { return _allowZero; }
            set
            {
                _allowZero = value;
                this.Cell.AllowZero = value;
            }
        }

        [Description("获取或设置是否有千分符（逗号）")]
        [Category("CustomerEx")]
        [DefaultValue(true)]
        public Boolean HasComma
        {
            get { return _hasComma; }
            set
            {
                _hasComma = value;
                this.Cell.HasComma = value;
            }
        }

        [Description("获取或设置是否显示补齐小数有效位数")]
        [Category("CustomerEx")]
        [DefaultValue(true)]
        public Boolean ShowDecimal
        {
            get { return _showDecimal; }
            set
            {
                _showDecimal = value;
                this.Cell.ShowDecimal = value;
            }
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                // Only C_DGV_Cell_Digital or a type derived from it passes.
                if (value != null && !typeof(C_DGV_Cell_Digital).IsAssignableFrom(value.GetType()))
                    throw new InvalidCastException("Must be a C_DGV_Cell_Digital");
                base.CellTemplate = value;
            }
        }

        protected C_DGV_Cell_Digital Cell
        {
            get
            {
                // Returns null when the template has been set to null.
                return this.CellTemplate as C_DGV_Cell_Digital;
            }
        }

        public override object Clone()
        {
            // base.Clone copies the column along with a clone of its cell template. Reassigning
            // each setting through the setters restores the private fields and also pushes them
            // into the cloned template.
            C_DGV_Column_Digital column = base.Clone() as C_DGV_Column_Digital;
            if (column != null)
            {
                column.Number = this.Number;
                column.MaxValue = this.MaxValue;
                column.MinValue = this.MinValue;
                column.AllowNegative = this.AllowNegative;
                column.AllowZero = this.AllowZero;
                column.HasComma = this.HasComma;
                column.ShowDecimal = this.ShowDecimal;
            }
            return column;
        }
    }
}
