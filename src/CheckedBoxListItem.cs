/*
 * An entry for C_CheckedListBox that holds display text, an arbitrary value and its own check
 * state. Once ParentControl is set, each change to Checked, and the ParentControl assignment
 * itself, pushes the state into the parent list through SetItemChecked.
 * C_CheckedListBox.OnItemCheck writes changes made in the list back into Checked.
 */
using System;
using System.Windows.Forms;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public class CheckedBoxListItem
    {
        #region 构造方法

        public CheckedBoxListItem()
        {
        }

        /// <summary>
        /// 初始化实例
        /// </summary>
        public CheckedBoxListItem(string displayString, CheckState itemChecked, object value)
        {
            _displayString = displayString;
            _checked = itemChecked;
            _value = value;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 显示的字符串
        /// </summary>
        public string DisplayString
        {
            get
            {
                return _displayString;
            }
            set
            {
                _displayString = value;
            }
        }

        /// <summary>
        /// 项目是否被选择
        /// </summary>
        public CheckState Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                // The field is set before syncing, so OnItemCheck finds the new value already
                // stored and returns without raising ItemCheck.
                _checked = value;
                SetItemChecked();
            }
        }

        /// <summary>
        /// 项目值
        /// </summary>
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// 容器控件
        /// </summary>
        public C_CheckedListBox ParentControl
        {
            get
            {
                return this._parentControl;
            }
            set
            {
                // Assigning a parent pushes the item's current state into that list. This works
                // only if the item is already in its Items.
                this._parentControl = value;
                this.SetItemChecked();
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 重写ToString方法
        /// </summary>
        /// <returns>显示的字符串</returns>
        public override string ToString()
        {
            // CheckedListBox shows this text for the row. An item built with the parameterless
            // constructor shows an empty label.
            return _displayString;
        }

        #endregion

        #region 内部方法

        /// <summary>
        /// 设置被选中的项
        /// </summary>
        protected void SetItemChecked()
        {
            if (ParentControl == null) return;

            // IndexOf relies on Equals, which this class does not override, so this same instance
            // must be in the list. A result of -1 ends the call.
            int i = this.ParentControl.Items.IndexOf(this);

            // _isSynchronizing stops re-entry: SetItemCheckState raises ItemCheck, which can
            // set Checked again and call back into this method.
            if (0 <= i && ParentControl.GetItemCheckState(i) != this.Checked
                && !_isSynchronizing)
            {
                _isSynchronizing = true;
                ParentControl.SetItemCheckState(i, this.Checked);
                _isSynchronizing = false;
            }
        }

        #endregion

        #region 字段

        private string _displayString = string.Empty;//显示的字符串

        private CheckState _checked = CheckState.Unchecked;//项目是否被选择

        private object _value = null;//项目值

        private C_CheckedListBox _parentControl = null;//父容器

        bool _isSynchronizing = false;//是否正在同步的标记

        #endregion
    }
}
