using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// A combo box that opens a Popup hosting DropDownControl instead of its own list.
    /// </summary>
    public class PopupComboBox : ComboBox
    {
        /// <summary>
        /// 下拉框。
        /// </summary>
        protected Popup dropDown;

        /// <summary>
        /// 下拉框中显示的控件。
        /// </summary>
        private Control _dropDownControl;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 构造函数。
        /// </summary>
        public PopupComboBox()
        {
            InitializeComponent();

            // The native list is kept as small as possible; OnDropDown opens the pop-up instead.
            this.DropDownHeight = 1;
            this.IntegralHeight = false;
        }

        /// <summary>
        /// 获取或设置下拉框中显示的控件，设置时放入新的下拉框。
        /// </summary>
        [Browsable(false)]
        public Control DropDownControl
        {
            get
            {
                return _dropDownControl;
            }
            set
            {
                if (_dropDownControl == value)
                {
                    return;
                }

                _dropDownControl = value;
                dropDown = new Popup(value);
            }
        }

        /// <summary>
        /// 在控件下方以控件的宽度打开下拉框。
        /// </summary>
        public virtual void ShowDropDown()
        {
            if (dropDown != null)
            {
                dropDown.Width = this.Width;
                dropDown.Show(this, new Point(0, this.Height));
            }
        }

        /// <summary>
        /// 关闭下拉框。
        /// </summary>
        public virtual void HideDropDown()
        {
            if (dropDown != null)
            {
                dropDown.Hide();
            }
        }

        /// <summary>
        /// 用户打开下拉列表时（点击箭头、Alt+Down、F4），关闭原生列表并打开下拉框。
        /// </summary>
        /// <param name="e">事件参数。</param>
        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);

            BeginInvoke(new MethodInvoker(delegate
            {
                this.DroppedDown = false;
                this.ShowDropDown();
            }));
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (dropDown != null)
                {
                    dropDown.Dispose();
                }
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
