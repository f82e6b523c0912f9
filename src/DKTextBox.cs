/*
 * A text box whose back color SetBackColor computes from its state. Read-only comes first, then
 * required but empty, then error, then the chosen BackgroundColor. Changes to ReadOnly, Text,
 * BackColor and the three custom properties each call it again. BeginAsync and EndAsync make the
 * box read-only during a background load and then restore the earlier ReadOnly value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// IBOSS系统的文本框
    /// </summary>
    public class DKTextBox : TextBox, IDKControl
    {
        #region 字段

        /// <summary>
        /// The color shown when no other state applies. Setting BackColor directly does not change
        /// it, because the BackColorChanged handler computes the color again and replaces the
        /// assigned one.
        /// </summary>
        private Color _backgroundColor;//控件的背景色

        /// <summary>
        /// ReadOnly as it was when BeginAsync ran. Only one value is kept, so a second BeginAsync
        /// before EndAsync overwrites it with true.
        /// </summary>
        private bool _beginAsyncStatus;//于BeginAsync方法开始时，控件的状态
        private bool _mustInput = false; //表示是否是必须输入项目。
        private bool _hasError = false;//表示是否有错误。

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region 构造方法

        /// <summary>
        /// 创建文本框对象
        /// </summary>
        public DKTextBox()
        {
            InitializeComponent();
            Font = ControlsConst.FONT_SYSTEM_DEFAULT;
            // Captures the default back color before the handlers are attached, so that color
            // becomes the normal one.
            _backgroundColor = BackColor;
            this.BackColorChanged += new EventHandler(DKTextBox_BackColorChanged);
            this.TextChanged += new EventHandler(DKTextBox_TextChanged);
            this.ReadOnlyChanged += new EventHandler(DKTextBox_ReadOnlyChanged);
        }

        #endregion

        #region 属性、索引器

        [Description("获取或设置控件是否是必须输入项目。")]
        [Category("CustomerEx")]
        [DefaultValue(false)]
        public bool IsMustInput
        {
            get
            {
                return _mustInput;
            }
            set
            {
                // Equal values are ignored, so setting the same flag again does not compute the
                // color again.
                if (_mustInput != value)
                {
                    _mustInput = value;
                    SetBackColor();
                }
            }
        }

        [Description("获取或设置控件校验时是否有错误。")]
        [Category("CustomerEx")]
        [DefaultValue(false)]
        public bool HasError
        {
            get
            {
                return _hasError;
            }
            set
            {
                if (_hasError != value)
                {
                    _hasError = value;
                    SetBackColor();
                }
            }
        }

        [Description("获取或设置控件的背景色。")]
        [Category("CustomerEx")]
        public Color BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                if (_backgroundColor != value)
                {
                    _backgroundColor = value;
                    SetBackColor();
                }
            }
        }

        #endregion

        #region 事件处理方法

        /// <summary>
        /// 设置只读属性发生改变的处理。
        /// </summary>
        /// <param name="sender">控件</param>
        /// <param name="e">参数</param>
        void DKTextBox_ReadOnlyChanged(object sender, EventArgs e)
        {
            SetBackColor();
        }

        /// <summary>
        /// 设置控件Text属性发生改变的处理。
        /// </summary>
        /// <param name="sender">控件</param>
        /// <param name="e">参数</param>
        void DKTextBox_TextChanged(object sender, EventArgs e)
        {
            // Example: with IsMustInput on and empty Text, the box shows the must-input color.
            // Typing one character moves it to the error color if HasError is set, otherwise to
            // BackgroundColor.
            SetBackColor();
        }

        /// <summary>
        /// 设置控件背景色发生改变的处理。
        /// </summary>
        /// <param name="sender">控件</param>
        /// <param name="e">参数</param>
        void DKTextBox_BackColorChanged(object sender, EventArgs e)
        {
            // Reached only from outside assignments, since SetBackColor detaches this handler
            // during its own.
            SetBackColor();
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 实现异步控制
        /// </summary>
        /// <remarks>
        /// 当从DLL中获取数据时，插件的BeginAsync方法会禁止用户操作面板上的控件为了禁止
        /// 用户操作而失去编辑的数据，插件需要自己实现BeginAsync方法。
        /// 同时插件也需要在EndAsync方法中恢复控件的状态。
        /// </remarks> 
        public void BeginAsync()
        {
            _beginAsyncStatus = ReadOnly;
            // Setting ReadOnly raises ReadOnlyChanged, which repaints the box in the read-only
            // color.
            ReadOnly = true;
        }

        /// <summary>
        /// 实现异步控制
        /// </summary>
        /// <remarks>
        /// 当从DLL中获取数据时，插件的BeginAsync方法会禁止用户操作面板上的控件为了禁止
        /// 用户操作而失去编辑的数据，插件需要自己实现BeginAsync方法。
        /// 同时插件也需要在EndAsync方法中恢复控件的状态。
        /// </remarks> 
        public void EndAsync()
        {
            // Restoring ReadOnly also computes the color again, so an error or required-but-empty
            // state shows again.
            ReadOnly = _beginAsyncStatus;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 设置背景色
        /// </summary>
        private void SetBackColor()
        {
            // Detached while BackColor is assigned below; otherwise that assignment would re-enter
            // this method through the handler.
            BackColorChanged -= new EventHandler(DKTextBox_BackColorChanged);
            // The branch order sets the precedence: a read-only box shows the read-only color even
            // when it is required and empty or has an error.
            if (ReadOnly)
            {
                BackColor = ControlsConst.BACKCOLOR_TEXT_READONLY_EMPT;
            }
            else if (_mustInput && string.IsNullOrEmpty(this.Text))
            {
                BackColor = ControlsConst.BACKCOLOR_TEXT_MUSTINPUT_EMPT;
            }
            else if (_hasError)
            {
                BackColor = ControlsConst.BACKCOLOR_TEXT_ERROR;
            }
            else
            {
                BackColor = _backgroundColor;
            }
            BackColorChanged += new EventHandler(DKTextBox_BackColorChanged);
        }
        #endregion

        #region 清理所有正在使用的资源。

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
