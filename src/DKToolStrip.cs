/*
 * An abstract tool strip that locks its items for the length of a background load and later puts
 * them back. BeginAsync records each lockable item's state in a dictionary, then makes text boxes
 * read-only and disables the other items. EndAsync writes the recorded values back and empties the
 * dictionary. The two calls must be paired, and only items that were on the strip when BeginAsync
 * ran are changed or restored.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    /// <summary>
    /// IBOSS系统的工具栏
    /// </summary>
    public abstract class DKToolStrip : ToolStrip, IDKControl
    {

        /// <summary>
        /// Maps each locked item to its earlier ReadOnly value for text boxes, or its Enabled value
        /// for other items. It stays null until the first BeginAsync.
        /// </summary>
        private Dictionary<ToolStripItem, bool> _beginAsyncStatus;//当BeginAsync开始时，控件的状态

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 创建工具栏对象
        /// </summary>
        public DKToolStrip()
        {
            InitializeComponent();
            Font = ControlsConst.FONT_SYSTEM_DEFAULT;
        }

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
            if (_beginAsyncStatus == null)
            {
                _beginAsyncStatus = new Dictionary<ToolStripItem, bool>();
            }
            foreach (ToolStripItem item in Items)
            {
                // Separators, labels and progress bars are skipped and never recorded.
                // ToolStripStatusLabel derives from ToolStripLabel, so it is skipped too.
                if (item is ToolStripSeparator || item is ToolStripLabel || item is ToolStripProgressBar)
                {
                    continue;
                }
                else if (item is ToolStripTextBox)
                {
                    ToolStripTextBox t = item as ToolStripTextBox;
                    // Dictionary.Add throws if the item is already recorded, so BeginAsync must
                    // not run again before EndAsync has cleared the map.
                    _beginAsyncStatus.Add(t, t.ReadOnly);
                    t.ReadOnly = true;
                }
                else
                {
                    _beginAsyncStatus.Add(item, item.Enabled);
                    item.Enabled = false;
                }
            }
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
            // BeginAsync must have run at least once before this; otherwise the dictionary is
            // still null.
            foreach (ToolStripItem item in _beginAsyncStatus.Keys)
            {
                if (item is ToolStripSeparator || item is ToolStripLabel || item is ToolStripProgressBar)
                {
                    continue;
                }
                else if (item is ToolStripTextBox)
                {
                    ToolStripTextBox t = item as ToolStripTextBox;
                    t.ReadOnly = _beginAsyncStatus[item];
                }
                else
                {
                    item.Enabled = _beginAsyncStatus[item];
                }
            }
            // Clearing the map lets the next BeginAsync record fresh values.
            _beginAsyncStatus.Clear();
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
