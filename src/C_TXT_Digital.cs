/*
 * A numeric text box. It cleans any text down to digits, one leading minus and one decimal point.
 * While it does not have focus, it also clamps the number into a range and reformats it with
 * optional group separators and a fixed or optional count of decimal places. Number gives the
 * integer and decimal digit counts, from which SetNumberValue derives the range, narrowed further
 * by MaxValue and MinValue. SetRejectCharsPattern builds the key filter handed to the base class.
 * Setters that affect the display push the current text back through SetText, which calls
 * RejectDigitalChars, then CheckText, then writes base.Text while keeping the caret. OnEnter and
 * OnLeave flip _isEnter before reformatting, so text being edited is raw and text out of focus is
 * formatted.
 */
namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    using Brisalin.LANLEVO.PRD.Basics.Library;

    /// <summary>
    /// 数字类型的输入框
    /// </summary>
    public partial class C_TXT_Digital : DKTextBoxBase
    {
        #region "常数"

        /// <summary>
        /// 限制输入的字符
        /// </summary>
        private const string REJECT_CHARS = @"[^{0}{1}0-9]";

        /// <summary>
        /// 减号
        /// </summary>
        private const string NEGATIVE = @"-";

        /// <summary>
        /// 点
        /// </summary>
        private const string D_POINT = @".";

        /// <summary>
        /// 逗号
        /// </summary>
        private const string D_COMMA = @",";
        #endregion "常数"

        #region "成员变量"

        /// <summary>
        /// 数值
        /// </summary>
        private Point _number = Point.Empty;

        /// <summary>
        /// 文本框中允许输入数字的最大值
        /// </summary>
        private decimal _maxValue = decimal.MaxValue;

        /// <summary>
        /// 文本框中允许输入数字的最小值
        /// </summary>
        private decimal _minValue = decimal.MinValue;

        /// <summary>
        /// 文本框中允许输入的数字的最大值总和
        /// </summary>
        private decimal _maxNumberValue = decimal.MaxValue;

        /// <summary>
        /// 文本框中允许输入的数字的最小值总和
        /// </summary>
        private decimal _minNumberValue = decimal.MinValue;

        /// <summary>
        /// 文本框中的数字
        /// </summary>
        private decimal? _dataValue = null;

        /// <summary>
        /// 是否允许输入负数
        /// </summary>
        private bool _allowNegative = true;

        /// <summary>
        /// 是否允许零
        /// </summary>
        private bool _allowZero = true;

        /// <summary>
        /// 是否有千分符（逗号）
        /// </summary>
        private bool _hasComma = true;

        /// <summary>
        /// 是否显示补齐小数有效位数
        /// </summary>
        private bool _showDecimal = true;

        /// <summary>
        /// 是否显示完整数值
        /// </summary>
        private bool _isEnter = false;
        #endregion "成员变量"

        #region "属性"

        /// <summary>
        /// Gets or sets the number by the project
        /// 获取或设置数字的精度，Number.X为整数位的有效位数，Number.Y为小数位的有效位数
        /// </summary>
        /// <returns>数字的精度，Number.X为整数位的有效位数，Number.Y为小数位的有效位数。</returns>
        [Description("获取或设置数字的精度，Number.X为整数位的有效位数，Number.Y为小数位的有效位数")]
        [Category("CustomerEx")]
        [DefaultValue(typeof(Point), "0, 0")]
        public Point Number
        {
            get { return this._number; }
            set
            {
                // Only a real change rebuilds state, and the order matters: the range and key
                // filter must be updated before the current text is reformatted against them.
                if (this._number != value)
                {
                    this._number = value;
                    this.SetNumberValue();
                    // A Y above zero lets '.' through the key filter. With Y of 0 the point is
                    // rejected and values are rounded to whole numbers when formatted.
                    this.SetRejectCharsPattern();
                    this.SetText(this.Text);
                }
            }
        }

        /// <summary>
        /// Gets or sets the max value by the project
        /// 获取或设置允许输入的数字最大值
        /// </summary>
        /// <returns>允许输入的数字最大值。</returns>
        [Description("获取或设置允许输入的数字最大值")]
        [Category("CustomerEx")]
        [DefaultValue(typeof(decimal), "MaxValue")]
        public decimal MaxValue
        {
            get
            {
                return this._maxValue;
            }

            set
            {
                // A maximum below the current minimum is silently ignored, so the range never
                // inverts; when moving both bounds upward, raise MaxValue before MinValue.
                if (value < this._minValue)
                {
                    return;
                }

                if (this._maxValue != value)
                {
                    this._maxValue = value;
                    // The text is reformatted only when SetNumberValue reports that MaxValue or
                    // MinValue narrowed the range derived from the digit counts.
                    bool isChange = this.SetNumberValue();
                    if (isChange)
                    {
                        this.SetText(this.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the min value by the project
        /// 获取或设置允许输入的数字最小值
        /// </summary>
        /// <returns>允许输入的数字最小值。</returns>
        [Description("获取或设置允许输入的数字最小值")]
        [Category("CustomerEx")]
        [DefaultValue(typeof(decimal), "MinValue")]
        public decimal MinValue
        {
            get
            {
                return this._minValue;
            }

            set
            {
                // This mirrors MaxValue: a minimum above the current maximum is ignored.
                if (value > this._maxValue)
                {
                    return;
                }

                if (this._minValue != value)
                {
                    this._minValue = value;
                    bool isChange = this.SetNumberValue();
                    if (isChange)
                    {
                        this.SetText(this.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the data value by the project
        /// 获取或设置文本框的数字
        /// </summary>
        /// <returns>文本框的数字。</returns>
        [Description("获取或设置文本框的数字")]
        [Category("CustomerEx")]
        [DefaultValue(null)]
        public decimal? DataValue
        {
            get { return this._dataValue; }

            set
            {
                if (this._dataValue != value)
                {
                    this._dataValue = value;

                    // The value goes through SetText like typed text, so outside focus it is
                    // clamped and rounded and _dataValue is overwritten. With Number (3,2),
                    // assigning 1234.567 shows 999.99, and DataValue then reads 999.99.
                    this.SetText(this._dataValue == null ? "" : this._dataValue.ToString());
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether allow negative.
        /// </summary>
        [Description("获取或设置是否允许输入负数")]
        [Category("CustomerEx")]
        [DefaultValue(true)]
        public bool AllowNegative
        {
            get
            {
                return this._allowNegative;
            }

            set
            {
                if (this._allowNegative != value)
                {
                    this._allowNegative = value;
                    // The range is recomputed because the derived minimum becomes 0 when negatives
                    // are disallowed.
                    bool isChange = this.SetNumberValue();
                    // The text is reformatted here only when the key filter stayed unchanged and
                    // MaxValue or MinValue narrowed the range.
                    isChange = !this.SetRejectCharsPattern() && isChange;
                    if (isChange)
                    {
                        this.SetText(this.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether allow zero.
        /// </summary>
        [Description("获取或设置是否允许零值")]
        [Category("CustomerEx")]
        [DefaultValue(true)]
        public bool AllowZero
        {
            get
            {
                return this._allowZero;
            }

            set
            {
                if (this._allowZero != value)
                {
                    this._allowZero = value;
                    // Zero is rejected only in CheckText, so running SetText again refreshes
                    // HasError for the current value.
                    this.SetText(this.Text);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether has comma.
        /// </summary>
        [Description("获取或设置是否有千分符（逗号）")]
        [Category("CustomerEx")]
        [DefaultValue(true)]
        public bool HasComma
        {
            get
            {
                return this._hasComma;
            }

            set
            {
                if (this._hasComma != value)
                {
                    this._hasComma = value;
                    // Reformatting adds or removes group separators; separators already in the
                    // text are always stripped first by RejectDigitalChars.
                    this.SetText(this.Text);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show decimal.
        /// </summary>
        [Description("获取或设置是否显示补齐小数有效位数")]
        [Category("CustomerEx")]
        [DefaultValue(true)]
        public bool ShowDecimal
        {
            get
            {
                return this._showDecimal;
            }

            set
            {
                if (this._showDecimal != value)
                {
                    this._showDecimal = value;
                    // With ShowDecimal on, decimals are padded to Y places (1.5 with Y=2 shows
                    // 1.50); with it off, trailing zeros are dropped (1.50 shows 1.5).
                    this.SetText(this.Text);
                }
            }
        }
        #endregion "属性"

        #region "构造器"

        /// <summary>
        /// Initializes a new instance of the C_TXT_Digital class. 
        /// Sets up the information of the C_TXT_Digital class.</summary>
        public C_TXT_Digital()
        {
            // After the designer container is created, the constructor builds the key filter from
            // the defaults, [^-0-9], so only digits and a minus pass until Number allows a point.
            this.InitializeComponent();

            // 禁止文本变蓝
            this.ContinueWndProc = false;

            // 输入模式为默认模式
            this.ImeMode = ImeMode.Off;

            // 生成符串
            this.SetRejectCharsPattern();
        }
        #endregion "构造器"

        #region "方法"

        /// <summary>
        /// 初始化文本框
        /// </summary>
        public void InitControl()
        {
            // This resets the precision and every bound to the full decimal range. AllowNegative,
            // AllowZero, HasComma, ShowDecimal, DataValue and the displayed text are left as they
            // are, and nothing is reformatted until the next SetText.
            this._number = Point.Empty;
            this._maxValue = decimal.MaxValue;
            this._minValue = decimal.MinValue;
            this._maxNumberValue = decimal.MaxValue;
            this._minNumberValue = decimal.MinValue;

            // With Number emptied, the point is dropped from the key filter again.
            this.SetRejectCharsPattern();
        }

        /// <summary>
        /// Rejects the digital chars by the project.
        /// 除去数值以外的输入
        /// </summary>
        /// <param name="text">输入的文字</param>
        /// <returns>除去数值以外的字符后的文本。</returns>
        protected virtual string RejectDigitalChars(string text)
        {
            // 如果提供的字符是空的话。
            if (string.IsNullOrEmpty(text))
            {
                // Blank input clears the value, so DataValue reads null whenever the box is empty,
                // focused or not.
                this._dataValue = null;
                return text;
            }

            // Only minus, point and digits are kept, whatever the settings, so a formatted
            // "1,234.50" becomes "1234.50". After that, a single leading minus survives only when
            // negatives are allowed ("-1-2" gives "-12"); otherwise every minus is removed.
            string rejectCharsPattern = @"[^-.0-9]";

            // text去除其他字符。
            text = Regex.Replace(text, rejectCharsPattern, string.Empty);

            // 如果允许负数。
            if (this._allowNegative && text.StartsWith(NEGATIVE))
            {
                /// 去除其他"-"。
                text = NEGATIVE + text.Replace(NEGATIVE, string.Empty);
            }
            else
            {
                /// 去除所有"-"。
                text = text.Replace(NEGATIVE, string.Empty);
            }

            // 如果只有一个"."，除了第一个"."之外，其他"."全部消除。
            if (text.Contains(D_POINT))
            {
                // The first point stays where it was and the rest are dropped: "1.2.3" has its
                // first point at index 1, becomes "123", then "1.23".
                int i = text.IndexOf(D_POINT);

                /// 去除所有原有的"."。
                text = text.Replace(D_POINT, string.Empty);

                /// 有一个"."的插入。
                text = text.Insert(i, D_POINT);
            }

            /// 在未获取焦点情况下
            if (!this._isEnter)
            {
                /// 判断是否是数字。
                decimal value;
                // Parsing and formatting run only out of focus. While the box has focus, the
                // cleaned text is returned as it is and _dataValue keeps its previous value.
                if (decimal.TryParse(text, out value))
                {
                    /// 判断当前text值是否超过限制范围。
                    if (value > this._maxNumberValue)
                    {
                        // The number is clamped into the range from SetNumberValue, so 1234 with
                        // Number (3,0) becomes 999.
                        value = this._maxNumberValue;
                    }

                    /// 判断当前text值是否超过限制范围。
                    if (value < this._minNumberValue)
                    {
                        value = this._minNumberValue;
                    }

                    /// 小数位格式。
                    string decimalFormat = null;
                    // With Y of 0 no decimal part is formatted, so fractions are rounded to whole
                    // numbers: 12.7 shows 13.
                    if (this._number.Y > 0)
                    {
                        /// 判断是否显示补齐小数有效位数。
                        if (this._showDecimal)
                        {
                            // A Y of 2 gives ".00", so 3.1 shows 3.10.
                            decimalFormat = D_POINT.PadRight(this._number.Y + 1, '0');
                        }
                        else
                        {
                            // A Y of 2 gives ".##", so 3.10 shows 3.1 and 3 shows 3.
                            decimalFormat = D_POINT.PadRight(this._number.Y + 1, '#');
                        }
                    }

                    /// 整数位格式。
                    string format = null;

                    // 判断是否千分符
                    if (this._hasComma)
                    {
                        format = @"#,##0";
                        // In a culture using ',' and '.', 1234567.8 with Y=2 and ShowDecimal
                        // becomes "1,234,567.80". The value is then read back from this text, so
                        // DataValue holds the clamped, rounded number that is shown.
                        text = value.ToString(format + decimalFormat);
                    }
                    else
                    {
                        format = @"####0";
                        // The same value without separators is "1234567.80".
                        text = value.ToString(format + decimalFormat);
                    }

                    /// 获取decimal值。
                    this._dataValue = Convert.ToDecimal(text);
                }
                else
                {
                    // Text such as "-" or "." does not parse; the cleaned text stays visible but
                    // the value is cleared.
                    this._dataValue = null;
                }
            }

            return text;
        }

        /// <summary>
        /// Checks the text by the project.
        /// </summary>
        /// <param name="text">输入的文字</param>
        /// <returns>检查是否输入成功。</returns>
        protected override bool CheckText(string text)
        {
            // Base validation runs first, and its failure is returned without touching HasError or
            // ErrorMessage here.
            bool result = base.CheckText(text);
            if (!result)
            {
                return false;
            }

            /// 如果不允许输入零，而且输入的值是零的情况
            if (!this._allowZero && this._dataValue == 0)
            {
                /// 设定错误消息。
                this.HasError = true;
                // This check relies on _dataValue as just refreshed by RejectDigitalChars in
                // SetText. While focused, that is the value from the last unfocused pass or
                // DataValue assignment.
                this.ErrorMessage = "不能输入零";
                return false;
            }
            else
            {
                // Any other input that passed the base check clears the error flag and message.
                this.HasError = false;
                this.ErrorMessage = string.Empty;
            }

            return true;
        }

        /// <summary>
        /// 设定值以后自动转换
        /// </summary>
        /// <param name="text">输入的文字</param>
        /// <returns>文本框显示的文字。</returns>
        protected override bool SetText(string text)
        {
            // TextValue is cleared first, so it stays null whenever the check fails; only
            // validated text is stored.
            TextValue = null;

            /// 除去数值以外的输入
            text = this.RejectDigitalChars(text);

            if (this.CheckText(text))
            {
                TextValue = text;
            }

            // 判断文本框是否发生变化
            if (base.Text != text)
            {
                // Text发生变化指示Flag
                this.IsSetText = true;

                /// 保存原来光标的位置。
                int i = this.SelectionStart;

                /// 获取重置前后字符长度的差。
                int length = 0;
                // The caret is corrected only while focused. The length is the number of
                // characters the cleaning removed: "12a3" becoming "123" gives 1.
                if (this._isEnter)
                {
                    length = base.Text.Length - text.Length;
                }

                /// 绘制文本框。
                base.Text = text;

                /// 如果原来光标在最后一位，维持原来光标的位置在光标后面。
                if (this._isEnter)
                {
                    // The caret moves left by that count, clamped at 0: a caret at 4 in "12a3"
                    // lands at 3, the end of "123".
                    int j = i - length;
                    this.SelectionStart = j > 0 ? j : 0;
                }

                // The assignment raised TextChanged itself, so the caller does not raise it again.
                return false;
            }

            // This is reached when the cleaned text already equals base.Text, so nothing was
            // written.
            return true;
        }

        /// <summary>
        /// 补充OnEnter
        /// </summary>
        /// <param name="e">Event Argument.</param>
        protected override void OnEnter(EventArgs e)
        {
            /// 光标停留在文本框内。
            this._isEnter = true;
            // The flag is set before SetText so RejectDigitalChars skips formatting; on focus,
            // "1,234.50" turns into "1234.50" for editing.
            this.SetText(this.Text);

            // 进行基类的OnEnter操作
            base.OnEnter(e);
        }

        /// <summary>
        /// 补充OnLeave
        /// </summary>
        /// <param name="e">Event Argument.</param>
        protected override void OnLeave(EventArgs e)
        {
            /// 光标失去焦点。
            this._isEnter = false;
            // The flag is cleared first so this pass clamps, formats and refreshes DataValue from
            // what was typed.
            this.SetText(this.Text);

            // 进行基类的OnLeave操作
            base.OnLeave(e);
        }
        #endregion "方法"

        #region "非公开方法"

        /// <summary>
        /// setNumberValue
        /// </summary>
        /// <returns>数字范围的设定。</returns>
        private bool SetNumberValue()
        {
            // 如果非常显示零，全部设为默认是值
            if (this._number.IsEmpty)
            {
                // Number (0,0) imposes no digit limit; the minimum is 0 only when negatives are
                // disallowed.
                this._maxNumberValue = decimal.MaxValue;
                this._minNumberValue = this._allowNegative ? decimal.MinValue : decimal.Zero;
            }
            else
            {
                // Number (3,2) yields a maximum of 999.99 and, with negatives allowed, a minimum
                // of -999.99.
                this._maxNumberValue = DNumber.ToDecimal(this._number);
                this._minNumberValue = this._allowNegative ? decimal.Zero - this._maxNumberValue : decimal.Zero;
            }

            bool isChanged = false;

            //// 超出范围的情况下，设定为整数值
            if (this._maxValue < this._maxNumberValue)
            {
                // A MaxValue tighter than the digit limit takes over: MaxValue 500 with Number
                // (3,2) makes 500 the ceiling. The flag tells callers that the explicit bounds
                // decided the range.
                isChanged = true;
                this._maxNumberValue = this._maxValue;
            }

            //// 超出范围的情况下，设定为整数值.
            if (this._minValue > this._minNumberValue)
            {
                // The floor works the same way: MinValue 10 replaces both 0 and -999.99.
                isChanged = true;
                this._minNumberValue = this._minValue;
            }

            return isChanged;
        }

        /// <summary>
        /// setRejectCharsPattern
        /// </summary>
        /// <returns>范围设定。</returns>
        private bool SetRejectCharsPattern()
        {
            // REJECT_CHARS gets '-' when negatives are allowed and '.' when Y > 0. The defaults
            // give [^-0-9], Number (3,2) gives [^-.0-9], and the same without negatives gives
            // [^.0-9].
            string rejectCharsPattern = string.Format(REJECT_CHARS, this._allowNegative ? NEGATIVE : string.Empty, this._number.Y > 0 ? D_POINT : string.Empty);

            if (this.RejectChars != rejectCharsPattern)
            {
                this.RejectChars = rejectCharsPattern;
                // True means RejectChars received a new pattern; AllowNegative uses this to decide
                // whether to reformat.
                return true;
            }
            return false;
        }
        #endregion "非公开方法"
    }
}
