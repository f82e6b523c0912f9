/*
 * GroupBox whose caption takes the must-input colour while IsMustInput is set, and which ignores
 * ForeColor assignments during that time.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// GroupBox的封装控件。
    /// </summary>
    public class DKGroupBox : GroupBox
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
        public DKGroupBox()
        {
            InitializeComponent();
            Font = ControlsConst.FONT_SYSTEM_DEFAULT;
            BackgroundImage = Resource.bg;
        }

        #region 属性设定
        /// <summary>
        /// 获取或设置控件是否是必须输入项目。
        /// </summary>
        [Description("获取或设置控件是否是必须输入项目。")]
        [DefaultValue("False")]
        public bool IsMustInput
        {
            get
            {
                return _isMustInput;
            }
            set
            {
                // Writes base.ForeColor directly, because the overridden ForeColor setter drops
                // values while _isMustInput is true. Turning the flag off resets the colour to
                // SystemColors.ControlText, not to any colour set earlier.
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
                // Colours assigned while must-input is on are discarded, not remembered for later.
                if (!_isMustInput)
                {
                    base.ForeColor = value;
                }
            }
        }

        /// <summary>
        /// The class does not implement IDKControl, so DKForm's BeginAsyncControls never calls
        /// these methods; it walks into the group box's child controls instead.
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
