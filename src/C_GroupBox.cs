/*
 * A group box whose caption strip can be clicked to collapse the box to a single text line and
 * expand it again, moving and stretching sibling controls below it so the layout follows.
 * _isExpand (IsExpand) switches the feature on or off, and _isExpanding records whether the box is
 * open right now. Switch does the resizing: it saves the full height in _originalHeight and the
 * shift it applied in _differenceHeight. Every caption change goes through AdjustHeaderText, which
 * strips any open or closed mark from the end of the text and appends the current one;
 * _isAdjustingHeaderText guards it because writing Text raises TextChanged again.
 * RadioBindingValue links the checked child RadioButton to its Tag.
 */
namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Brisalin.LANLEVO.PRD.Basics.Library;

    /// <summary>
    /// GroupBox的控件
    /// </summary>
    public partial class C_GroupBox : DKGroupBox
    {
        #region "内部变数"

        /// <summary>
        /// dkGroupBox控件是否是展开状态。
        /// </summary>
        private bool _isExpand = true;

        /// <summary>
        /// dkGroupBox控件是否可以调整大小。
        /// </summary>
        private bool _canExpand = true;

        /// <summary>
        /// dkGroupBox控件关闭的时候控件左上方显示的符号。
        /// </summary>
        private string _closingMark = ControlsConst.CLOSING_MARK;

        /// <summary>
        /// dkGroupBox控件打开的时候控件左上方显示的符号。
        /// </summary>
        private string _openingMark = ControlsConst.OPENING_MARK;

        /// <summary>
        /// dkGroupBox控件是否处于打开状态。
        /// </summary>
        private bool _isExpanding = true;

        /// <summary>
        /// dkGroupBox控件的原始高度
        /// </summary>
        private int _originalHeight = -1;

        /// <summary>
        /// dkGroupBox控件的高度偏差。
        /// </summary>
        private int _differenceHeight = 0;

        /// <summary>
        /// Only Once
        /// </summary>
        private bool _isAdjustingHeaderText = false;

        /// <summary>
        /// 初始化需要设定的Flag
        /// </summary>
        private bool _originalExpand = true;
        #endregion "内部变数"

        #region "构造器"

        /// <summary>
        /// Initializes a new instance of the C_GroupBox class. 
        /// Sets up the information of the C_GroupBox class.</summary>
        public C_GroupBox()
        {
            // The designer container is created first, and then the handlers are attached so that
            // text changes keep the mark in place and clicks on the caption toggle the box.
            this.InitializeComponent();

            // 设定GroupBox显示的文字
            this.TextChanged += new EventHandler(this.dkGroupBox_TextChanged);

            // 鼠标按下的时候更改GroupBox的大小。
            this.MouseClick += new MouseEventHandler(this.dkGroupBox_MouseClick);

            // A transparent background lets the parent's background show behind the box.
            this.BackColor = System.Drawing.Color.Transparent;
        }
        #endregion "构造器"

        #region "属性设定"

        /// <summary>
        /// Gets or sets the originalHeight of control by the project.
        /// 设定和取得GroupBox原始的高度
        /// </summary>
        [Browsable(false)]
        [Description("dkGroupBox控件原始高度的设定和取得。")]
        public int OriginalHeight
        {
            // This is -1 until the first collapse stores the full height. Expanding restores the
            // height only while this value is above zero, so setting it by hand changes the height
            // a later expand returns to.
            get
            {
                return this._originalHeight;
            }

            set
            {
                this._originalHeight = value;
            }
        }
        #endregion "属性设定"

        #region "属性设定"

        /// <summary>
        /// Gets or sets a value indicating whether is expand
        /// 设定和取得GroupBox是否已经打开
        /// </summary>
        /// <returns>GroupBox是否已经打开。</returns>
        [Bindable(true)]
        [DefaultValue(true)]
        [Description("dkGroupBox控件是否是展开状态的设定和取得。")]
        public bool IsExpand
        {
            get
            {
                return this._isExpand;
            }

            set
            {
                // Only a real change is handled, so assigning the current value never resizes the
                // box or rewrites the caption.
                if (this._isExpand != value)
                {
                    // Turning the feature off stores the current open state in _originalExpand and
                    // forces the box open; Switch(true) is allowed then because its early exit
                    // applies only while the box is already open. Turning the feature back on
                    // restores the stored state.
                    this._isExpand = value;
                    /// 更换GroupBox的大小。

                    /// 如果当前的GroupBox没有打开。
                    if (!this._isExpand)
                    {
                        // 保存原来的值
                        this._originalExpand = this._isExpanding;
                        /// 如果不是处于打开状态
                        if (!this._isExpanding)
                        {
                            /// GroupBox展开。
                            this.Switch(true);
                        }
                        else
                        {
                            // The box is already open, so only the caption changes; with _isExpand
                            // now false, AdjustHeaderText strips the mark and adds none.
                            this.AdjustHeaderText();
                        }
                    }
                    else
                    {
                        // Example: a closed box has IsExpand set to false, which opens it and
                        // stores false. Setting IsExpand back to true finds false != true, so
                        // Switch(false) collapses the box again.
                        if (this._originalExpand != this._isExpanding)
                        {
                            this.Switch(this._originalExpand);
                        }
                        else
                        {
                            // The states already agree, so only the mark removed while the feature
                            // was off is appended again.
                            this.AdjustHeaderText();
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Gets or sets a value indicating whether can expand by the project
        /// 设定和取得是否可以关开
        /// </summary>
        /// <returns>set the boolean value</returns>
        [DefaultValue(true)]
        public bool CanExpand
        {
            get
            {
                return this._canExpand;
            }

            // Only the mouse handler reads this flag; turning it off leaves the current state and
            // caption mark as they are.
            set
            {
                this._canExpand = value;
            }
        }

        /// <summary>
        /// Gets the differenceHeight of control by the project.
        /// 取得GroupBox的高度差
        /// </summary>
        [Bindable(false)]
        [DefaultValue(0)]
        [Description("dkGroupBox控件的高度差的取得。")]
        public int DifferenceHeight
        {
            // This is the last shift Switch applied to siblings: the height removed on collapse or
            // the height added back on expand.
            get
            {
                return this._differenceHeight;
            }
        }

        /// <summary>
        /// Gets a value indicating whether is expanding by the project.
        /// dkGroupBox控件是否处于打开状态
        /// </summary>
        [Browsable(false)]
        [DefaultValue(true)]
        public bool IsExpanding
        {
            // Read-only; only Switch changes this state.
            get
            {
                return this._isExpanding;
            }
        }

        /// <summary>
        /// Gets or sets the closingMark of control by the project.
        /// dkGroupBox控件关闭时图标的设定和取得
        /// </summary>
        [Browsable(true)]
        [DefaultValue(ControlsConst.CLOSING_MARK)]
        [Description("dkGroupBox控件关闭时图标的设定和取得。")]
        public string ClosingMark
        {
            get
            {
                return this._closingMark;
            }

            // A new mark does not rewrite the current caption; it is used from the next
            // AdjustHeaderText. A caption that still ends with the old mark is no longer
            // recognised for stripping.
            set
            {
                this._closingMark = value;
            }
        }

        /// <summary>
        /// Gets or sets the openingMark of control by the project.
        /// dkGroupBox控件打开时图标的设定和取得
        /// </summary>
        [Browsable(true)]
        [DefaultValue(ControlsConst.OPENING_MARK)]
        [Description("dkGroupBox控件展开时图标的设定和取得。")]
        public string OpeningMark
        {
            get
            {
                return this._openingMark;
            }

            set
            {
                this._openingMark = value;
            }
        }

        /// <summary>
        /// Gets or sets a radioBindingValue.
        /// 设定和取得RadioGroup
        /// </summary>
        [Browsable(true)]
        [DefaultValue(null)]
        [Description("dkGroupBox控件所属的RadioButton组的值的设定和取得。")]
        public object RadioBindingValue
        {
            get
            {
                // Only direct children are scanned, so radio buttons inside a nested panel are not
                // seen; the Tag of the first checked one is returned.
                foreach (Control control in this.Controls)
                {
                    RadioButton rb = control as RadioButton;
                    if (rb != null)
                    {
                        if (rb.Checked)
                        {
                            return rb.Tag;
                        }
                    }
                }

                // With no checked RadioButton child, the value reads as null.
                return null;
            }

            set
            {
                // Values that Utility.IsNull rejects are ignored, so this setter never clears a
                // selection.
                if (Utility.IsNull(value))
                {
                    return;
                }

                foreach (Control control in this.Controls)
                {
                    RadioButton rb = control as RadioButton;
                    if (rb != null)
                    {
                        if (rb.Tag != null)
                        {
                            // Both sides are compared as ToString results, so a value of 1 selects
                            // a button whose Tag is "1".
                            if (value.ToString().Equals(rb.Tag.ToString()))
                            {
                                rb.Checked = true;
                                // The loop stops at the first match, so later buttons with an
                                // equal Tag are never checked, and if no Tag matches the selection
                                // is left unchanged.
                                return;
                            }
                        }
                    }
                }
            }
        }
        #endregion "属性设定"

        #region "方法"

        /// <summary>
        /// GroupBox的关闭方法
        /// </summary>
        public void CloseExpand()
        {
            // GroupBox关闭; a box that is already closed keeps its saved height.
            if (this._isExpanding)
            {
                // Switch also refuses to close the box while IsExpand is false, so in that case
                // this call does nothing.
                this.Switch(false);
            }
        }

        /// <summary>
        /// 调整标题文字
        /// </summary>
        protected void AdjustHeaderText()
        {
            // Writing Text below raises TextChanged, whose handler calls this method again; the
            // flag makes that nested call return at once so the mark is not appended twice.
            if (this._isAdjustingHeaderText)
            {
                return;
            }

            // 设置Flag
            this._isAdjustingHeaderText = true;

            // 字符串检查
            this.Text = this.DeleteRightString(this.Text, this.ClosingMark);
            // The closing mark is stripped first and then the opening mark, one occurrence each
            // from the end, so a caption carrying either mark returns to its bare text before a
            // new mark is added.
            this.Text = this.DeleteRightString(this.Text, this.OpeningMark);

            // 判断是展开还没有展开
            if (this._isExpand)
            {
                // With the feature on, the mark shows the current state; with it off, the bare
                // caption is left as it is.
                if (this._isExpanding)
                {
                    // For example, a bare caption "Stock" on an open box gets SPACE_MARK and the
                    // opening mark appended. The next call strips that suffix first, so marks
                    // never pile up.
                    this.Text = string.Format("{0}{1}{2}", this.Text, ControlsConst.SPACE_MARK, this._openingMark);
                }
                else
                {
                    this.Text = string.Format("{0}{1}{2}", this.Text, ControlsConst.SPACE_MARK, this._closingMark);
                }
            }

            // 清除Flag
            this._isAdjustingHeaderText = false;
        }

        /// <summary>
        /// Deletes the right string by the project.
        /// </summary>
        /// <param name="source">source string.</param>
        /// <param name="search">Search string.</param>
        /// <returns>Returns the delete string.</returns>
        protected string DeleteRightString(string source, string search)
        {

            if (this.IsMatchRightString(source, search))
            {
                // This cuts off the mark and the separator before it. With a 1-character separator
                // and a 2-character mark, a 10-character source keeps its first 7 characters.
                source = source.Substring(0, source.Length - search.Length - ControlsConst.SPACE_MARK.Length);
            }
            return source;
        }

        /// <summary>
        /// Determines whether [is match right string] [the specified source].
        /// </summary>
        /// <param name="source">source string.</param>
        /// <param name="search">Search string.</param>
        /// <returns>Is Match.</returns>
        protected bool IsMatchRightString(string source, string search)
        {

            // Null or empty input never matches, so DeleteRightString returns it unchanged.
            if (string.IsNullOrEmpty(source))
            {
                return false;
            }
            if (string.IsNullOrEmpty(search))
            {
                return false;
            }

            // The source must be at least as long as separator plus mark to end with them.
            if (ControlsConst.SPACE_MARK.Length + search.Length <= source.Length)
            {
                // The last occurrence of separator plus mark must start exactly where a suffix of
                // that length would start, so only a trailing mark counts, not one earlier in the
                // caption.
                if (source.LastIndexOf(string.Format("{0}{1}", ControlsConst.SPACE_MARK, search)) == source.Length - search.Length - ControlsConst.SPACE_MARK.Length)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion "方法"

        #region "事件处理"

        /// <summary>
        /// dkGroupBox的Text改变时，文本框调整
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Custom Arguments.</param>
        private void dkGroupBox_TextChanged(object sender, EventArgs e)
        {
            // 文本框调整
            this.AdjustHeaderText();
        }

        /// <summary>
        /// dkGroupBox按下鼠标时，如果鼠标左键单击，将调用Switch方法。
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Custom Arguments.</param>
        private void dkGroupBox_MouseClick(object sender, MouseEventArgs e)
        {
            /// 如果调用者允许dkGroupBox控件可以展开。
            if (this._isExpand && this.CanExpand)
            {
                /// 如果鼠标左键点击控件标题区域。
                if (e.Button == MouseButtons.Left)
                {
                    /// 如果鼠标点击控件标题区域。
                    if (0 < e.Y && e.Y < this.FontHeight)
                    {
                        /// 控件自动收合或展开。
                        this.Switch(!this.IsExpanding);
                    }
                }
            }
        }

        /// <summary>
        /// 根据参数的Flag，进行收缩或者扩张处理
        /// </summary>
        /// <param name="isExpand">Is this groupBox expand.</param>
        private void Switch(bool isExpand)
        {
            // 如果不是展开状态继续往下进行
            if (!this._isExpand && this._isExpanding)
            {
                // When the box is open and collapsing is disabled, nothing is resized and the
                // caption is not rewritten, so no caller can close a disabled box.
                return;
            }

            /// 如果dkGroupBox的状态改变为展开。
            if (isExpand)
            {
                // 判断原来GroupBox的大小是否已经保存
                if (0 < this._originalHeight)
                {
                    /// 计算差值。
                    this._differenceHeight = this._originalHeight - this.Height;

                    /// 调整dkGroupBox的大小。
                    this.Height = this._originalHeight;
                    // This flag is set only inside the saved-height branch. While _originalHeight
                    // is still -1, an expand request changes neither the height nor this flag, and
                    // only the caption is refreshed.
                    this._isExpanding = true;

                    /// 调整panel控件的大小。
                    if (this.Parent != null)
                    {
                        // Siblings lying below this box's top move down by the height just
                        // restored. For a box collapsed from 200 to 13 pixels, _differenceHeight
                        // is 187.
                        int top = this.Top;
                        foreach (Control ctl in this.Parent.Controls)
                        {
                            // A sibling is affected only if it lies below the box and overlaps it
                            // horizontally (touching edges count); controls tagged NotFollow stay
                            // where they are.
                            if ((top < ctl.Top) && (ctl.Right >= this.Left) && (this.Right >= ctl.Left) && (!"NotFollow".Equals(ctl.Tag))) //// 不处理特定的控件
                            {
                                // Top-anchored controls move along with the box.
                                if ((ctl.Anchor & AnchorStyles.Top) == AnchorStyles.Top)
                                {
                                    ctl.Top += this._differenceHeight;
                                }

                                // Controls anchored both top and bottom also shrink by the same
                                // amount, so their bottom edge stays fixed. Controls anchored only
                                // to the bottom are not touched.
                                if ((ctl.Anchor & AnchorStyles.Bottom) == AnchorStyles.Bottom)
                                {
                                    if ((ctl.Anchor & AnchorStyles.Top) == AnchorStyles.Top)
                                    {
                                        ctl.Height -= this._differenceHeight;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            ///如果dkGroupBox的状态变为收缩。
            else
            {
                /// 保存原来大小。
                this._originalHeight = this.Height;

                /// 计算原大小。
                this._differenceHeight = this._originalHeight - this.FontHeight - 1;

                /// 调整dkGroupBox的大小。
                this.Height = this.FontHeight + 1;
                // The collapsed height is one font line plus a pixel. A box 200 high with
                // FontHeight 12 becomes 13 high with _differenceHeight 187.
                this._isExpanding = false;

                /// 调整panel控件的大小。
                if (this.Parent != null)
                {
                    // The threshold is the box's bottom before collapsing, so only controls that
                    // start below the full box are pulled up; controls overlapping it vertically
                    // stay.
                    int top = this.Top + this._originalHeight;
                    foreach (Control ctl in this.Parent.Controls)
                    {
                        if ((top < ctl.Top) && (ctl.Right >= this.Left) && (this.Right >= ctl.Left) && (!"NotFollow".Equals(ctl.Tag)))  //// 不处理特定的控件
                        {
                            if ((ctl.Anchor & AnchorStyles.Top) == AnchorStyles.Top)
                            {
                                // Top-anchored siblings move up by the removed height, closing the
                                // gap.
                                ctl.Top -= this._differenceHeight;
                            }

                            if ((ctl.Anchor & AnchorStyles.Bottom) == AnchorStyles.Bottom)
                            {
                                if ((ctl.Anchor & AnchorStyles.Top) == AnchorStyles.Top)
                                {
                                    // Siblings anchored top and bottom grow by the same amount, so
                                    // after moving up their bottom edge stays where it was.
                                    ctl.Height += this._differenceHeight;
                                }
                            }
                        }
                    }
                }
            }

            /// 调整文本框。
            this.AdjustHeaderText();
        }
        #endregion "事件处理"
    }
}
