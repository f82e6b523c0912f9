using System.ComponentModel;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// CheckedListBox的封装控件。
    /// </summary>
    public class DKCheckedListBox : CheckedListBox, IDKControl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 构造函数。
        /// </summary>
        public DKCheckedListBox()
        {
            InitializeComponent();
            // Applied after InitializeComponent, so every instance gets the shared default font
            // instead of the base control's font.
            Font = ControlsConst.FONT_SYSTEM_DEFAULT;
        }

        #region 实现IDKControl 接口

        private bool _beginAsyncStatus = false;

        /// <summary>
        /// 实现IDKControl 接口，不能操作。
        /// </summary>
        public void BeginAsync()
        {
            // The list's own Enabled value is kept, so EndAsync does not enable a list that was
            // disabled beforehand. BeginAsync and EndAsync must alternate, because a second
            // BeginAsync would overwrite the saved value with false.
            _beginAsyncStatus = Enabled;
            Enabled = false;
        }

        /// <summary>
        /// 实现IDKControl 接口
        /// </summary>
        public void EndAsync()
        {
            // Gives back exactly the value captured by the last BeginAsync, which is false if
            // BeginAsync was never called.
            Enabled = _beginAsyncStatus;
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
