using System;
using System.Reflection;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// A drop-down that hosts one control, used by PopupComboBox.
    /// </summary>
    public class Popup : ToolStripDropDown
    {
        /// <summary>
        /// 放置控件的项目。
        /// </summary>
        private ToolStripControlHost _host;

        /// <summary>
        /// 下拉框中显示的控件。
        /// </summary>
        private Control _content;

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="content">下拉框中显示的控件。</param>
        public Popup(Control content)
        {
            _content = content;
            FocusOnOpen = true;
            AutoSize = false;
            Padding = Padding.Empty;
            Margin = Padding.Empty;

            _host = new ToolStripControlHost(content);
            _host.AutoSize = false;
            _host.Margin = Padding.Empty;
            _host.Padding = Padding.Empty;
            Items.Add(_host);
            Size = content.Size;
        }

        /// <summary>
        /// 获取或设置打开时控件是否取得焦点。
        /// </summary>
        public bool FocusOnOpen { get; set; }

        /// <summary>
        /// 获取或设置用户是否可以拖动右下角调整大小。
        /// </summary>
        public bool Resizable { get; set; }

        /// <summary>
        /// 打开后，需要时控件取得焦点。
        /// </summary>
        /// <param name="e">事件参数。</param>
        protected override void OnOpened(EventArgs e)
        {
            if (FocusOnOpen)
            {
                _content.Focus();
            }
            else if (Type.GetType("Mono.Runtime") != null)
            {
                // Mono's drop-down takes every key while it is shown; without focus on open the
                // keys stay with the control that has the focus.
                typeof(ToolStrip).GetProperty("KeyboardActive", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, false, null);
            }
            base.OnOpened(e);
        }

        /// <summary>
        /// 大小变更时，控件跟随下拉框的大小。
        /// </summary>
        /// <param name="e">事件参数。</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_host != null)
            {
                _host.Size = Size;
            }
        }
    }
}
