/*
 * Abstract transparent Label base that shows its caption in
 * ControlsConst.FORECOLOR_LABEL_MUSTINPUT while IsMustInput is set, and locks ForeColor for as
 * long as that flag stays on.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// Label的封装控件。
    /// </summary>
    public abstract class DKLabel : Label, IDKControl
    {
        /// <summary>
        /// 是否是必输入项目。
        /// </summary>
        private bool _isMustInput = false;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 构造方法。
        /// </summary>
        public DKLabel()
        {
            InitializeComponent();
            Font = ControlsConst.FONT_SYSTEM_DEFAULT;

            // Transparent, so the label shows its parent's background.
            BackColor = Color.Transparent;
        }

        #region 属性设定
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
                return _isMustInput;
            }
            set
            {
                // Writes base.ForeColor to get past this class's own ForeColor override. Clearing
                // the flag restores SystemColors.ControlText.
                _isMustInput = value;
                if (_isMustInput)
                {
                    base.ForeColor = ControlsConst.FORECOLOR_LABEL_MUSTINPUT;
                }
                else
                {
                    base.ForeColor = SystemColors.ControlText;
                }
            }
        }

        /// <summary>
        /// 重写仅在不必须输入时设置控件的文字颜色。
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // While must-input is on, assigned colours are dropped rather than kept for later.
                if (!_isMustInput)
                {
                    base.ForeColor = value;
                }
            }
        }

        #endregion

        #region 实现IDKControl 接口

        /// <summary>
        /// The label implements IDKControl, so DKForm's recursive walk stops here, and these empty
        /// methods leave Enabled untouched during background work.
        /// </summary>
        public void BeginAsync()
        {
           
        }

        public void EndAsync()
        {
            
        }
        #endregion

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
