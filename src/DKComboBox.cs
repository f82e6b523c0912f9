/*
 * Abstract ComboBox base that colours its background to show state: yellow while a must-input box
 * is empty, red while HasError is set, and otherwise the BackgroundColor value. SetBackColor makes
 * that choice. It is called from the IsMustInput, HasError and BackgroundColor setters and from
 * the TextChanged and BackColorChanged handlers, so the colour follows every text edit. The class
 * also implements IDKControl, so DKForm can disable it during background work.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// ComboBox的封装控件。
    /// </summary>
    public abstract class DKComboBox : ComboBox, IDKControl
    {
        #region 成员变量
        /// <summary>
        /// 必输入控件。
        /// </summary>
        private bool _mustInput = false;

        /// <summary>
        /// 背景色。
        /// </summary>
        private Color _backgroundColor;

        /// <summary>
        /// 校验错误。
        /// </summary>
        private bool _hasError = false;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数。
        /// </summary>
        public DKComboBox()
        {
            InitializeComponent();
            Font = ControlsConst.FONT_SYSTEM_DEFAULT;

            // The starting BackColor becomes the colour shown when neither the must-input-empty
            // state nor the error state applies.
            _backgroundColor = BackColor;
            this.BackColorChanged += new EventHandler(this.DKComboBox_BackColorChanged);
            this.TextChanged += new EventHandler(this.DKComboBox_TextChanged);
        }
        #endregion
        #region 属性
        /// <summary>
        /// 获取或设置控件是否是必须输入项目。
        /// </summary>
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
                // Recolouring happens only on a real change; assigning the same value again does
                // nothing.
                if (_mustInput != value)
                {
                    _mustInput = value;
                    SetBackColor();
                }
            }
        }

        /// <summary>
        /// 获取或设置控件校验时是否有错误。
        /// </summary>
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
                    // Setting this to true shows red only when the must-input-empty state doesn't
                    // apply.
                    _hasError = value;
                    SetBackColor();
                }
            }
        }

        /// <summary>
        /// 获取或设置控件的背景色。
        /// </summary>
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
                    // The new colour appears at once unless the must-input-empty or error state
                    // overrides it.
                    _backgroundColor = value;
                    SetBackColor();
                }
            }
        }

        private void DKComboBox_TextChanged(object sender, EventArgs e)
        {
            // Typing or clearing re-evaluates the colour. A must-input box turns yellow when its
            // text becomes empty and returns to BackgroundColor once text is entered.
            SetBackColor();
        }

        private void DKComboBox_BackColorChanged(object sender, EventArgs e)
        {
            //必须在这个方法里面去掉 this.BackColorChanged += new EventHandler(this.DKComboBox_BackColorChanged);
            //否则就会出现对象已经释放的异常。
            SetBackColor();
        }
        #endregion

        #region 实现IDKControl 接口

        private bool _beginAsyncStatus = false;

        /// <summary>
        /// 实现IDKControl 接口，不能输入。
        /// </summary>
        public void BeginAsync()
        {
            // Enabled is saved so EndAsync restores the earlier state; a box that was already
            // disabled stays disabled.
            _beginAsyncStatus = Enabled;
            Enabled = false;
        }

        /// <summary>
        /// 实现IDKControl 接口
        /// </summary>
        public void EndAsync()
        {
            Enabled = _beginAsyncStatus;
        }
        #endregion
        /// <summary>
        /// 设置背景色。
        /// </summary>
        private void SetBackColor()
        {
            BackColorChanged -= new EventHandler(this.DKComboBox_BackColorChanged);
            // Must-input-empty wins over error. With IsMustInput and HasError both true, empty
            // text gives yellow and the text "A" gives red.
            if (_mustInput && string.IsNullOrEmpty(Text))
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
            BackColorChanged -= new EventHandler(this.DKComboBox_BackColorChanged);
        }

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

        /// <summary>
        /// 设计器支持所需的方法。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }
}
